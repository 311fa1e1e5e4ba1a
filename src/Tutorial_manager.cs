using UnityEngine;

public class Tutorial_manager : MonoBehaviour
{
    // behaviour: issue 5
}
