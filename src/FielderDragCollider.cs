/*
 * When the ball enters the trigger, it sets the ball Rigidbody's drag to 2 after 0.1 seconds and
 * again every 2 seconds. DisableCollider stops that repetition and turns the trigger off for 10
 * seconds.
 */
using UnityEngine;

public class FielderDragCollider : MonoBehaviour
{
    private Rigidbody ballRigidbody;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
     {
         if (other.CompareTag("Ball"))
         {
            ballRigidbody = other.GetComponent<Rigidbody>();
            // Each entry adds another repeating call, and all of them run until CancelInvoke.
            InvokeRepeating("DragBall", 0.1f, 2f);
        }
     }

    private void DragBall()
    {
        ballRigidbody.GetComponent<Rigidbody>().drag = 2f;
    }

    public void DisableCollider()
    {
        GetComponent<BoxCollider>().enabled = false;
        CancelInvoke();
        Invoke("Reset", 10);

    }
    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    private void Reset()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
