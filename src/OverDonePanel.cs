/*
 * Hides the panel's own game object when DisableOverDonePanel runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverDonePanel : MonoBehaviour
{
    private void DisableOverDonePanel()
    {
        gameObject.SetActive(false);
    }
}
