/*
 * Keeps the player's stats in step with a score server through form posts, and loads squad lists.
 * LoadPlayerInfo reads pipe-separated key:value stats into PlayerPrefs. UpdatePlayerInfo, which
 * GameManager calls at the match's end, posts every stat key. FetchPlayerList maps a country to a
 * table, parses semicolon-separated player records into SquadSelection and then shows them. The
 * object survives scene loads, so its requests are not cut off by a scene change.
 */
using System.Collections;
using UnityEngine;

public class Register : MonoBehaviour
{
	public static Register instance;

	public string url_BaseUrl = "https://www.scoreserver.example/cricket/crickettest/";

	// the user's stats: PlayerPrefs keys, sent to and read from the server under the same names
	private string[] statKeys = { "Coin", "Matches", "WonMatches", "LostMatches", "TiedMatches", "TotalRuns", "HighScore",
		"TotalFour", "TotalSix", "Wickets", "BestBowling", "3Wicket", "5Wicket", "Hattrick", "Maiden", "Thirty", "Fifty", "Hundred" };

	/// <summary>
	/// countries and tableNames are parallel: a country's index picks its table, e.g. india (1)
	/// gives indplayers.
	/// </summary>
	private string[] countries = { "newzealand", "india", "australia", "pakistan", "westindies" };
	private string[] tableNames = { "nzplayers", "indplayers", "ausplayers", "pakplayers", "windplayers" };

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LoadPlayerInfo()
	{
		StartCoroutine(LoadPlayerInfoCoroutine());
	}

	IEnumerator LoadPlayerInfoCoroutine()
	{
		WWWForm form = new WWWForm();
		form.AddField("usernamePost", PlayerPrefs.GetString("Username"));

		WWW userInfo = new WWW(url_BaseUrl + "FetchFromUserInfo.php", form);
		yield return userInfo;

		// The trailing ';' is dropped, then each '|' field is split at ':'. Keys outside statKeys
		// are skipped, so "Coin:120" sets Coin to 120.
		foreach (string field in userInfo.text.TrimEnd(';').Split('|'))
		{
			string[] keyValue = field.Split(':');
			if (System.Array.IndexOf(statKeys, keyValue[0]) >= 0)
			{
				PlayerPrefs.SetInt(keyValue[0], int.Parse(keyValue[1]));
			}
		}
		Debug.Log("Player info loaded: " + userInfo.text);
	}

	public void UpdatePlayerInfo()
	{
		StartCoroutine(UpdatePlayerInfoCoroutine());
	}

	IEnumerator UpdatePlayerInfoCoroutine()
	{
		WWWForm form = new WWWForm();
		form.AddField("usernamePost", PlayerPrefs.GetString("Username"));
		foreach (string key in statKeys)
		{
			form.AddField(key, PlayerPrefs.GetInt(key).ToString());
		}

		WWW update = new WWW(url_BaseUrl + "UpdateUserInfo.php", form);
		yield return update;
		Debug.Log("Player info updated: " + update.text);
	}

	public void FetchPlayerList(string country)
	{
		StartCoroutine(FetchPlayerListCoroutine(tableNames[System.Array.IndexOf(countries, country)]));
	}

	IEnumerator FetchPlayerListCoroutine(string table)
	{
		WWWForm form = new WWWForm();
		form.AddField("tablePost", table);

		WWW playerData = new WWW(url_BaseUrl + "dataPlayers.php", form);
		yield return playerData;

		string[] playersarr = playerData.text.Split(';');
		// The piece after the final ';' is skipped, so a reply ending in ';' adds no empty player.
		for (int i = 0; i < playersarr.Length - 1; i++)
		{
			SquadSelection.instance.players.Add(new Players(int.Parse(GetDataValue(playersarr[i], "No:")), GetDataValue(playersarr[i], "Name:"),
				GetDataValue(playersarr[i], "Style:"), GetDataValue(playersarr[i], "Type:")));
		}
		SquadSelection.instance.ShowPlayers();
	}

	public void ZeroLogoutHandler()
	{
		PlayerPrefs.DeleteKey("Username");
		foreach (string key in statKeys)
		{
			PlayerPrefs.DeleteKey(key);
		}
	}

	string GetDataValue(string pl, string index)
	{
		// Takes the text after the label up to the next '|': "No:7|Name:A" with "No:" gives "7".
		string value = pl.Substring(pl.IndexOf(index) + index.Length);
		if (value.Contains("|"))
			value = value.Remove(value.IndexOf("|"));
		return value;
	}
}
