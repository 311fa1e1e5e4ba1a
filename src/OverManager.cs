using UnityEngine;
using UnityEngine.UI;

// The overs of the innings, shown on the scoreboard as overs.balls.
public class OverManager : MonoBehaviour
{
    public static OverManager instance;

    // legal balls since the last run or extra, a ball runs came off included (a run, four or six sets it to 0 during its ball;
    // UmpireManager also resets it on a wide/no-ball, which is not counted; an innings starts at 1, as if just after a run):
    // more than 6 at an over's end = a maiden
    public static int temp;

    public Text overText;

    public int overs;
    public int balls;
    public int maidens;
    public bool isHattrick;

    // the ball in play or the last ball done ends an over
    public bool isOverChanged;

    // wickets on consecutive balls, and the ball the last one fell on
    public int wicketsInRow;
    int lastWicketBall = -2;

    void Awake()
    {
        instance = this;
        temp = 1;
    }

    public void OverWrapped(bool counted)
    {
        isOverChanged = false;
        if (counted)
        {
            balls++;
            temp++;
            if (balls == 6)
            {
                overs++;
                balls = 0;
                isOverChanged = true;
                if (temp > 6)
                {
                    maidens++;
                    print("Maiden over");
                }
            }
        }
        overText.text = overs + "." + balls;
    }

    public void CheckHattrick()
    {
        int ball = overs * 6 + balls;
        wicketsInRow = ball == lastWicketBall + 1 ? wicketsInRow + 1 : 1;
        lastWicketBall = ball;
        if (wicketsInRow == 3)
        {
            isHattrick = true;
            print("Hat-trick");
        }
    }
}
