/*
 * Keeps the run count in a private field; every assignment to Run also rewrites runText, so
 * runText must be set before the first assignment.
 */
using UnityEngine;
using UnityEngine.UI;

// The innings' runs, shown on the scoreboard.
public class RunManager : MonoBehaviour
{
    public static RunManager instance;

    public Text runText;

    public int TotalFour;

    int run;

    public int Run
    {
        get
        {
            return run;
        }
        set
        {
            run = value;
            runText.text = run.ToString();
        }
    }

    void Awake()
    {
        instance = this;
    }
}
