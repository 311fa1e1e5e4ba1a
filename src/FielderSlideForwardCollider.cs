/*
 * Slide-forward trigger on a fielder's child. On ball entry it parents the ball to the fielder's
 * hand and moves it in x and z. It then plays the state chosen in the inspector through
 * PlayCatchAction, which returns to Idle after 0.5 seconds. DisableCollider turns the trigger off
 * for 14 seconds.
 */
using UnityEngine;
using System.Collections;

public class FielderSlideForwardCollider : MonoBehaviour
{
    private Fielder fielder;
    /// <summary>
    /// Set in the inspector; this is the animator state played when the ball enters the trigger.
    /// </summary>
    public FielderAnimState state;
    // Start is called before the first frame update
    void Start()
    {
        fielder = GetComponentInParent<Fielder>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            GameManager.instance.IsRunPanelActive = false;

            print("slide forward trigger");
            other.GetComponent<Ball>().Drag = 1f;
            // This also sets IsInHand, so the next Fielder.Update zeroes the ball's local position
            // and undoes the x and z copy below.
            GetComponentInParent<Fielder>().BallAttachToHand();
            Vector3 pos = other.transform.position;
            pos.x = transform.position.x;
            pos.z = transform.position.z;
            other.transform.position = pos;
            fielder.RemoveActionColliders();
            fielder.PlayCatchAction(state);
        }
    }

    public IEnumerator AdjustRigidbody(Collider other, float delay)
    {
        yield return new WaitForSeconds(delay);
        other.GetComponent<Ball>().UsePhysics = false;
    }

    public void DisableCollider()
    {
        // Cancels the earlier re-enable, so the trigger stays off until 14 seconds after the
        // latest call.
        CancelInvoke();
        GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetCollider", 14);
    }
    public void ResetCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
