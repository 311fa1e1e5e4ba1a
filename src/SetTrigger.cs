/*
 * Runs the coin toss sequence: Trigger hides the stats panel, starts the main animator and raises
 * this object. Stop then settles the toss by match type, either locally or through a Photon RPC.
 */
using UnityEngine;

public class SetTrigger : MonoBehaviour {

		public Animator mainAnim;

		public void Trigger ()
		{
				RotateCoin.instance.StatPanel.SetActive (false);
		
				mainAnim.gameObject.SetActive (true);
				mainAnim.enabled = true;

				// The target point is 1.9 units above the current position.
				transform.DoAnimate (new Vector3 (transform.position.x, transform.position.y + 1.9f, transform.position.z), 1f);
		}

		public void Stop(){
				if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament) {
						print ("stopp");
						RotateCoin.instance.ShowHeadPanel ();
				} else if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer) {
						// In multiplayer, the toss is settled after a 3 second delay.
						Invoke ("MultiPlayerSelected", 3f);
				}
		}

		void MultiPlayerSelected ()
		{
				// Only the master client draws the coin, so all peers get one result; AllBuffered
				// also sends it to players who join later.
				if (PhotonNetwork.isMasterClient) {
						GetComponent<PhotonView> ().RPC ("SetMultiPlayerToss", PhotonTargets.AllBuffered, Random.Range (0, 2) == 0);
				}
		}

		[PunRPC]
		void SetMultiPlayerToss (bool serverBats)
		{
				// The server bats exactly when the client bowls, and the reverse, before the next
				// scene loads.
				RotateCoin.instance.serverBatting = RotateCoin.instance.clientBowling = serverBats;
				RotateCoin.instance.serverBowling = RotateCoin.instance.clientBatting = !serverBats;
				RotateCoin.instance.LoadNextScene ();
		}
}
