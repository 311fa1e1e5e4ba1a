/*
 * Throws the ball when it enters this object's trigger, and each frame switches which
 * bowler-control component is active. When a collider tagged "Ball" enters, OnTriggerEnter does
 * several things in order. It hands the ball to physics, clears the batsman's input flag on a
 * shared singleton and disables this object's BoxCollider for five seconds. It then zeroes the
 * ball's motion and applies an upward impulse, a forward force and a sideways force scaled by the
 * direction meter. GetPowerUp reads the slice position, direction index and slider power from
 * three singletons and maps that triple to a number through a fixed table, falling back to 470.
 * Update runs apart from any throw and enables either BallCollector_Controller or
 * BowlerThrowPositionMovement, depending on whether the bowler is AI-driven and whether bowler
 * control is active.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon;
using System;

/// <summary>
/// Derives from Photon.MonoBehaviour, the PUN base class that itself extends Unity's MonoBehaviour,
/// so the Unity callbacks below (OnTriggerEnter, Update) are called by the engine in the usual way.
/// </summary>
public class BowlerThrowMovement : Photon.MonoBehaviour
{
    public Text text;
    /// <summary>
    /// Written twice during each throw: first with the table value from GetPowerUp, then with the
    /// fixed value 10. After a throw it therefore reads 10, and that is the multiplier the vertical
    /// impulse uses.
    /// </summary>
    public float power;
    /// <summary>
    /// Rigidbody of the most recent ball that entered the trigger. It is null until the first
    /// throw, stays set after the throw and is replaced on the next one.
    /// </summary>
    public Rigidbody ball_Rigidbody;
    /// <summary>
    /// Snapshot of BowlerThrowPower.instance.Power taken at the moment of the throw and refreshed
    /// on every ball, so it keeps that reading even if the meter moves afterwards.
    /// </summary>
    public float throwPower;
    /// <summary>
    /// The whole throw happens in this single callback, so each force below is applied once and not
    /// frame by frame. Unity only raises trigger events when at least one of the two colliders has
    /// a Rigidbody; here the ball's Rigidbody serves that role.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged "Ball" start a throw; anything else entering the trigger is
        // ignored and leaves every field unchanged.
        if (other.CompareTag("Ball"))
        {
            // Switches the ball to physics-driven motion before any force is added. The Ball
            // component must sit on the same GameObject as the entering collider; otherwise
            // GetComponent returns null and this line throws a NullReferenceException before the
            // rest of the throw runs.
            other.GetComponent<Ball>().UsePhysics = true;
            // Stores the table value for the current slice, direction and slider bands. It is
            // replaced by 10 a few steps below, before the first force reads power, so the forces
            // do not depend on this lookup.
            power = GetPowerUp();
            // Blocks batsman input on the shared BatsmanMovementController singleton as soon as
            // the ball is released. Nothing in this class sets the flag back to true.
            BatsmanMovementController.instance.PlayerCanHandle = false;
            // The trigger is turned off before any force is applied, so a ball still overlapping
            // the volume, or a second tagged ball, cannot start another throw during the next five
            // seconds.
            DisableCollider();
            // The Rigidbody is taken from the entering collider's GameObject, so the ball's
            // collider and Rigidbody must share one object for the forces below to act on it.
            ball_Rigidbody = other.GetComponent<Rigidbody>();
            // Zeroing linear and angular velocity makes every throw start from rest. The result
            // then depends only on the forces added next and not on how the ball was moving when
            // it reached the trigger.
            ball_Rigidbody.velocity = Vector3.zero;
            ball_Rigidbody.angularVelocity = Vector3.zero;
            BowlerType bowlerType = FindObjectOfType<ActiveBowler>().GetComponent<Bowler>().currentBowler;
            // The sign of this meter value picks the sideways direction further down, and its
            // magnitude scales the sideways force; a value of exactly zero adds no sideways force
            // at all.
            float direction = BowlerDirectionPower.instance.Power;
            throwPower = BowlerThrowPower.instance.Power;
             // From here on every force uses power 10, whatever GetPowerUp returned above.
             power = 10;

            // ForceMode.Impulse changes momentum at once, so the upward speed gained equals this
            // impulse divided by the ball's mass. With a frame time of 0.02 s the magnitude is 10
            // × 0.02 × 45..50 = 9 to 10. The random factor varies the height of each throw, and
            // because Time.deltaTime is part of the product the impulse also scales with the frame
            // time at the moment of the call.
            ball_Rigidbody.AddForce(Vector3.up * power * Time.deltaTime * UnityEngine.Random.Range(45f, 50f), ForceMode.Impulse);
            // Uses the default ForceMode.Force, which is applied over one physics step. With
            // Unity's default fixedDeltaTime of 0.02 s the force is 900 × 0.02 × 45 = 810 along
            // world +Z, and changing the fixed timestep changes it in proportion. The direction is
            // a world axis, so this object's rotation has no effect on where the ball goes.
            ball_Rigidbody.AddForce(Vector3.forward * 900 * Time.fixedDeltaTime * 45);
            // Together the two branches give the same result as Vector3.right × 50 × direction. A
            // direction of 0.5 gives 25 toward +X; −0.4 goes to the else branch and gives
            // Vector3.left × 50 × 0.4 = 20 toward −X.
            if (direction > 0)
            {
                ball_Rigidbody.AddForce(Vector3.right * 50 * 1 * direction);
            }
            else if (direction < 0)
            {
                // Negating the value keeps the multiplier positive, because Vector3.left already
                // points along −X; without it the force would flip back toward +X.
                ball_Rigidbody.AddForce(Vector3.left * 50 * 1 * (direction *-1));
            }
        }
    }
    /// <summary>
    /// Looks up a power value from the triple (slice position, direction index, slider power),
    /// using one exact-equality check per combination and returning on the first match. Each check
    /// tests all three values, so no two checks can match the same input and reordering them does
    /// not change the result. It changes no state; any triple not listed returns 470.
    /// </summary>
    public  float GetPowerUp()
    {
        // Each of the three singletons must already exist when this is called; a null instance
        // here throws a NullReferenceException instead of reaching the fallback value.
        SlicePosition slicePosition = BowlerThrowPositionMovement.instance.slicePosition;
        DirectionIndex directionIndex = BowlerDirectionPower.instance.directionIndex;
        SliderPower sliderPower = BowlerThrowPower.instance.sliderPower;


        // Each run of five checks covers one slice/direction pair for the slider bands BelowFast,
        // Medium, Fast, BelowMedium and AboveMedium, in that order. Every ShortLeft entry returns
        // 500 except one, further down.
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        // ShortLeft with FullRight: all five slider bands give 500, the same as FullLeft above.
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        // ShortLeft with Left: again 500 for every slider band.
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        // ShortLeft with Right: 500 for four bands, with the AboveMedium entry below as the only
        // different value in the whole ShortLeft group.
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        // The one ShortLeft exception: Right with AboveMedium returns 430, the value otherwise
        // used for the Good slices. For example, (ShortLeft, Right, Medium) gives 500, while
        // (ShortLeft, Right, AboveMedium) gives 430.
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 430; }



        // ShortLeft with Straight: 500 for every slider band, which closes the ShortLeft group.
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        //SHORT MIDDLE __________________________________________
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 500; }
        // ShortMiddle group (its first check is just above): every direction and slider
        // combination returns 500, with no exceptions.
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 500; }


        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 500; }


        //SHORT RIGHT __________________________________________
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 500; }
        // ShortRight group: all listed combinations return 500. Across the three Short slices, the
        // single ShortLeft/Right/AboveMedium entry is the only value other than 500.
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 500; }


        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 500; }


        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 500; }


        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 500; }
        if (slicePosition == SlicePosition.ShortRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 500; }



        //___________________GOOD LEFT __________________
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 430; }
        // GoodLeft group: every combination returns 430, so within this slice neither direction
        // nor slider band changes the result.
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 430; }



        //______________________________GOOD MIDDLE  _____________________________
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 430; }
        // GoodMiddle group: 430 throughout, except Right with BelowFast, which returns 380.
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        // The GoodMiddle exception: (GoodMiddle, Right, BelowFast) returns 380. The same direction
        // with the Medium band just below returns 430.
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 380; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        // GoodMiddle with Straight: 430 for all five slider bands.
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        //`_________________________GOOD RIGHT_____________
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 430; }
        // GoodRight group: 430 throughout, except Straight with AboveMedium, which returns 390.
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 430; }


        // GoodRight with Straight: the first four slider bands give 430 and the fifth differs.
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 430; }
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 430; }
        // (GoodRight, Straight, AboveMedium) returns 390, the only GoodRight entry that is not
        // 430.
        if (slicePosition == SlicePosition.GoodRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 390; }


        //_ _____________FULL LEFT _______"
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 350; }
        // FullLeft group: the base value is 350, lower than the Good (430) and Short (500) slices.
        // Two entries return 300 instead.
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 350; }
        // FullLeft exception: FullRight with Medium returns 300, while the other four bands in
        // this run return 350.
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 300; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 350; }
        // FullLeft exception: Left with BelowMedium returns 300; the rest of this run is 350.
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 300; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        // FullLeft with Straight: 350 for every slider band, which closes the FullLeft group.
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullLeft && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 350; }



        //______________________FULL MIDDLE
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 350; }
        // FullMiddle group: every combination returns 350, with no exceptions.
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullMiddle && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        //_I ______________FULL RIGHT _______"
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowFast)
        { return 350; }
        // FullRight group: 350 throughout, except BelowFast with the Left or Right direction,
        // which returns 300.
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullLeft && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.FullRight && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        // (FullRight, Left, BelowFast) returns 300; the other Left bands return 350.
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowFast)
        { return 300; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Left && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        // (FullRight, Right, BelowFast) also returns 300, mirroring the Left entry above.
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowFast)
        { return 300; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Right && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        // FullRight with Straight: 350 for all bands, which is the last listed combination.
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowFast)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Medium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.Fast)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.BelowMedium)
        { return 350; }
        if (slicePosition == SlicePosition.FullRight && directionIndex == DirectionIndex.Straight && sliderPower == SliderPower.AboveMedium)
        { return 350; }


        // Reached only when the triple matches none of the checks above, for example a slice,
        // direction or slider value that is not listed. 470 lies between the Short value 500 and
        // the Good value 430.
        return 470;//default Power



    }

   
    /// <summary>
    /// Turns off this object's BoxCollider (the first one GetComponent finds) and schedules
    /// ResetCollider five seconds later through Invoke. The string must match the method name
    /// exactly, or the collider is never turned back on. Each call schedules its own re-enable, so
    /// two calls within five seconds turn the collider back on five seconds after the first call.
    /// </summary>
    public void DisableCollider()
    {
        GetComponent<BoxCollider>().enabled = false;
        Invoke("ResetCollider",5f);
    }

    /// <summary>
    /// Only reached through the Invoke in DisableCollider. Turning the trigger back on allows the
    /// next ball to start a new throw.
    /// </summary>
    void ResetCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Runs every frame and rewrites the enabled state of both components each time, so any change
    /// made to them elsewhere lasts at most until the next frame.
    /// </summary>
    private void Update()
    {
        // FindObjectOfType returns the first active BowlerThrowMovement in the scene, which is
        // this object only when a single instance exists. It searches the scene on every frame.
        BowlerThrowMovement throwMovement = FindObjectOfType<BowlerThrowMovement>();
        // In AI mode the collector is always off and the throw-position component always on,
        // whatever the control flag says.
        if (AIManager.instance.IsBowlerAI == true)
        {
            throwMovement.GetComponent<BallCollector_Controller>().enabled = false;
            throwMovement.GetComponent<BowlerThrowPositionMovement>().enabled = true;
        }
        else
        {
            // In human mode the two components are always in opposite states. If
            // m_IsBowlerControlActivate is true, positioning is on and the collector is off; if it
            // is false, the collector is on and positioning is off. Both components must exist on
            // the found object, or GetComponent returns null and the enabled access throws.
            throwMovement.GetComponent<BallCollector_Controller>().enabled = !BowlerThrowPositionMovement.instance.m_IsBowlerControlActivate;
            throwMovement.GetComponent<BowlerThrowPositionMovement>().enabled = BowlerThrowPositionMovement.instance.m_IsBowlerControlActivate;
        }

    }
}
