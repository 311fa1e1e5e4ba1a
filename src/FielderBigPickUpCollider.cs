/*
 * Starts the big pickup when the ball enters this trigger on a fielder's child. It halts this
 * fielder, freezes the ball's physics at a fixed height, makes the camera follow the fielder and
 * stops every other fielder. The ball's SphereCollider is switched off for 1.5 seconds, and
 * DisableCollider turns this trigger off for 3 seconds.
 */
using UnityEngine;

public class FielderBigPickUpCollider : MonoBehaviour
{
    private Fielder fielder;
    private SphereCollider ballCollider;
    // Start is called before the first frame update
    void Start()
    {
        fielder = GetComponentInParent<Fielder>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            other.transform.eulerAngles = new Vector3(90, 0, 0);
            // StopRunningCurrenFielder picks a pickup state from CheckRPT. BallPickUp2 runs later
            // in this method, so the state that stays is BigPickUp.
            GetComponentInParent<Fielder>().StopRunningCurrenFielder();
            other.GetComponent<Ball>().Drag = 2f;
            CameraManager.instance.FollowActiveFielder(fielder.transform);
            fielder.RemoveActionColliders();
            other.GetComponent<Ball>().UsePhysics = false;
            // Places the ball at height -13.4, which is 0.1 above the -13.5 that
            // FielderPickUpBehaviour holds the fielder at.
            other.transform.position = new Vector3(other.transform.position.x, -13.4f, other.transform.position.z);
            StopOther(gameObject);
            ballCollider = other.GetComponent<SphereCollider>();
            ballCollider.enabled = false;
            // A second ball entry within 1.5 seconds replaces ballCollider, and both pending calls
            // then enable the newer one.
            Invoke("EnableBallCollider", 1.5f);
            fielder.BallPickUp2();
            // Root motion lets the pickup animation move the fielder now that the velocity is
            // zero.
            fielder.ApplyRootMotion(true);
        }
    }

    private void EnableBallCollider()
    {
        ballCollider.enabled = true;
    }

    /// <summary>
    /// No CancelInvoke here, so repeated calls queue several ResetCollider calls and the earliest
    /// one wins. For example, calls at 0 s and 2 s re-enable the trigger at 3 s.
    /// </summary>
    public void DisableCollider()
    {
        GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetCollider", 3);
    }
    public void ResetCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    private void StopOther(GameObject fielderObject)
    {
        var fielders = FindObjectsOfType<Fielder>();

        foreach (var fielder in fielders)
        {

            // Finds the fielder through this trigger's parents and skips it. Every other fielder
            // must have FielderRunningCollider and FielderCatchCollider children.
            if (!fielder.Equals(fielderObject.GetComponentInParent<Fielder>()))
            {
                fielder.StopRunning();
                fielder.StopRunningAnimation();
                fielder.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
                fielder.GetComponentInChildren<FielderCatchCollider>().DisableCollider();
                if (fielder.GetComponentInChildren<FielderSlideForwardCollider>())
                {
                    fielder.GetComponentInChildren<FielderSlideForwardCollider>().DisableCollider();
                }
                if (fielder.GetComponentInChildren<FielderFreeCatchCollider>())
                {
                    fielder.GetComponentInChildren<FielderFreeCatchCollider>().DisableCollider();
                }
                if (fielder.GetComponentInChildren<BigRunningCollider>())
                {
                    fielder.GetComponentInChildren<BigRunningCollider>().DisableCollider();
                }
            }
        }
    }
}
