/*
 * Downloads the player list on start, splits it into ';' records and prints the No, Name and Style
 * values of each one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Dataloader : MonoBehaviour
{

	public string[] playersarr;
	IEnumerator Start()
	{
		WWW playerData = new WWW("https://www.scoreserver.example/cricket/crickettest/dataPlayers.php");
		yield return playerData;
		string playerDataString = playerData.text;

		playersarr = playerDataString.Split(';');
		// Skips the piece after the final ';'.
		for (int i = 0; i < playersarr.Length - 1; i++)
		{
			print(GetDataValue(playersarr[i], "No:") +
				GetDataValue(playersarr[i], "Name:") +
				GetDataValue(playersarr[i], "Style:"));
		}

	}



	//function for getting actual data 
	string GetDataValue(string pl, string index)
	{
		// Takes the text after the key up to the next '|', so "No:7|Name:Abc" with "No:" gives
		// "7".
		string value = pl.Substring(pl.IndexOf(index) + index.Length);
		if (value.Contains("|"))
			value = value.Remove(value.IndexOf("|"));
		return value;
	}
}
