/*
 * Sweeps a UI power slider back and forth and turns its value into one of five power bands. A
 * coroutine lerps the value from 0.9 to 0.1 or from 0.1 to 0.9 over about a second, sets it to 1,
 * then restarts in the other direction. The chain runs until the object is disabled or
 * StopChanging runs. Reading Power sorts the current value into a band, snaps the slider to that
 * band's top and returns it; the top band also flags a no-ball.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BowlerThrowPower : MonoBehaviour
{

    public static BowlerThrowPower instance;

    /// <summary>
    /// Fetched from this same GameObject in Awake; OnEnable, IsActive and the sweep all depend on
    /// it.
    /// </summary>
    private Slider PowerSlider;

    enum Direction
    { Forward, Reverse }

    private void Awake()
    {
        instance = this;
        PowerSlider = GetComponent<Slider>();
    }

    public SliderPower sliderPower; 

    /// <summary>
    /// Sets the slider to the top of the given band and records the band; the default case zeroes
    /// the slider but leaves sliderPower unchanged.
    /// </summary>
    private void GetSliderEnum(SliderPower power) {
        switch (power) {
            case SliderPower.Slow:
                PowerSlider.value = 0.2f;
                sliderPower = SliderPower.Slow;
                break;

            case SliderPower.BelowMedium:
                PowerSlider.value = 0.4f;
                sliderPower = SliderPower.BelowMedium;
                break;

            case SliderPower.Medium:
                PowerSlider.value = 0.6f;
                sliderPower = SliderPower.Medium;
                break;

            case SliderPower.AboveMedium:
                PowerSlider.value = 0.8f;
                sliderPower = SliderPower.AboveMedium;
                break;

            case SliderPower.Fast:
                PowerSlider.value = 1f;
                sliderPower = SliderPower.Fast;
                break;

            default:
                PowerSlider.value = 0;
                break;
        }
    }

    public bool IsActive
    {
        get
        {
            return PowerSlider.interactable;
        }
        set
        {
            PowerSlider.interactable = value;
        }
    }

    /// <summary>
    /// The getter has side effects and snaps the slider. Example: 0.53 falls in (0.4, 0.6], so the
    /// slider is set to 0.6 and 0.6 is returned; 0.85 returns 1 and sets GameManager.NoBall. A
    /// missing slider returns 0.
    /// </summary>
    public float Power
    {
        get
        {
            if (PowerSlider != null)
            {
                if (PowerSlider.value >= 0f && PowerSlider.value <= 0.2f) {
                    GetSliderEnum(SliderPower.Slow);
                }
                else if (PowerSlider.value > 0.2f && PowerSlider.value <= 0.4f) {
                    GetSliderEnum(SliderPower.BelowMedium);
				}
                else if (PowerSlider.value > 0.4f && PowerSlider.value <= 0.6f) {
                    GetSliderEnum(SliderPower.Medium);
				}
                else if (PowerSlider.value > 0.6f && PowerSlider.value <= 0.8f) {
                    GetSliderEnum(SliderPower.AboveMedium);
				}
                else if (PowerSlider.value > 0.8f && PowerSlider.value <= 1f) {
                    GetSliderEnum(SliderPower.Fast);
                    GameManager.instance.NoBall = true; 
				}
                return PowerSlider.value;
            }

            return 0;
        }
    }

    public void OnEnable()
    {
        // OnEnable follows Awake, so PowerSlider is set; the sweep starts only if the slider
        // itself is active and enabled.
        if (PowerSlider.isActiveAndEnabled)
            StartCoroutine(SlidePower(Direction.Forward));
    }

    public void StartChanging() {
        if (this.gameObject.activeInHierarchy)
            StartCoroutine(SlidePower(Direction.Reverse));
    }

    public void OnDisable()
    {
        // Ends the running sweep together with the follow-on sweep it would start.
        StopAllCoroutines();
    }

    public void StopChanging() {
        StopAllCoroutines(); 
    }

    void Update() {
    }

    private IEnumerator SlidePower(Direction direction)
    {
        float timer = 0f;

        float start = 0, end = 0;

        // Drawn once per sweep in 0–2, so an AI bowler's cap below applies on roughly two sweeps
        // in three.
        int random = Random.Range(0, 3); 

        Direction nextDirection;

        if (direction == Direction.Forward)
        {
            start = 0.9f;
            end = 0.1f;
            nextDirection = Direction.Reverse;
        }
        else
        {
            start = 0.1f;
            end = 0.9f;
            nextDirection = Direction.Forward;
        }

        do
        {
            // Lerp clamps t to 1, so the value moves linearly over about one second of frames.
            PowerSlider.value = Mathf.Lerp(start, end, timer);

            timer += Time.deltaTime;
            // For an AI bowler in single-player or tournament play, values above 0.8 are held at
            // 0.75, keeping a read of Power out of the Fast band on those sweeps.
            if (PowerSlider.value > 0.8f && random != 2 && AIManager.instance.IsBowlerAI) {
                if(MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament)
                { 
                PowerSlider.value = 0.75f;
                }
            }
            yield return new WaitForEndOfFrame();
        } while (timer <= 1f);

        // Each sweep ends at 1, so a read taken between sweeps lands in the Fast band.
        PowerSlider.value = 1;

        StartCoroutine(SlidePower(nextDirection));
    }
}
