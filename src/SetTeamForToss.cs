/*
 * Skins the player and opponent models for the toss, picking each texture from a PlayerTexture by
 * the team ids saved in PlayerPrefs.
 */
using UnityEngine;

public class SetTeamForToss : MonoBehaviour {

	public SkinnedMeshRenderer player;
	public SkinnedMeshRenderer oppPlayer;
	public PlayerTexture batsmanTexture;
	public PlayerTexture opponentBatsmanTexture;

	void Start(){

		// Both keys must exist; if either is missing, neither model is retextured.
		if(PlayerPrefs.HasKey("Team") && PlayerPrefs.HasKey("OppTeam")){

			SelectedTeam selectedTeam = (SelectedTeam)PlayerPrefs.GetInt ("Team");
			SelectedTeam oppSelectedTeam = (SelectedTeam)PlayerPrefs.GetInt ("OppTeam");

			SetTeamTexture(selectedTeam,player,batsmanTexture);
			SetTeamTexture(oppSelectedTeam,oppPlayer,opponentBatsmanTexture);


		}

	}

	public void SetTeamTexture(SelectedTeam team,SkinnedMeshRenderer obj,PlayerTexture pt){

		// Stays null for a team outside the five listed, which leaves the material without a main
		// texture.
		Texture tex = null;

		if (team == SelectedTeam.Black) {

			tex = pt.black;

		} else if (team == SelectedTeam.Blue) {

			tex = pt.blue;;

		} else if (team == SelectedTeam.BlueYellow) {

			tex = pt.blueYellow;			

		} else if (team == SelectedTeam.Green) {

			tex = pt.green;

		} else if (team == SelectedTeam.Red) {

			tex = pt.red;

		}

		obj.material.mainTexture = tex;

	}


}
