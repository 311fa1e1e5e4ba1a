using UnityEngine;
using UnityEngine.UI;

// Which side the computer plays, and the player's controls it hides.
public class AIManager : MonoBehaviour
{
    public static AIManager instance;

    public GameObject pitch;
    public GameObject bowlerPower;
    public Slider bowlerDirection;
    public Button batsmanGround;
    public Button batsmanLoft;

    bool isBowlerAI;
    bool isBattingAI;

    // the computer bowls: the player's bowling controls go (the power bar keeps running, hidden, as in multiplayer)
    public bool IsBowlerAI
    {
        get
        {
            return isBowlerAI;
        }
        set
        {
            isBowlerAI = value;
            pitch.SetActive(!value);
            bowlerDirection.enabled = !value;
            foreach (Image image in bowlerPower.GetComponentsInChildren<Image>())
            {
                image.enabled = !value;
            }
        }
    }

    // the computer bats: the player's shot buttons go
    public bool IsBattingAI
    {
        get
        {
            return isBattingAI;
        }
        set
        {
            isBattingAI = value;
            batsmanGround.enabled = batsmanLoft.enabled = !value;
        }
    }

    // the computer plays both sides (false: neither)
    public bool IsAiActivate
    {
        set
        {
            IsBowlerAI = value;
            IsBattingAI = value;
        }
    }

    void Awake()
    {
        instance = this;
    }
}
