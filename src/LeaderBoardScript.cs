/*
 * Writes one leaderboard entry into the Text fields of its row.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardScript : MonoBehaviour
{
	public GameObject Rank;
	public GameObject userName;
	public GameObject runs;
	public GameObject wickets;
	public GameObject fours;
	public GameObject sixes;
	public GameObject matches;

	void Awake()
	{
	}

	//function to set Player's data
	public void SetPlayer(int rank, string name, int runs, int wickets, int fours, int sixes, int matches)
	{
		Rank.GetComponent<Text>().text = rank.ToString();
		userName.GetComponent<Text>().text = name;
		this.runs.GetComponent<Text>().text = runs.ToString();
		this.wickets.GetComponent<Text>().text = wickets.ToString();
		this.fours.GetComponent<Text>().text = fours.ToString();
		this.sixes.GetComponent<Text>().text = sixes.ToString();
		// The matches field shows runs per match to two decimals, or "0" when matches is zero so
		// no division by zero happens. For example, 125 runs in 4 matches shows "31.25".
		this.matches.GetComponent<Text>().text = matches == 0 ? "0": ((float)runs / (float)matches).ToString("0.00");

	}
}
