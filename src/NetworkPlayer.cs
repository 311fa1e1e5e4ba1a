using UnityEngine;

public class NetworkPlayer : MonoBehaviour
{
    // behaviour: issue 5
}
