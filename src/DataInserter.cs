/*
 * Pressing Space posts pname and pstyle as form fields to url to create a player record.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataInserter : MonoBehaviour
{
	public string pname;
	public string pstyle;

	public string url = "https://www.scoreserver.example/cricket/crickettest/InsertPlayer.php";

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			CreatePlayer(pname, pstyle);
			Debug.Log("Player Created");
		}
	}

	//Function Creating Player
	public void CreatePlayer(string name, string style)
	{
		WWWForm form = new WWWForm();
		form.AddField("namePost", name);
		form.AddField("stylePost", style);		

		// Creating the WWW starts the request, and nothing here waits for it to finish.
		WWW w = new WWW(url, form);
	}

}
