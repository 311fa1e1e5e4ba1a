using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// The toss. Sits on its own object: kept into the match, where the multiplayer roles are read.
public class RotateCoin : MonoBehaviour
{
    public static RotateCoin instance;

    public GameObject StatPanel;

    public GameObject headPanel;    // the toss result
    public Text resultText;
    public GameObject choosePanel;  // Bat / Bowl buttons for the player who won the toss

    public bool serverBatting;
    public bool serverBowling;
    public bool clientBatting;
    public bool clientBowling;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowHeadPanel()
    {
        headPanel.SetActive(true);
        TossWinTeam winner = (TossWinTeam)Random.Range(0, 2);
        PlayerPrefs.SetInt("TossWinningTeam", (int)winner);

        if (winner == TossWinTeam.Player)
        {
            resultText.text = "You won the toss";
            choosePanel.SetActive(true);
        }
        else
        {
            ChooseType type = (ChooseType)Random.Range(0, 2);
            PlayerPrefs.SetInt("ChooseType", (int)type);
            resultText.text = "Opponent won the toss and chose to " + type;
            Invoke("LoadNextScene", 2f);
        }
    }

    // choosePanel's buttons
    public void ChooseBat()
    {
        PlayerPrefs.SetInt("ChooseType", (int)ChooseType.Bat);
        LoadNextScene();
    }

    public void ChooseBowl()
    {
        PlayerPrefs.SetInt("ChooseType", (int)ChooseType.Bowl);
        LoadNextScene();
    }

    public void LoadNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
