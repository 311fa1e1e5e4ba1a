using UnityEngine;
using UnityEngine.UI;

public class KeeperJumpCollider : MonoBehaviour
{
    public KeeperAnimState animState;
    /*To decide weather to reset the level or show the opponent turn*/
    public bool IsResetable = true;
    /// <summary>
    /// This goes through the WicketKeeper singleton rather than a parent, so it does not need the
    /// keeper above it in the hierarchy.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            /*Trun of the Gravity to not allow the ball to fall after entering the trigger */
            other.GetComponent<Ball>().UsePhysics = false;
            WicketKeeper.instance.target = null;
            WicketKeeper.instance.Jump(animState);
            if (IsResetable)
            {
                // Cancelling first leaves at most one pending reset if the ball re-enters within
                // 2.5 seconds.
                CancelInvoke("ResetLevel");
                Invoke("ResetLevel", 2.5f);
            }
            else
            {
                GameManager.instance.InningChange();
            }
        }
    }

    /*After achiving the success level it will reset all the ositions it's a callback function*/
    public void ResetLevel()
    {
        GameManager.instance.ResetEverything();
    }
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
