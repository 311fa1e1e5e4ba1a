/*
 * Fills a row's name and runs Text components with the strings passed to SetInning.
 */
using UnityEngine;
using UnityEngine.UI;

public class InningScript : MonoBehaviour
{
	public GameObject playerName;
	public GameObject playerRuns;

	public void SetInning(string name,string runs)
	{
		playerName.GetComponent<Text>().text = name;
		playerRuns.GetComponent<Text>().text = runs;		
	}
}
