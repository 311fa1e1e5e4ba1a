using UnityEngine;

// The fixed views: batsman exit and entry, over-change exercises, the stadium ad.
public class StaticCamera : MonoBehaviour
{
    public static StaticCamera instance;

    public GameObject ui;
    public bool isUIActive;

    public GameObject exitView;
    public GameObject entryView;
    public GameObject batsmanExcerciseView;
    public GameObject fielderExcerciseView;
    public GameObject adView;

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

    // the over is done: the batsmen stretch while the next over is set (KeeperLegCollider goes on after 4.8 s)
    public void BatsmanExcercise()
    {
        ShowView(batsmanExcerciseView);
        Invoke("HideViews", 4.8f);
    }

    // the fielders change ends (KeeperLegCollider goes on after 6.8 s)
    public void FielderExcercise()
    {
        ShowView(fielderExcerciseView);
        Invoke("HideViews", 6.8f);
    }

    // the stadium ad after a boundary, then the next ball
    public void ShowAdCamera()
    {
        ShowView(adView);
        Invoke("AdShown", 3f);
    }

    void ShowView(GameObject view)
    {
        ui.SetActive(false);
        isUIActive = false;
        view.SetActive(true);
    }

    void HideViews()
    {
        batsmanExcerciseView.SetActive(false);
        fielderExcerciseView.SetActive(false);
        adView.SetActive(false);
        ui.SetActive(true);
        isUIActive = true;
    }

    void AdShown()
    {
        HideViews();
        GameManager.instance.ResetEverything();
    }
}
