using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SquadSelection : MonoBehaviour
{
	public static SquadSelection instance;

	public Text player1Name;
	public Text player2Name;
	public Text bowlerName;

	public GameObject playerToggle;		// a row of the list: a Toggle showing the player's name in its child Text
	public Transform playerList;		// the rows' parent

	public List<Players> players = new List<Players>();

	void Awake()
	{
		instance = this;
	}

	// the squad that Register.FetchPlayerList fetched: one row per player
	public void ShowPlayers()
	{
		bool forBowler = FindObjectOfType<SelectionPlayer>().bowlerSelection.activeSelf;
		for (int i = 0; i < players.Count; i++)
		{
			GameObject row = Instantiate(playerToggle);
			Toggle toggle = row.GetComponent<Toggle>();
			row.GetComponentInChildren<Text>().text = players[i].Name;
			toggle.group = forBowler ? CheckSelectedPlayers.instance.myToggleGrp : null;
			toggle.onValueChanged.AddListener(isOn => PickPlayer(toggle, forBowler));
			row.transform.SetParent(playerList);
		}
	}

	// a row's toggle changed: a picked name is the bowler in the bowler list, else goes to the first free batsman; an unpicked one leaves
	void PickPlayer(Toggle row, bool forBowler)
	{
		string name = row.GetComponentInChildren<Text>().text;
		if (row.isOn)
		{
			if (forBowler)
				bowlerName.text = name;
			else if (player1Name.text == string.Empty)
				player1Name.text = name;
			else if (player2Name.text == string.Empty)
				player2Name.text = name;
		}
		else
		{
			if (player1Name.text == name)
				player1Name.text = string.Empty;
			else if (player2Name.text == name)
				player2Name.text = string.Empty;
			if (bowlerName.text == name)
				bowlerName.text = string.Empty;
		}
	}
}
