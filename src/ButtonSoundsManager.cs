/*
 * Plays one of a set of audio sources, chosen by index from a button.
 */
using UnityEngine;

public class ButtonSoundsManager : MonoBehaviour
{
    public AudioSource[] buttonSounds;

    public void PlayButtonSound(int index)
    {
        buttonSounds[index].Play();
    }
}
