using UnityEngine;

public class RotateCoin : MonoBehaviour
{
    public static RotateCoin instance;

    public GameObject StatPanel;

    public bool serverBatting;
    public bool serverBowling;
    public bool clientBatting;
    public bool clientBowling;

    void Awake()
    {
        instance = this;
        // behaviour: issue 5
    }

    public void ShowHeadPanel()
    {
        // behaviour: issue 5
    }
}
