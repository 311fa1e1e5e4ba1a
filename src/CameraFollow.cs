/*
 * Each LateUpdate eases the camera toward a point `height` above and `distance` behind the target,
 * in the target's local space. It then slerps or snaps the rotation to face the target with the
 * target's up axis.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;
    public bool smoothRotation = true;
    public float rotationDamping = 10.0f;

    void LateUpdate()
    {
        Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
        // Covers a fraction deltaTime × damping of the gap each frame; at 60 fps with damping 5
        // that is about 8%.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

        if (smoothRotation)
        {
            Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
        }
        else transform.LookAt(target, target.up);
    }
}
