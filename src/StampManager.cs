/*
 * Gives other scripts one switch for the stump MeshColliders, through the static instance set in
 * Awake; IsActive can only be set, never read back.
 */
using System.Collections.Generic;
using UnityEngine;

public class StampManager : MonoBehaviour
{
    public static StampManager instance;
    public List<MeshCollider> stamps;

    /*Switching the colliders of all the stumps*/
    public bool IsActive
    {
        set
        {
            foreach (MeshCollider item in stamps)
            {
                item.enabled = value;
            }
        }
    }

    public void Awake()
    {
        instance = this;
    }
}
