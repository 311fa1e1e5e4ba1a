/*
 * Each frame, moves this object onto a named scene spot chosen by the bat joystick's rounded
 * direction.
 */
using UnityEngine;

public class BallCollector_Controller : MonoBehaviour
{
    public BatJoystickHandler joyStick;
    Transform selectedSpotTransform;

    void Update()
    {
        UpdateSelectedSpot();

        if (selectedSpotTransform != null)
        {
            transform.position = selectedSpotTransform.position;
        }
    }

    void UpdateSelectedSpot()
    {
        int x =  Mathf.RoundToInt(joyStick.InputDirection.x);
        int y = Mathf.RoundToInt(joyStick.InputDirection.y);
        // Each axis rounds to -1, 0 or 1, so a direction of (0.3, -0.8) gives the name "SP0-1".
        selectedSpotTransform = GameObject.Find("SP" + x + y).transform;
    }
}
