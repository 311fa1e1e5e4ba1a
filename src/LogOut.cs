/*
 * Logs out by loading the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogOut : MonoBehaviour
{
	public void LoggingOut()
	{
		SceneManager.LoadScene(0);
	}
}
