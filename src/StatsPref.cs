/*
 * Keeps its GameObject alive across scene loads via DontDestroyOnLoad.
 */
using UnityEngine;
using UnityEngine.UI;
public class StatsPref : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
