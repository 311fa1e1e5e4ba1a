/*
 * Downloads leaderboard records when the scene starts and parses each ';'-separated record into a
 * LeaderBoards entry, ranked by its place in the reply. It then builds one row object per entry
 * under lbParent and shows the stored username. ChangeParent and ChangeParentBack move lbPrefab
 * between this object's great-grandparent and oldParent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour
{
	public string[] leaderBoardarr;

	public GameObject lbValHolder;
	public Transform lbParent;

	public GameObject lbPrefab;
	public Transform oldParent;

	[SerializeField]
	private Text usrText;

	public List<LeaderBoards> lb = new List<LeaderBoards>();


	void Start()
	{

		// Started by name, so this string must match the Loadlb method name exactly.
		StartCoroutine("Loadlb");

	}

	void Showlb()
	{
		Debug.Log("Showlb started");
		for (int i = 0; i < lb.Count; i++)
		{

			GameObject _lb = Instantiate(lbValHolder);
			LeaderBoards p = lb[i];

			_lb.GetComponent<LeaderBoardScript>().SetPlayer(p.rank, p.userName, p.runs, p.wickets, p.fours, p.sixes, p.matches);
			_lb.transform.SetParent(lbParent);
			// SetParent keeps the world transform by default, which can change the local scale, so
			// it is reset to 1 here.
			_lb.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		}

		usrText.text = PlayerPrefs.GetString("Username");
	}

	IEnumerator Loadlb()
	{
		Debug.Log("Coroutine Started");
		WWW playerData = new WWW("https://www.scoreserver.example/cricket/crickettest/DisplayLeaderBoard.php");
		yield return playerData;
		string playerDataString = playerData.text;


		leaderBoardarr = playerDataString.Split(';');
		for (int i = 0; i < leaderBoardarr.Length - 1; i++)
		{
			Debug.Log(leaderBoardarr[i]);
			// Rank is the record's position in the reply plus one. int.Parse throws on a
			// non-numeric field, which ends the coroutine before Showlb runs.
			lb.Add(new LeaderBoards(i + 1, GetDataValue(leaderBoardarr[i], "username:"), int.Parse(GetDataValue(leaderBoardarr[i], "run:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "wickets:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "four:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "six:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "matches:"))));
			Debug.Log(GetDataValue(leaderBoardarr[i], "username:"));
		}
		Showlb();

		Debug.Log("ShowLb finished");
	}


	string GetDataValue(string pl, string index)
	{

		// If the key is missing, IndexOf returns -1, and the value then starts at index key.Length
		// - 1.
		string value = pl.Substring(pl.IndexOf(index) + index.Length);
		if (value.Contains("|"))
			value = value.Remove(value.IndexOf("|"));
		return value;
	}

	public void ChangeParent()
	{
		lbPrefab.transform.SetParent(gameObject.transform.parent.transform.parent.transform.parent);
	}

	public void ChangeParentBack()
	{
		lbPrefab.transform.SetParent(oldParent);
	}

	private IEnumerator AddToLeaderBoard(int i, float delay)
	{
		lb.Add(new LeaderBoards(i + 1, GetDataValue(leaderBoardarr[i], "username:"), int.Parse(GetDataValue(leaderBoardarr[i], "run:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "wickets:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "four:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "six:")),
																	  int.Parse(GetDataValue(leaderBoardarr[i], "matches:"))));
		// The wait comes after the entry is added, so only code that yields on this coroutine sees
		// the delay.
		yield return new WaitForSeconds(delay);
	}

}
