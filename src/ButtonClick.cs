/*
 * Handles a mouse click on this object's collider. Unless it is tagged LeftMove or RightMove, a
 * LeftSide or RightSide tag switches the bowler's side, and 0.1 s later the bowler's power and
 * settings are reset.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    void OnMouseDown()
    {
        if (!CompareTag("LeftMove") && !CompareTag("RightMove"))
        {
            if (transform.tag.Equals("LeftSide"))
            {
                ToggleBowlerSide.instance.LeftSide();
            }
            else if (transform.tag.Equals("RightSide"))
            {
                ToggleBowlerSide.instance.RightSide();
            }

            Invoke("ResetBowlerPower", 0.1f);
        }
    }

    void ResetBowlerPower()
    {
        Bowler.instance.ResetBowlPower();
        Bowler.instance.SetAllToDefault();
    }
}
