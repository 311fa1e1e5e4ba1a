/*
 * Makes child flash objects blink at random while Flash is true. Start hides each child from index
 * 1 onward and adds a CameraFlash to it. Setting Flash to true restarts a loop that gives each
 * such child a 30% chance per second to blink.
 */
using System.Collections;
using UnityEngine;

public class CameraFlashManager : MonoBehaviour
{
    public static CameraFlashManager instance;

    private bool canFlash;

    private Coroutine flasingCoroutine;

    public bool Flash
    {
        get
        {
            return canFlash;
        }
        set
        {
            // Setting true again restarts the loop; setting false stops it, and the while
            // condition also ends it.
            canFlash = value;
            if (canFlash)
            {
                if (flasingCoroutine != null)
                {
                    StopAllCoroutines();
                }
                flasingCoroutine = StartCoroutine(StartFlasing());
            }
            else
            {
                StopAllCoroutines();
            }
        }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Child 0 is skipped here and in the blink loop, so it is never hidden or flashed.
        for (int i = 1; i < transform.childCount; i++)
        {
            GameObject flash = transform.GetChild(i).gameObject;
            flash.SetActive(false);
            flash.AddComponent<CameraFlash>();
        }
    }

    private IEnumerator StartFlasing()
    {
        while (canFlash)
        {
            for (int i = 1; i < transform.childCount; i++)
            {
                if (Random.value <= 0.3f)
                {
                    transform.GetChild(i).GetComponent<CameraFlash>().StartBlinking();
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
