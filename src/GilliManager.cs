/*
 * Holds a static reference to the most recently awoken manager and, through the write-only
 * IsActive property, toggles each listed collider along with its Gilli's physics.
 */
using System.Collections.Generic;
using UnityEngine;

public class GilliManager : MonoBehaviour
{
    public static GilliManager instance;
    public List<BoxCollider> stamps;

    /*Switching the colliders and physics of all the gillis*/
    public bool IsActive
    {
        set
        {
            foreach (BoxCollider item in stamps)
            {
                item.enabled = value;
                item.GetComponent<Gilli>().UsePhysics(value);
            }
        }
    }

    public void Awake()
    {
        instance = this;
    }
}
