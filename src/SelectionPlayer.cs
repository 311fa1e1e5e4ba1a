/*
 * Shows the batsman or bowler selection panel once after the toss, based on the toss winner and
 * their bat-or-bowl choice read from PlayerPrefs in Start. Before showing a panel, it asks
 * Register for the player list of the team picked in TeamSelection.
 */
using UnityEngine;

public class SelectionPlayer : MonoBehaviour
{
		

		private TossWinTeam tossWinTeam;
		private ChooseType type;

		public GameObject batsmanSelection;
		public GameObject bowlerSelection;
		/// <summary>
		/// Set by whichever Update branch runs, so the decision happens only once; Awake clears it.
		/// </summary>
		bool isPanelOn;

		// Use this for initialization
		void Awake ()
		{
				
				isPanelOn = false;
		}
	
		void Start ()
		{
				
				// If a key is absent, the field keeps its default enum value (zero).
				if (PlayerPrefs.HasKey ("TossWinningTeam")) {
						tossWinTeam = (TossWinTeam)PlayerPrefs.GetInt ("TossWinningTeam");
				}
				if (PlayerPrefs.HasKey ("ChooseType")) {
						type = (ChooseType)PlayerPrefs.GetInt ("ChooseType");
				}

		}

		

		void Update ()
		{

				if (!isPanelOn) {
						if (tossWinTeam == TossWinTeam.Player) {
								// If the player won and chose to bowl, no panel opens and no list
								// is fetched; only the flag is set.
								if (type == ChooseType.Bowl) {
										isPanelOn = true;
								} else {
										DisplayPlayerList ();
										Debug.Log ("Bowler selection panel: set to false: Player");
										isPanelOn = true;
								}
						} else {
								// The AI won the toss: a Bowl choice opens the bowler panel,
								// otherwise the batsman panel opens, each after the list fetch.
								if (type == ChooseType.Bowl) {
										DisplayPlayerList ();
										
										bowlerSelection.SetActive (true);
										Debug.Log ("Bowler Selection set to false: AI");
										isPanelOn = true;
								} else {
										DisplayPlayerList ();
										Debug.Log ("AI Bowling...");
										batsmanSelection.SetActive (true);
										isPanelOn = true;
				
								}
						}
				}

		}

		void DisplayPlayerList ()
		{
				// Maps the selected team to a list name; any other team, Red included, falls to
				// the last branch.
				if (TeamSelection.instance.selectedTeam == SelectedTeam.Black) {
						Register.instance.FetchPlayerList ("newzealand");
				} else if (TeamSelection.instance.selectedTeam == SelectedTeam.Blue) {
						Register.instance.FetchPlayerList ("india");
				} else if (TeamSelection.instance.selectedTeam == SelectedTeam.BlueYellow) {
						Register.instance.FetchPlayerList ("australia");
				} else if (TeamSelection.instance.selectedTeam == SelectedTeam.Green) {
						Register.instance.FetchPlayerList ("pakistan");
				} else {
						Register.instance.FetchPlayerList ("westindies");
				}
		}
}
