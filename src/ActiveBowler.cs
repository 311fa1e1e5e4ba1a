using UnityEngine;

// Marks the bowler in play.
public class ActiveBowler : MonoBehaviour
{
}
