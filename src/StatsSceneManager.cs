/*
 * Shows the saved career stats: Start asks Register to load player info, waits half a second, then
 * copies PlayerPrefs values into the labels. When opened without Register the labels keep their
 * scene values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StatsSceneManager : MonoBehaviour
{
    public Text runs;
    public Text wickets;
    public Text highscore;
    public Text hattrick;
    public Text maidenovers;
    public Text coin;
    public Text _3swickets;
    public Text _5swickets;
    public Text bestBowling;
    public Text _4srun;
    public Text _6srun;
    public Text _30s;
    public Text _50s;
    public Text _100s;
    public Text matches;
    public Text wonmatch;
    public Text losematch;
    public Text tiedmatch;

    void Start()
    {
        // Returns early, leaving the labels as placed in the scene.
        if (Register.instance == null)
        {
            print("Start from the Menu scene");
            return;
        }

        Register.instance.LoadPlayerInfo();
        StartCoroutine(InitStatsPageCoroutine());
    }

    IEnumerator InitStatsPageCoroutine()
    {
        // Waits 0.5 seconds after LoadPlayerInfo before reading PlayerPrefs.
        yield return new WaitForSeconds(0.5f);

        InitStatsPage();
    }

    void InitStatsPage()
    {
        runs.text = PlayerPrefs.GetInt("TotalRuns").ToString();
        wickets.text = PlayerPrefs.GetInt("Wickets").ToString();
        highscore.text = PlayerPrefs.GetInt("HighScore").ToString();
        hattrick.text = PlayerPrefs.GetInt("Hattrick").ToString();
        maidenovers.text = PlayerPrefs.GetInt("Maiden").ToString();
        coin.text = PlayerPrefs.GetInt("Coin").ToString();
        _3swickets.text = PlayerPrefs.GetInt("3Wicket").ToString();
        _5swickets.text = PlayerPrefs.GetInt("5Wicket").ToString();
        bestBowling.text = PlayerPrefs.GetInt("BestBowling").ToString();
        _4srun.text = PlayerPrefs.GetInt("TotalFour").ToString();
        _6srun.text = PlayerPrefs.GetInt("TotalSix").ToString();
        _30s.text = PlayerPrefs.GetInt("Thirty").ToString();
        _50s.text = PlayerPrefs.GetInt("Fifty").ToString();
        _100s.text = PlayerPrefs.GetInt("Hundred").ToString();
        matches.text = "Matches : " + PlayerPrefs.GetInt("Matches").ToString();

        // Guards the division; with zero matches all three show 0%.
        if (PlayerPrefs.GetInt("Matches") != 0)
        {
            // Each share is rounded on its own by "#0", e.g. 3 wins of 8 → 37.5 → "38%", so the
            // three may not sum to 100.
            wonmatch.text = "Won : " + ((float)PlayerPrefs.GetInt("WonMatches") / (float)PlayerPrefs.GetInt("Matches") * 100).ToString("#0") + "%";
            losematch.text = "Lost : " + ((float)PlayerPrefs.GetInt("LostMatches") / (float)PlayerPrefs.GetInt("Matches") * 100).ToString("#0") + "%";
            tiedmatch.text = "Tie : " + ((float)PlayerPrefs.GetInt("TiedMatches") / (float)PlayerPrefs.GetInt("Matches") * 100).ToString("#0") + "%";
        }
        else
        {
            wonmatch.text = "Won : 0%";
            losematch.text = "Lost : 0%";
            tiedmatch.text = "Tie : 0%";
        }
    }

    public void GoBackToPreviousScene()
    {
        // LastOpenScene is written by ProfileManager.GotoStatsScene; if it was never set GetInt
        // returns 0 and build index 0 loads.
        SceneManager.LoadScene(PlayerPrefs.GetInt("LastOpenScene"));
    }
}
