/*
 * Switches scenes from UI buttons: one loads whatever scene name it is given, the other loads the
 * Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackPanel : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    void Update()
    {

    }
    public void BackBtnPressed(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }
    public void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }

}
