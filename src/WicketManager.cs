using UnityEngine;
using UnityEngine.UI;

// The innings' wickets, shown on the scoreboard, and the current bowler's.
public class WicketManager : MonoBehaviour
{
    public static WicketManager instance;

    public Text wicketText;

    public int BowlerWicket;

    int wicket;

    public int Wicket
    {
        get
        {
            return wicket;
        }
        set
        {
            wicket = value;
            wicketText.text = wicket.ToString();
        }
    }

    void Awake()
    {
        instance = this;
    }
}
