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
    bool isAiActivate;

    public bool IsBowlerAI
    {
        get
        {
            return isBowlerAI;
        }
        set
        {
            isBowlerAI = value;
            // behaviour: issue 3
        }
    }

    public bool IsBattingAI
    {
        get
        {
            return isBattingAI;
        }
        set
        {
            isBattingAI = value;
            // behaviour: issue 3
        }
    }

    public bool IsAiActivate
    {
        get
        {
            return isAiActivate;
        }
        set
        {
            isAiActivate = value;
            // behaviour: issue 3
        }
    }

    void Awake()
    {
        instance = this;
    }
}
