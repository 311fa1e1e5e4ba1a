/*
 * Chooses the keeper's catch animation when the ball reaches the keeper zone. When an object
 * tagged Ball enters, the trigger disables its own collider so it fires only once until
 * IsColliderActive turns it back on. It reads the pitch slice from BowlerThrowPositionMovement and
 * the direction index from BowlerDirectionPower. The pair is looked up in a fixed table of nine
 * slices by five directions. The matching name goes to WicketKeeperAnim.PlayAnimation, which also
 * schedules the umpire decision or the reset.
 */
using UnityEngine;

public class WicketKeeperTrigger : MonoBehaviour
{

    public static WicketKeeperTrigger instance;

    /// <summary>
    /// Both the setter and OnTriggerEnter write to this collider, so it must be assigned for either
    /// to work.
    /// </summary>
    public BoxCollider triggerCollider;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Write-only: nothing reads the collider state back through this property.
    /// </summary>
    public bool IsColliderActive
    {
        set
        {
            triggerCollider.enabled = value;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Other objects entering the zone are ignored and leave the trigger armed.
        if (other.CompareTag("Ball"))
        {
            // Disabled first, so later overlaps with the ball do not start another catch.
            triggerCollider.enabled = false;

            // Both values are read at the moment of entry. For example, GoodMiddle with Straight
            // gives GroundPick, and with IsTouch set the umpire call follows 1 s later.
            SlicePosition slicePos = BowlerThrowPositionMovement.instance.slicePosition;
            DirectionIndex index = BowlerDirectionPower.instance.directionIndex;

            // ======== SHORT PART START =======


            // ShortLeft
            if (slicePos == SlicePosition.ShortLeft && index == DirectionIndex.FullLeft)
            {
                // Each group below tests a different slice, so the separate if chains never both
                // match and at most one animation plays per entry. A slice or direction outside
                // the table plays none. For ShortLeft, a FullLeft line gets the right slide catch,
                // and every other direction gets the plain right catch.
                WicketKeeperAnim.instance.PlayAnimation("RightSlideCatch");
            }

            else if (slicePos == SlicePosition.ShortLeft && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.ShortLeft && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.ShortLeft && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.ShortLeft && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            //ShortMIDDLE
            if (slicePos == SlicePosition.ShortMiddle && index == DirectionIndex.FullLeft)
            {
                // ShortMiddle gives five different outcomes: FullLeft slides right, FullRight
                // slides left, Left is the right catch, Right the left long catch, and Straight a
                // ground pick.
                WicketKeeperAnim.instance.PlayAnimation("RightSlideCatch");
            }

            else if (slicePos == SlicePosition.ShortMiddle && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }

            else if (slicePos == SlicePosition.ShortMiddle && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.ShortMiddle && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftLongCatch");
            }

            else if (slicePos == SlicePosition.ShortMiddle && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("GroundPick");
            }
            //ShortRight
            if (slicePos == SlicePosition.ShortRight && index == DirectionIndex.FullLeft)
            {
                // ShortRight: FullLeft gives the left long catch and Left the plain left catch,
                // while FullRight, Right and Straight all give a left jump.
                WicketKeeperAnim.instance.PlayAnimation("LeftLongCatch");
            }

            else if (slicePos == SlicePosition.ShortRight && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftJump");
            }

            else if (slicePos == SlicePosition.ShortRight && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftCatch");
            }

            else if (slicePos == SlicePosition.ShortRight && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftJump");
            }

            else if (slicePos == SlicePosition.ShortRight && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftJump");
            }


            // ========= SHORT PART ENDS =========

            //Goodleft
            if (slicePos == SlicePosition.GoodLeft && index == DirectionIndex.FullLeft)
            {
                // GoodLeft matches ShortLeft, except that a straight ball gets the right long
                // catch instead of the plain right catch.
                WicketKeeperAnim.instance.PlayAnimation("RightSlideCatch");
            }

            else if (slicePos == SlicePosition.GoodLeft && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.GoodLeft && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.GoodLeft && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.GoodLeft && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightLongCatch");
            }

            //goodmiddle

            if (slicePos == SlicePosition.GoodMiddle && index == DirectionIndex.FullLeft)
            {
                // GoodMiddle: FullLeft gives the right long catch, FullRight the left slide, Left
                // and Right the plain right and left catches, and Straight a ground pick.
                WicketKeeperAnim.instance.PlayAnimation("RightLongCatch");
            }

            else if (slicePos == SlicePosition.GoodMiddle && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }

            else if (slicePos == SlicePosition.GoodMiddle && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.GoodMiddle && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftCatch");
            }

            else if (slicePos == SlicePosition.GoodMiddle && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("GroundPick");
            }

            //GoodRIGHT

            if (slicePos == SlicePosition.GoodRight && index == DirectionIndex.FullLeft)
            {
                // GoodRight: FullLeft gives the left long catch, FullRight and Right a left jump,
                // and Left and Straight the left slide catch.
                WicketKeeperAnim.instance.PlayAnimation("LeftLongCatch");
            }

            else if (slicePos == SlicePosition.GoodRight && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftJump");
            }

            else if (slicePos == SlicePosition.GoodRight && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }

            else if (slicePos == SlicePosition.GoodRight && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftJump");
            }

            else if (slicePos == SlicePosition.GoodRight && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }

            // Full LEFT

            if (slicePos == SlicePosition.FullLeft && index == DirectionIndex.FullLeft)
            {
                // FullLeft maps all five directions to the plain right catch.
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.FullLeft && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.FullLeft && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.FullLeft && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            else if (slicePos == SlicePosition.FullLeft && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("RightCatch");
            }

            //Full MIDDLE

            if (slicePos == SlicePosition.FullMiddle && index == DirectionIndex.FullLeft)
            {
                // FullMiddle: here a Left line, not Straight, gets the ground pick. FullLeft gives
                // the right long catch, FullRight the left slide, and both Right and Straight the
                // plain left catch.
                WicketKeeperAnim.instance.PlayAnimation("RightLongCatch");
            }

            else if (slicePos == SlicePosition.FullMiddle && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }

            else if (slicePos == SlicePosition.FullMiddle && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("GroundPick");
            }

            else if (slicePos == SlicePosition.FullMiddle && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftCatch");
            }

            else if (slicePos == SlicePosition.FullMiddle && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftCatch");
            }

            //Full RIGHT
            if (slicePos == SlicePosition.FullRight && index == DirectionIndex.FullLeft)
            {
                // FullRight uses two moves: FullLeft, Left and Straight slide left, while
                // FullRight and Right jump left.
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }

            else if (slicePos == SlicePosition.FullRight && index == DirectionIndex.FullRight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftJump");
            }

            else if (slicePos == SlicePosition.FullRight && index == DirectionIndex.Left)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }

            else if (slicePos == SlicePosition.FullRight && index == DirectionIndex.Right)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftJump");
            }

            else if (slicePos == SlicePosition.FullRight && index == DirectionIndex.Straight)
            {
                WicketKeeperAnim.instance.PlayAnimation("LeftSlideCatch");
            }
        }
    }
}
