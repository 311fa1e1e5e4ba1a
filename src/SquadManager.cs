/*
 * Fills the squad screen: reads both team indices from PlayerPrefs, sets each side's flag and
 * name, then downloads each team's roster by table name and builds one UI row per player. Team
 * indices must be 0–4, since tableNames, teamNames and spr are all read with the same index.
 * LoadPlayers requests the two teams one after the other and calls ShowPlayers only after both
 * lists are filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class SquadManager : MonoBehaviour
{
    public static SquadManager instance;
    private string connectionString;
    public GameObject playerPrefab;
    public GameObject playerPrefab2;
    public Transform playerParent;
    public Transform playerParent2;
    public string[] playersarr;
    string table1;
    string table2;
    public Text txt;
    public Text txt2;
    public Image img;
    public Image img2;
    public Sprite[] spr;
    /// <summary>
    /// Same order as teamNames and spr, so each index names one team across all three arrays.
    /// </summary>
    private string[] tableNames = { "nzplayers", "indplayers", "ausplayers", "pakplayers", "windplayers" };
   
    public string[] teamNames = { "New Zealand", "India", "Australia", "Pakistan", "West Indies"};
    public List<Players> players = new List<Players>();
    public List<Players> players2 = new List<Players>();
    void Awake()
    {
        instance = this;
    }

    void TeamsPlaying()
    {
        // If either key is missing, table1 and table2 stay unset and the flag and name fields keep
        // their scene values.
        if (!PlayerPrefs.HasKey("Team") || !PlayerPrefs.HasKey("OppTeam"))
        {
            return;
        }
        else
        {
            SelectedTeam selectedTeam = (SelectedTeam)PlayerPrefs.GetInt("Team");
            SelectedTeam opponentTeam = (SelectedTeam)PlayerPrefs.GetInt("OppTeam");

            table1 = tableNames[(int)selectedTeam];
            table2 = tableNames[(int)opponentTeam];

            img.sprite = spr[(int)selectedTeam];
            txt.text = teamNames[(int)selectedTeam];

            txt2.text = teamNames[(int)opponentTeam];
            img2.sprite = spr[(int)opponentTeam];
        }
    }
    void Start()
    {
        TeamsPlaying();
        Text text = txt.GetComponent<Text>();
        StartCoroutine(LoadPlayers());
    }

    void Update()
    {

    }

    public void Continue()
    {
        // Loads scene by build index 6.
        SceneManager.LoadScene(6);
    }

    void GetPlayers()
    {

    }

    void ShowPlayers()
    {
        for (int i = 0; i < players.Count; i++)
        {
            GameObject newPlayer = Instantiate(playerPrefab);

            Players tempPlayer = players[i];

            newPlayer.GetComponent<PlayerScript>().SetPlayer(tempPlayer.No.ToString(), tempPlayer.Name, tempPlayer.Style, tempPlayer.Type);

            // SetParent keeps world position by default, which can change local scale under a
            // scaled canvas, so scale is reset to 1 afterwards.
            newPlayer.transform.SetParent(playerParent);
            newPlayer.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }

        for (int i = 0; i < players2.Count; i++)
        {
            GameObject newPlayer = Instantiate(playerPrefab2);

            Players tempPlayer = players2[i];

            newPlayer.GetComponent<PlayerScript>().SetPlayer(tempPlayer.No.ToString(), tempPlayer.Name, tempPlayer.Style, tempPlayer.Type);

            newPlayer.transform.SetParent(playerParent2);
            newPlayer.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
    }

    IEnumerator LoadPlayers()
    {
        #region Load 1st team
        WWWForm form = new WWWForm();
        form.AddField("tablePost", table1);

        WWW playerData = new WWW("https://www.cricket-data.example/cricket/crickettest/dataPlayers.php", form);
        yield return playerData;

        string playerDataString = playerData.text;

        // Records end with ';', so the last split piece is empty and the loops stop one short;
        // e.g. "No:1|Name:A|Style:RHB|Type:Bat;" splits into 2 pieces and yields 1 player.
        playersarr = playerDataString.Split(';');

        for (int i = 0; i < playersarr.Length - 1; i++)
        {
            string type = GetDataValue(playersarr[i], "Type:");
            // No must parse as an int or int.Parse throws a FormatException and the coroutine
            // stops.
            players.Add(new Players(int.Parse(GetDataValue(playersarr[i], "No:")), GetDataValue(playersarr[i], "Name:"),
                GetDataValue(playersarr[i], "Style:"), type));
        }
        #endregion

        #region Load 2nd Team
        WWWForm form1 = new WWWForm();
        form1.AddField("tablePost", table2);

        WWW playerData1 = new WWW("https://www.cricket-data.example/cricket/crickettest/dataPlayers.php", form1);
        yield return playerData1;

        string playerDataString1 = playerData1.text;

        // Reuses playersarr, so after loading it holds only the second team's records.
        playersarr = playerDataString1.Split(';');

        for (int i = 0; i < playersarr.Length - 1; i++)
        {
            string type = GetDataValue(playersarr[i], "Type:");

            players2.Add(new Players(int.Parse(GetDataValue(playersarr[i], "No:")), GetDataValue(playersarr[i], "Name:"),
            GetDataValue(playersarr[i], "Style:"), type));
        }
        #endregion
        ShowPlayers();
    }

    //Value after index string

    private string GetDataValue(string pl, string index)
    {
        // Returns the text after index, cut at the next "|"; e.g. "No:7|Name:X" with "No:" gives
        // "7", and with "Name:" gives "X".
        string stringtemp = pl.Substring(pl.IndexOf(index) + index.Length);

        if (stringtemp.Contains("|"))
        {
            stringtemp = stringtemp.Remove(stringtemp.IndexOf('|'));
        }

        return stringtemp;
    }
}
