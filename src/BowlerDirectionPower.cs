/*
 * Turns a UI slider into a signed delivery direction: reading Power converts the slider value and
 * refreshes directionIndex as a side effect, while ChangeDirections sets the slider from an index.
 */
using UnityEngine;
using UnityEngine.UI;

// The direction of the delivery (twin of BowlerThrowPower): the slider's left half < 0 < its right half.
public class BowlerDirectionPower : MonoBehaviour
{
    public static BowlerDirectionPower instance;

    private Slider DirectionSlider;

    public DirectionIndex directionIndex = DirectionIndex.Straight;

    private void Awake()
    {
        instance = this;
        DirectionSlider = GetComponent<Slider>();
    }

    // -1 (full left) .. 1 (full right)
    public float Power
    {
        get
        {
            // The slider's 0..1 maps to -1..1; a value of 0.25 gives -0.5, which falls in the Left
            // band between -0.6 and -0.2.
            float power = DirectionSlider.value * 2f - 1f;
            if (power < -0.6f)
            {
                directionIndex = DirectionIndex.FullLeft;
            }
            else if (power < -0.2f)
            {
                directionIndex = DirectionIndex.Left;
            }
            else if (power <= 0.2f)
            {
                directionIndex = DirectionIndex.Straight;
            }
            else if (power <= 0.6f)
            {
                directionIndex = DirectionIndex.Right;
            }
            else
            {
                directionIndex = DirectionIndex.FullRight;
            }
            return power;
        }
    }

    public void ChangeDirections(DirectionIndex index)
    {
        directionIndex = index;
        // The enum's integer over four sets the slider; index 2 gives 0.5, which Power reads back
        // as 0.
        DirectionSlider.value = (int)index / 4f;
    }
}
