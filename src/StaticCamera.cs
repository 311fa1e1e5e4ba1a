using UnityEngine;

// The fixed views: batsman exit and entry, over-change exercises, the stadium ad.
public class StaticCamera : MonoBehaviour
{
    public static StaticCamera instance;

    public GameObject ui;
    public bool isUIActive;

    public GameObject exitView;
    public GameObject entryView;

    void Awake()
    {
        instance = this;
    }

    public void EnableExitView()
    {
        exitView.SetActive(true);
    }

    public void DisableExitView()
    {
        exitView.SetActive(false);
    }

    public void EnableEntryView()
    {
        entryView.SetActive(true);
    }

    public void DisableEntryView()
    {
        entryView.SetActive(false);
    }

    public void BatsmanExcercise()
    {
        // behaviour: issue 4
    }

    public void FielderExcercise()
    {
        // behaviour: issue 4
    }

    public void ShowAdCamera()
    {
        // behaviour: issue 4
    }
}
