/*
 * Loads a scene by build index in the background while showing a loading screen whose slider and
 * percentage text refresh every frame until the load finishes. It also exposes a call that quits
 * the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    //Main instance of the script
    public static LoadingScript instance;
    public GameObject loadingScreen;
    public Slider loadingBar;
    public Text progressTxt;
    AsyncOperation operation;
    private void Awake()
    {
        instance = this;
    }
    public void LoadScreen(int lvlIndex)
    {
        StartCoroutine(LoadingScreenAsync(lvlIndex));
    }
    IEnumerator LoadingScreenAsync(int index)
    {
        operation = SceneManager.LoadSceneAsync(index);
        loadingScreen.SetActive(true);
        while (!operation.isDone)
        {
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // maps it to 0–1; for example, 0.45 shows as 50%.
            float progress = Mathf.Clamp01(operation.progress / .9f);
            loadingBar.value = progress;
            progressTxt.text = ((int)(progress * 100)) + "%";
            yield return null;
        }
    }
    //To Quit Game From Game Itself
    public void ApplicationQuit()
    {
        Application.Quit();
    }
}
