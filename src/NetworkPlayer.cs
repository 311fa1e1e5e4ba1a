using UnityEngine;

// On the team selection object: TeamSelection enables it in a multiplayer match only; nothing is called on it.
public class NetworkPlayer : MonoBehaviour
{
}
