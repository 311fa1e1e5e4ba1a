using UnityEngine;

// Marks the menu's tutorial (ProfileManager finds it); nothing is called on it.
public class Tutorial_manager : MonoBehaviour
{
}
