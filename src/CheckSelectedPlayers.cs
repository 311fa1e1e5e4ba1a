/*
 * Keeps up to two chosen batsman names and a bowler name in static fields that outlive this
 * component, and charges coin entry fees stored in PlayerPrefs. Awake clears the count and both
 * names but not trBool, so a tournament fee is taken once per process. ContinueToMatchBat charges
 * single-player matches on every call, makes duplicate names distinct, and stores both names
 * through SetPlayerNames. ResetPlayerName frees a slot and shifts the second name up when the
 * first is removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckSelectedPlayers : MonoBehaviour {

	public ToggleGroup myToggleGrp;

	public static int numberSelectedPlayer;

	int totalSelection = 2; 

	public static CheckSelectedPlayers instance = null;

	public static string SelectedPlayer1Name = string.Empty;
	public static string SelectedPlayer2Name = string.Empty;
	public static string BowlerName;
	private static bool trBool;

	// Use this for initialization
	void Awake () {
		instance = this;
		numberSelectedPlayer = 0;
		SelectedPlayer1Name = SelectedPlayer2Name = string.Empty;
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ContinueToMatchBat()
	{
		int presentCoins = PlayerPrefs.GetInt("Coin");

		if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer)
		{
			PlayerPrefs.SetInt("Coin", presentCoins - MatchTypeSelection.instance.coinSingleP);
			Register.instance.UpdatePlayerInfo();
			print("Coins value updated in DB");
		}

		// A tournament fee is skipped once FirstTeamPlayed is stored as "true" or trBool is
		// already set.
		if (MatchTypeSelection.instance.matchType == MatchType.Tournament && !(PlayerPrefs.GetString("FirstTeamPlayed") == "true") && !trBool)
		{
			PlayerPrefs.SetInt("Coin", presentCoins - MatchTypeSelection.instance.coinTourP);
			Register.instance.UpdatePlayerInfo();
			print("Coins value updated in DB");
			trBool = true;
		}

		if (SquadSelection.instance.player1Name.text != null && SquadSelection.instance.player2Name.text != null)
        {
            if (SquadSelection.instance.player1Name.text == SquadSelection.instance.player2Name.text)
            {
                // String plus int concatenates, so two picks named "A" become "A" and "A1".
                SquadSelection.instance.player2Name.text = SquadSelection.instance.player2Name.text + 1;
            }
            SetPlayerNames(SquadSelection.instance.player1Name.text);
            SetPlayerNames(SquadSelection.instance.player2Name.text);
        }
	}

	public void ContinueToMatchBowl()
	{
		if (SquadSelection.instance.bowlerName.text != null)
		{
			Debug.Log("Also setting the names of the opplayers here");
			Debug.Log("Generate list for opposite player");
			LoadingScript.instance.LoadScreen(7);
		}
	}

	/// <summary>
	/// Fills the first empty slot; once both slots are filled, further names are ignored.
	/// </summary>
	public void SetPlayerNames(string name)
	{
		if (SelectedPlayer1Name == string.Empty)
		{
			SelectedPlayer1Name = name;
		}
		else if (SelectedPlayer2Name == string.Empty)
		{
			SelectedPlayer2Name = name;
		}
	}

	public void ResetPlayerName(string name)
	{
		Debug.Log("Check for reset name");
		// Slot 2 is checked first, so when both slots hold the same name, only slot 2 is cleared;
		// a name in neither slot changes nothing.
		if (SelectedPlayer2Name == name)
		{
			SelectedPlayer2Name = string.Empty;
		}
		else if (SelectedPlayer1Name == name)
		{
			SelectedPlayer1Name = SelectedPlayer2Name;
			SelectedPlayer2Name = string.Empty;
		}
	}

	public void AnyTogglesOn()
    {
        // Takes the label of the first active toggle that is on; with none, BowlerName keeps its
        // previous value.
        foreach(Toggle t in myToggleGrp.ActiveToggles())
        {
            if(t.isOn)
            {
                BowlerName = t.GetComponentInChildren<Text>().text;
                break;
            }
        }



    }

	
}
