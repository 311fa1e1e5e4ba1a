using UnityEngine;
using UnityEngine.UI;

public class TeamName : MonoBehaviour
{
    public static TeamName instance; 

    // Text component to display the team name
    public Text teamname;

    public string Name
    {
        get { return teamname.text; }
        set 
        {
            print("Setting team name");
            teamname.text = value; 
        }
    }

    public void Awake()
    {
        // Assign the script instance to the static instance variable
        instance = this;
    }

    /// <summary>
    /// Writes the label directly, skipping the log line that the Name setter prints.
    /// </summary>
    public void SetText(string name)
    {
        teamname.text = name;
    }
}
