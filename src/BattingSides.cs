/*
 * Blinks this object: TurnOn shows it and schedules TurnOff 0.5 s later, which hides it and
 * schedules TurnOn 0.2 s later. When the AI is batting, CancelInvoke drops that pending TurnOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattingSides : MonoBehaviour
{
    public static BattingSides instance;
    // Use this for initialization
    void Start()
    {
        instance = this;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TurnOn()
    {
        gameObject.SetActive(true);
        Invoke("TurnOff", 0.5f);
    }

    public void TurnOff()
    {
        gameObject.SetActive(false);
        Invoke("TurnOn", 0.2f);
        if (AIManager.instance.IsBattingAI)
        {
            CancelInvoke();
        }
    }
}
