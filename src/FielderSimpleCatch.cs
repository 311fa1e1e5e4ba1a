using UnityEngine;

// Marks the point where a fielder takes a simple catch.
public class FielderSimpleCatch : MonoBehaviour
{
}
