/*
 * A trigger under a fielder: when the ball enters, it aims the parent Fielder at the ball,
 * switches it to running and starts the run. DisableCollider turns it off for three seconds.
 */
using UnityEngine;

// The ball entering it sends the fielder running to the ball.
public class BigRunningCollider : MonoBehaviour
{
    private Fielder fielder;

    void Start()
    {
        fielder = GetComponentInParent<Fielder>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ball"))
        {
            fielder.target = other.transform;
            fielder.NewSetAnimState(FielderAnimState.Running);
            fielder.RunToBall(other.transform);
        }
    }

    public void DisableCollider()
    {
        // Drops any pending ResetCollider, so repeated calls restart the three-second wait.
        CancelInvoke();
        GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetCollider", 3);
    }

    public void ResetCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
