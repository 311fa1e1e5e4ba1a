/*
 * On start, plays the ThemeSound-tagged audio unless it is already playing, and deletes the
 * google_signIn preference.
 */
using UnityEngine;

public class PlayMainThemeSound : MonoBehaviour
{

    AudioSource mainThemeSound;

    private void Start()
    {
        mainThemeSound = GameObject.FindWithTag("ThemeSound").GetComponent<AudioSource>();
        if (!mainThemeSound.isPlaying)
        {
            mainThemeSound.Play();
        }
        PlayerPrefs.DeleteKey("google_signIn");
    }
}
