/*
 * Each frame turns this object to face the target's position plus offset, and does nothing while
 * target is null.
 */
using UnityEngine;

public class CameraSmoothLookAt : MonoBehaviour
{
    public Vector3 offset;
    // The target we are following
    public Transform target;

    void Update()
    {
        if (target != null)
        {
            transform.LookAt(target.position + offset);
        }
    }
}
