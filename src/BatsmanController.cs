/*
 * Shows or hides the batting control UI, found in Awake as the object tagged BatsmanController. It
 * starts hidden, and both switches do nothing if no such object was found.
 */
using UnityEngine;

public class BatsmanController : MonoBehaviour

{
    public static BatsmanController instance;

    private GameObject controllerUI;

    // Use this for initialization
    void Awake()
    {
        instance = this;
        controllerUI = GameObject.FindGameObjectWithTag("BatsmanController");
    }
    void Start()
    {
        DeactivateBatsmanController();
    }

	public void ActivateBatsmanController(){
		if (controllerUI != null) {
			controllerUI.SetActive (true);
		}
	}

	public void DeactivateBatsmanController(){
		if (controllerUI != null) {
			controllerUI.SetActive(false);
		}
	}
}
