/*
 * Each Update moves this object to its parent's x and z while keeping its own y. Each FixedUpdate
 * restores the local position, local rotation and scale recorded in Awake, along with the world
 * rotation, so the object does not turn with its parent.
 */
using UnityEngine;

public class DontRotate : MonoBehaviour {

	 public Transform parent;
	Vector3 initpos;
	Vector3 initrotation;
	Vector3 initScale;
	Quaternion iniRot;
	void Awake ()
	{
		initpos = transform.localPosition;
		initrotation = transform.localEulerAngles;
		initScale = transform.localScale;
		iniRot = transform.rotation;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(parent.position.x,transform.position.y,parent.position.z);
	}
	void FixedUpdate()
	{
		transform.localPosition = initpos;
		transform.localEulerAngles = initrotation;
		transform.localScale = initScale;
		// Runs after the local Euler reset, so the world rotation from Awake is what remains.
		transform.rotation = iniRot;
	}
}
