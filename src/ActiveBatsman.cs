using UnityEngine;

// Marks the batsman on strike.
public class ActiveBatsman : MonoBehaviour
{
}
