/*
 * Catch trigger on a fielder's child. When the ball enters, it moves the ball under the trigger
 * horizontally, raises its drag and disables every fielder's action colliders. It also hides the
 * bowler's trail and makes CameraSmoothLookAt track the ball. After 3 seconds the batsman camera's
 * SmoothFollow takes back over. DisableCollider turns the trigger off for 8 seconds.
 */
using UnityEngine;
using System.Collections;

public class FielderCatchCollider : MonoBehaviour
{
    private Fielder fielder;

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
            other.GetComponent<Ball>().Drag = 1f;
            // Keeps the ball's height and copies only x and z from the trigger.
            Vector3 pos = other.transform.position;
            pos.x = transform.position.x;
            pos.z = transform.position.z;
            other.transform.position = pos;
            fielder.RemoveActionColliders();
            Bowler.instance.DisableTrail();
            FindObjectOfType<CameraSmoothLookAt>().enabled = true;
            FindObjectOfType<CameraSmoothLookAt>().target = other.transform;
            StartCoroutine(EnableSmoothFollow());
        }
    }

    IEnumerator EnableSmoothFollow()
    {
        yield return new WaitForSeconds(3);
        CameraManager.instance.cameras[(int)Cameras.BatsmanCamera].GetComponent<SmoothFollow>().enabled = true;
        FindObjectOfType<CameraSmoothLookAt>().enabled = false;
    }
    /// <summary>
    /// After the given delay, it switches off the ball's physics. The caller must start this as a
    /// coroutine.
    /// </summary>
    public IEnumerator AdjustRigidbody(Collider other,float delay)
    {
        yield return new WaitForSeconds(delay);
        other.GetComponent<Ball>().UsePhysics = false;
    }

    public void DisableCollider()
    {
        // CancelInvoke leaves only one pending ResetCollider, so each call restarts the 8-second
        // window. For example, calls at 0 s and 5 s re-enable the trigger at 13 s.
        CancelInvoke();
        GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetCollider", 8);
    }
    public void ResetCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
