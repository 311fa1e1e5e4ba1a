using UnityEngine;

// Keeps the camera behind its target (along the camera's own facing), smoothly.
public class SmoothFollow : MonoBehaviour
{
    public Transform Target;
    public Vector3 offset;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float damping = 3.0f;

    void LateUpdate()
    {
        if (Target == null)
        {
            return;
        }
        Vector3 wantedPosition = Target.position + offset - transform.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
    }
}
