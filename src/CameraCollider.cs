/*
 * When a Ball-tagged collider enters this trigger, it switches the active camera to cameraType.
 */
using UnityEngine;

public class CameraCollider : MonoBehaviour {

	public Cameras cameraType;
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Ball"))
		{
			CameraManager.instance.SetActiveCamera(cameraType);
			print(cameraType); 
		}
	}

}
