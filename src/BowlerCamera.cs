using UnityEngine;

// Marks the camera that follows the bowler.
public class BowlerCamera : MonoBehaviour
{
}
