using UnityEngine;

// One flash of the crowd's cameras (CameraFlashManager adds it to each flash object, kept inactive).
public class CameraFlash : MonoBehaviour
{
    public float blinkTime = 0.1f;

    public void StartBlinking()
    {
        gameObject.SetActive(true);
        Invoke("StopBlinking", blinkTime);
    }

    void StopBlinking()
    {
        gameObject.SetActive(false);
    }
}
