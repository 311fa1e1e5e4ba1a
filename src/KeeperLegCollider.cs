/*
 * Handles the ball reaching the keeper's leg trigger. If the batsman is running, the keeper takes
 * the ball in hand and plays stamping. Otherwise the ball's physics stop, the run panel hides, and
 * the keeper picks the ball up, followed by either a delayed ResetLevel or an innings change.
 * ResetLevel then chooses between over-change camera sequences, an umpire reset when isOut is set,
 * or a plain full reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeeperLegCollider : MonoBehaviour
{
    public KeeperAnimState state;
    public Transform mainStamp;

    public static KeeperLegCollider instance;
    public bool isOut;
    /*To decide weather to reset the level or show the opponent turn*/
    public bool IsResetable = true;
    public void Awake()
    {
        instance = this;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            // While the batsman runs, the ball is attached to the keeper's hand and the stamping
            // animation plays, and no reset is scheduled from this branch.
            if (Batsman.instance.IsRunning)
            {
                // Umpire Result canceling run , catch the ball 
                DisableCollider();
                WicketKeeperAnim.instance.BallAttachToHand();
                WicketKeeperAnim.instance.PlayStamping();
            }
            else
            {
                /*Trun of the Gravity to not allow the ball to fall after entering the trigger */
                other.GetComponent<Ball>().UsePhysics = false;
                DisableCollider();
                GameManager.instance.IsRunPanelActive = false;
                WicketKeeperAnim wk = GetComponentInParent<WicketKeeperAnim>();
                wk.target = null;
                wk.target = other.transform;
                wk.GroundPick(state);
                // Cancelling first keeps a single pending ResetLevel, so repeated triggers within
                // 1.5 seconds only restart the delay.
                if (IsResetable)
                {
                    CancelInvoke("ResetLevel");
                    Invoke("ResetLevel", 1.5f);
                }
                else
                {
                    GameManager.instance.InningChange();
                }
                wk.target = null;

            }
        }
    }

    /*After achiving the success level it will reset all the ositions it's a callback function*/
    public void ResetLevel()
    {
        // An over change takes priority over isOut, and both flags are read when the delayed call
        // fires, not when the ball arrived.
        if (OverManager.instance.isOverChanged)
        {
            StartCoroutine(ShowExtra());
        }
        else if (isOut)
        {
            WicketKeeperAnim.instance.ResetLevelWithUmpireAnimation();
        }
        else
        {
            GameManager.instance.ResetEverything();
        }
    }

    /// <summary>
    /// Waits longer for the fielder sequence (6.8 s) than for the batsman sequence (4.8 s) before
    /// the full reset.
    /// </summary>
    IEnumerator ShowExtra()
    {
        if (AIManager.instance.IsBowlerAI)
        {
            StaticCamera.instance.BatsmanExcercise();
            yield return new WaitForSeconds(4.8f);
            GameManager.instance.ResetEverything();

        }
        else
        {
            
            StaticCamera.instance.FielderExcercise();
            yield return new WaitForSeconds(6.8f);
            GameManager.instance.ResetEverything();
        }
    }
    /// <summary>
    /// Keeping the trigger off for 3 seconds stops the ball firing it again during the pick-up;
    /// ResetCollider is invoked by name to re-enable it.
    /// </summary>
    public void DisableCollider()
    {
        gameObject.GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetCollider", 3f);
    }

    public void ResetCollider()
    {
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
}
