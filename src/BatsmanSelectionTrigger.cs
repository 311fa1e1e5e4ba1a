/*
 * Sets TeamSelection's chosen team from the name of whatever collider enters this trigger. A name
 * other than the five listed leaves the choice unchanged.
 */
using UnityEngine;

public class BatsmanSelectionTrigger : MonoBehaviour {

	void Start () {
		
	}
	public void OnTriggerEnter(Collider other)
	{
		if (other.name=="Red")
		{
			TeamSelection.instance.selectedTeam = SelectedTeam.Red;
        }
		else if (other.name=="Green")
		{
			TeamSelection.instance.selectedTeam = SelectedTeam.Green;
		}
		else if (other.name == "BlueYellow")
		{
			TeamSelection.instance.selectedTeam = SelectedTeam.BlueYellow;

		}
		else if (other.name == "Blue")
		{
			TeamSelection.instance.selectedTeam = SelectedTeam.Blue;

		}
		else if (other.name == "Black")
		{
			TeamSelection.instance.selectedTeam = SelectedTeam.Black;

		}
	}
}
