/*
 * While the left mouse button is held, horizontal mouse movement spins this object about its y
 * axis; SetRotation sets its Euler angles directly.
 */
using UnityEngine;

public class CameraTeamSelection : MonoBehaviour {

	public static CameraTeamSelection instance;

	private void Awake()
	{
		instance = this;
	}
	// Update is called once per frame
	void Update () {

		float newAxis = Input.GetAxis("Mouse X");
		if (Input.GetMouseButton(0) && newAxis != 0)
		{
			transform.eulerAngles += new Vector3(0, newAxis);
		}
	}

    internal void SetRotation(Vector3 vector3)
    {
        transform.eulerAngles = vector3;
    }
}
