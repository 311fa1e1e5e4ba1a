/*
 * Turns every BoxCollider in runColliders on or off together through the write-only IsActive;
 * Awake stores this component in the static instance for other scripts to reach.
 */
using System.Collections.Generic;
using UnityEngine;

// The crease triggers (BatsmanRunCollider) that count the runs.
public class RunningColliderManager : MonoBehaviour
{
    public static RunningColliderManager instance;
    public List<BoxCollider> runColliders;

    public bool IsActive
    {
        set
        {
            foreach (BoxCollider item in runColliders)
            {
                item.enabled = value;
            }
        }
    }

    void Awake()
    {
        instance = this;
    }
}
