/*
 * Turns the ball touching the bat into a shot. OnTriggerEnter resolves the shot type and the
 * ground-or-loft choice, and rolls a timing. It then aims the ball's velocity at a PitchPoints
 * marker, and either lets physics carry the ball or scripts a catch by a chosen fielder. In
 * multiplayer the batting side takes ownership of this PhotonView and of the ball, and sends the
 * final velocity and timing to the other players. The SyncShot RPC replays the same contact state
 * there. After a hit, ChangeCamera disables the bat's BoxCollider, so ActiveBatCollider must run
 * before the next delivery can be hit.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class BatsmanShotHandler : MonoBehaviour
{
    /// <summary>
    /// Objects whose MeshRenderer is switched by DisableAlphaOfObjects and EnableAlphaOfObjects;
    /// each entry needs a MeshRenderer, since it is fetched without a check.
    /// </summary>
    public GameObject[] objectsToDisable;
    /// <summary>
    /// Shown for five seconds when a loft leaves the bat at a speed of 40 or more.
    /// </summary>
    public GameObject firecrackers;
    /// <summary>
    /// Any value other than Right mirrors the shot by negating the x component of the ball
    /// velocity, both locally and in what is sent to other players.
    /// </summary>
    public BatsmanDirection batsmanSide;


    /// <summary>
    /// Set in Awake, so it is usable from other scripts only after this component has woken.
    /// </summary>
    public static BatsmanShotHandler instance;

    //Reference of fielders
    public Fielder fielderHelicopter;
    /// <summary>
    /// Each fielder here is the scripted catcher for the shot types mapped to it on the miss-hit
    /// path; fielderStraightDrive also takes any shot type without its own mapping.
    /// </summary>
    public Fielder fielderStraightDrive;
    public Fielder fielderCoverDrive;
    public Fielder fielderPullShot;
    public Fielder fielderLegSweep;
    public Fielder fielderInCover;
    public Fielder fielderSquareCut;
    public Fielder fielderDilScoope;
	/// <summary>
	/// Awake resets this to 2, so a value set in the inspector does not survive.
	/// </summary>
	public int difficulty=2;

    /// <summary>
    /// Ball rigidbody from the latest bat contact, or from Ball.instance when SyncShot runs on a
    /// receiving player.
    /// </summary>
    private Rigidbody ballRigidbody;
    /// <summary>
    /// Last shot type resolved on contact, stored even when it is Nothing and the method returns
    /// early.
    /// </summary>
    public ShotType shottype;
    /// <summary>
    /// Timing of the last shot, written at the end of OnTriggerEnter and by SyncShot on receivers.
    /// </summary>
    public BatsmanPlayedTime batsmanPlayedTimeGlobal;
    public ShotSelection shotSelection;
    /// <summary>
    /// Only assigned on the miss-hit path, where it is handed to one of the catch coroutines.
    /// </summary>
    private Fielder targetFielder;

    private void Awake()
    {
        instance = this;
        difficulty = 2;
    }

    void Start()
    {
		


        // The master client claims this view when the server bats; a non-master client claims it
        // under its own ID when the client bats. Neither claims it otherwise.
        if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            if (PhotonNetwork.isMasterClient && RotateCoin.instance.serverBatting)
            {
                TakeOwnership(PhotonNetwork.masterClient.ID);
            }
            else if (!PhotonNetwork.isMasterClient && RotateCoin.instance.clientBatting)
            {
                TakeOwnership(PhotonNetwork.player.ID);
            }
        }
    }


    /// <summary>
    /// Kept because RetakeOwnership is called through Invoke, which cannot pass the player ID.
    /// </summary>
    int ownerID;
    void TakeOwnership(int playerID)
    {
        ownerID = playerID;
        PhotonView view = GetComponent<PhotonView>();
        view.TransferOwnership(playerID);
        // If the view does not yet report the requested owner, try again in 0.1 s; through
        // RetakeOwnership this repeats until ownership sticks.
        if (view.owner.ID != playerID)
        {
            Invoke("RetakeOwnership", 0.1f);
        }
    }
    /// <summary>
    /// Loops back into TakeOwnership with the stored ID.
    /// </summary>
    void RetakeOwnership()
    {
        TakeOwnership(ownerID);
    }

    // bat ball collider
    void OnTriggerEnter(Collider other)
    {
        // Detect bollTrigger(whichiss child of bal) not rigid body
        if (other.CompareTag("Ball"))
        {
            // The batting side takes the ball's ownership before its velocity is changed, matching
            // the ownership choice made for this view in Start.
            if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
            {
                if (RotateCoin.instance.serverBatting)
                {
                    Ball.instance.TakeOwnership(PhotonNetwork.masterClient.ID);
                }
                else if (RotateCoin.instance.clientBatting)
                {
                    Ball.instance.TakeOwnership(PhotonNetwork.player.ID);
                }
            }
            // Contact state for this delivery: the keeper tracks the ball, the bat stops accepting
            // hits, the run panel opens, and the wide, stump and gilli detectors are switched off.
            WicketKeeperAnim.instance.target = other.transform;
            Batsman.instance.IsBatColliderActive = false;
            GameManager.instance.IsRunPanelActive = true;

            // An AI batsman is allowed to run only in single-player and tournament matches.
            if (AIManager.instance.IsBattingAI)
            {
                if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament)
                {
                    Batsman.instance.CanAIRun = true;
                }
            }

            Ball.instance.IsGroundTouch = false;
            Ball.instance.IsWatchable = true;
            WideColliderManager.instance.IsActive = false;
            StampManager.instance.IsActive = false;
            GilliManager.instance.IsActive = false;
            Bowler.instance.ReturnToMainPosition();

            ballRigidbody = other.GetComponent<Rigidbody>();
            ShotType selectedShottype;
            // Shot type source: the AI batsman's pick in single-player or tournament, Batsman.type
            // for AI in any other mode, and the ShowShots picker for a human batsman.
            if (AIManager.instance.IsBattingAI)
            {
                if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament)
                {
                    selectedShottype = AIBatsman.instance.selectedShot;
                }
                else if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
                {
                    selectedShottype = Batsman.instance.type;
                }
                else
                {
                    selectedShottype = Batsman.instance.type;
                }
            }
            else
            {
                selectedShottype = ShowShots.instance.type;
            }
            shottype = selectedShottype;

            float duration = UnityEngine.Random.Range(6f, 12f);

            // Nothing returns after the contact state above is already set. No velocity is
            // applied, the camera is not changed and the bat BoxCollider stays enabled.
            if (selectedShottype == ShotType.Nothing)
            {
                return;
            }

            // For an AI batsman in single-player or tournament, this property rolls a fresh
            // ground-or-loft value on every read.
            shotSelection = BatsmanShotSelection.instance.SelectedShot;

            Vector3 direction;
            direction = new Vector3();

            float power = BowlerThrowPower.instance.Power;
            BatsmanPlayedTime playedTime;
            // The integer Range excludes its upper bound, so this yields 0, 1 or 2, giving
            // Perfect, Early or Late about a third of the time each.
            switch (UnityEngine.Random.Range(0, 3))
            {
                case 0:
                    playedTime = BatsmanPlayedTime.Perfect;
                    break;
                case 1:
                    playedTime = BatsmanPlayedTime.Early;
                    break;
                case 2:
                    playedTime = BatsmanPlayedTime.Late;
                    break;
                default:
                    playedTime = BatsmanPlayedTime.Perfect;
                    break;
            }

            // Each timing replaces the starting 4000 with the numeric value of its enum member;
            // several shot branches below then multiply it.
            float force = 4000;
            if (playedTime == BatsmanPlayedTime.Perfect)
            {
                force = (float)playedTime;
            }
            else if (playedTime == BatsmanPlayedTime.Early)
            {
                force = (float)playedTime;
            }
            else if (playedTime == BatsmanPlayedTime.Late)
            {
                force = (float)playedTime;
            }

            // Each shot type picks a ground marker from PitchPoints. The velocity set further down
            // points from the ball to that marker's position.
            Vector3 targetPoint = Vector3.zero;
            Transform targetTransform = null;
            print(selectedShottype);
            if (selectedShottype == ShotType.FlickShot)
            {
                direction = Vector3.right * force * power;
                targetPoint = PitchPoints.instance.FlickShotGround.transform.position;
                targetTransform = PitchPoints.instance.FlickShotGround.transform;
            }
            else if (selectedShottype == ShotType.HelicopterShot)
            {
                direction = (Vector3.back + new Vector3(0.5f, 0f, 0f)) * power;
                direction *= force;
                targetPoint = PitchPoints.instance.HelicopterShotGround.transform.position;
                targetTransform = PitchPoints.instance.HelicopterShotGround.transform;
            }
            else if (selectedShottype == ShotType.StraightDrive)
            {
                direction = (Vector3.back + new Vector3(-0.1f, 0f, 0f)) * force * power;
                targetPoint = PitchPoints.instance.StraightDriveGround.transform.position;
                targetTransform = PitchPoints.instance.StraightDriveGround.transform;
            }
            else if (selectedShottype == ShotType.OffDrive)
            {
                force *= 5;
                direction = (Vector3.back + new Vector3(-0.5f, 0f, 0f)) * force * power;
                targetPoint = PitchPoints.instance.OffDriveGround.transform.position;
                targetTransform = PitchPoints.instance.OffDriveGround.transform;
            }
            else if (selectedShottype == ShotType.CoverDrive)
            {
                // Only a Perfect cover drive gets the fiftyfold force.
                if (playedTime == BatsmanPlayedTime.Perfect)
                {
                    force *= 50;
                }
                direction = (Vector3.back + new Vector3(-0.9f, 0f, 0f)) * force * power;
                targetPoint = PitchPoints.instance.CoverDriveGround.transform.position;
                targetTransform = PitchPoints.instance.CoverDriveGround.transform;
            }
            else if (selectedShottype == ShotType.SquareDrive)
            {
                direction = (Vector3.back + new Vector3(-1.3f, 0f, 0f)) * force * power;
                targetPoint = PitchPoints.instance.SquareDriveGround.transform.position;
                targetTransform = PitchPoints.instance.SquareDriveGround.transform;
            }
            else if (selectedShottype == ShotType.SwitchHit)
            {
                direction = Vector3.left * force * power;
                targetPoint = PitchPoints.instance.SwitchHitGround.transform.position;
                targetTransform = PitchPoints.instance.SwitchHitGround.transform;
            }
            else if (selectedShottype == ShotType.SquareCut)
            {
                direction = Vector3.left + new Vector3(-0.4f, 0f, 0f) * force * power;
                targetPoint = PitchPoints.instance.SquareCutGround.transform.position;
                targetTransform = PitchPoints.instance.SquareCutGround.transform;
            }
            else if (selectedShottype == ShotType.CutShot)
            {
                force *= 5;
                direction = Vector3.left + new Vector3(-0.1f, 0f, 0f) * force * power;
                targetPoint = PitchPoints.instance.CutShotGround.transform.position;
                targetTransform = PitchPoints.instance.CutShotGround.transform;
            }
            else if (selectedShottype == ShotType.UpperCut)
            {
                direction = Vector3.right + new Vector3(-0.5f, 0f, 0f) * force * power;
                targetPoint = PitchPoints.instance.UpperCutGround.transform.position;
                targetTransform = PitchPoints.instance.UpperCutGround.transform;
            }
            else if (selectedShottype == ShotType.DilScoope)
            {
                // The dil scoop alone adds a random factor between 1 and 3 to its direction.
                direction = Vector3.forward + new Vector3(0.2f, 0f, 0f) * force * power * UnityEngine.Random.Range(1f, 3f);
                targetPoint = PitchPoints.instance.DilScoopeGround.transform.position;
                targetTransform = PitchPoints.instance.DilScoopeGround.transform;
            }
            else if (selectedShottype == ShotType.SweepShot)
            {
                force *= 5;
                direction = Vector3.forward + new Vector3(0.2f, 0f, 0f) * force * power;
                targetPoint = PitchPoints.instance.SweepShotGround.transform.position;
                targetTransform = PitchPoints.instance.SweepShotGround.transform;
            }
            else if (selectedShottype == ShotType.PullShot)
            {
                force *= 2;
                direction = Vector3.right + new Vector3(0.4f, 0f, 0f) * force * power;
                targetPoint = PitchPoints.instance.PullShotGround.transform.position;
                targetTransform = PitchPoints.instance.PullShotGround.transform;
            }
            else if (selectedShottype == ShotType.OnDrive)
            {
                // On drive and Played set only a target; their direction stays the zero vector.
                targetPoint = PitchPoints.instance.OnDriveGround.transform.position;
                targetTransform = PitchPoints.instance.OnDriveGround.transform;
            }
            else if (selectedShottype == ShotType.Played)
            {
                targetPoint = PitchPoints.instance.PlayedShot.transform.position;
                targetTransform = PitchPoints.instance.PlayedShot.transform;
            }

            // These four shot types are lofted whatever was picked on the buttons.
            if (selectedShottype == ShotType.PullShot || selectedShottype == ShotType.DilScoope || selectedShottype == ShotType.HelicopterShot || selectedShottype == ShotType.UpperCut)
            {
                shotSelection = ShotSelection.Loft;
            }

            // Integer Range(0, 9) gives 0 to 8, so matching 1 is a one-in-nine chance.
            int chanceOfCatch = UnityEngine.Random.Range(0, 9);
            bool isFielderPlayWithChance = false;



            // Dil scoop, sweep and cut are never caught when timed Perfect. Other timings of them,
            // and every other shot type, take the one-in-nine roll. A grounded shot never reaches
            // the catch path, whatever this flag holds.
            if (selectedShottype == ShotType.DilScoope || selectedShottype == ShotType.SweepShot || selectedShottype == ShotType.CutShot)
            {
                if (playedTime == BatsmanPlayedTime.Perfect)
                {
                    isFielderPlayWithChance = false;
                }
                else
                {
                    isFielderPlayWithChance = chanceOfCatch == 1 ? true : false;
                }
            }
            else
            {
                isFielderPlayWithChance = chanceOfCatch == 1 ? true : false;
            }


            // Perefect Ground Shot
            if (shotSelection == ShotSelection.Grounded)
            {
                //Batting
                float power1 = 0f;
                // Ground speed by timing is Early 30, Late 50 and Perfect 80, along the line to
                // the target.
                if (playedTime == BatsmanPlayedTime.Early)
                {
                    power1 = 30f;
                }
                else if (playedTime == BatsmanPlayedTime.Late)
                {
                    power1 = 50f;
                    Debug.Log("temporarily change batting power to test wickets");
                }
                else
                {
                    power1 = 80f;
                }

                // Direction from ball to marker, rescaled. For example, Perfect timing gives a
                // vector of length 80 toward the marker, and a Played shot is cut to length 5.
                var curvedBall = (targetPoint - ballRigidbody.transform.position);

                curvedBall = curvedBall.normalized * power1;

                if (selectedShottype == ShotType.Played)
                {
                    curvedBall = curvedBall.normalized * 5;
                }

                // The velocity is sent after mirroring, so receivers apply it unchanged in
                // SyncShot.
                if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
                {
                    object[] myObjectArray = new object[2];
                    myObjectArray[0] = batsmanSide == BatsmanDirection.Right ? curvedBall : new Vector3(-curvedBall.x, curvedBall.y, curvedBall.z);
                    myObjectArray[1] = playedTime;
                    // syncronize to addforce direction clientside
                    print("Velocity of the ball : " + curvedBall);
                    SendShot(myObjectArray);
                }
                // Sides other than Right flip the x component, mirroring the shot.
                ballRigidbody.velocity = batsmanSide == BatsmanDirection.Right ? curvedBall : new Vector3(-curvedBall.x, curvedBall.y, curvedBall.z);
                print("____Ball Velocity____ground : " + curvedBall.magnitude);

                // The sound band is chosen from this speed; 80 falls in the 75 to 99 band.
                PlayGroundShotSound(curvedBall);
            }

                //Perefect loft shot
            else if (shotSelection == ShotSelection.Loft && !isFielderPlayWithChance)
            {
                // AddForce is queued for the next physics step, so this lift still acts after the
                // velocity is overwritten below.
                ballRigidbody.AddForce(Vector3.up * 1000f);

                //Batting
                float power1 = 0f;
                // Loft speed by timing is Early 15, Late 25 and Perfect 60; Perfect also adds a
                // random 100 to 200 of upward force.
                if (playedTime == BatsmanPlayedTime.Early)
                {
                    power1 = 15f;
                }
                else if (playedTime == BatsmanPlayedTime.Late)
                {
                    power1 = 25f;
                }
                else
                {
                    ballRigidbody.AddForce(Vector3.up * UnityEngine.Random.Range(100f, 200f));
                    power1 = 60f;
                }

                print("Loft power" + power1);

                // Same aiming as the ground shot, with a Played shot again cut to length 5.
                var curvedBall = (targetPoint - ballRigidbody.transform.position);

                curvedBall = curvedBall.normalized * power1;

                if (selectedShottype == ShotType.Played)
                {
                    curvedBall = curvedBall.normalized * 5;
                }

                if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
                {

                    object[] myObjectArray = new object[2];
                    // Mirrored before sending, as in the ground case.
                    myObjectArray[0] = batsmanSide == BatsmanDirection.Right ? curvedBall : new Vector3(-curvedBall.x, curvedBall.y, curvedBall.z);
                    myObjectArray[1] = playedTime;
                    // syncronize to addforce direction clientside
                    print("Velocity of the ball : " + curvedBall);
                    SendShot(myObjectArray);
                }


                ballRigidbody.velocity = batsmanSide == BatsmanDirection.Right ? curvedBall : new Vector3(-curvedBall.x, curvedBall.y, curvedBall.z);

                print("____Ball Velocity____loft : " + curvedBall.magnitude);
                // Of the loft speeds set above, only Perfect timing on a non-Played shot (60)
                // reaches 40, so firecrackers follow only that case.
                if (curvedBall.magnitude >= 40)
                {
                    Invoke("PlayFireCrackers", 1.5f);
                }

                PlayLoftShotSound(curvedBall);
            }
            else if (shotSelection == ShotSelection.Loft && isFielderPlayWithChance) // miss hit
            {

                // Miss-hit: the ball stops using its own physics and is moved to a fielder, with
                // the umpire's Out call played at once.
                PlayCatchShotSound();

                other.GetComponent<Ball>().UsePhysics = false;

                // Integer Range(0, 2) yields 0 or 1. A 1 leads to a plain catch after 1.5 s, a 0
                // to a catch and throw after 2.2 s.
                int chanceToThrowBall = UnityEngine.Random.Range(0, 2);

                Fielder[] allFielder = FindObjectsOfType<Fielder>();

                // Each fielder loses its running collider and any drag, slide-forward, big-running
                // and free-catch colliders it has. The catch collider type that this roll will not
                // target is also switched off. The running and both catch colliders are fetched
                // without a null check, so every Fielder needs them as children.
                foreach (Fielder f in allFielder)
                {
                    f.GetComponentInChildren<FielderRunningCollider>().DisableCollider();
                    if (f.GetComponentInChildren<FielderDragCollider>())
                    {
                        f.GetComponentInChildren<FielderDragCollider>().DisableCollider();

                    }
                    if (chanceToThrowBall == 1)
                        f.GetComponentInChildren<FielderCatchandThrowCollider>().DisableCollider();
                    else
                        f.GetComponentInChildren<FielderCatchCollider>().DisableCollider();
                    if (f.GetComponentInChildren<FielderSlideForwardCollider>())
                        f.GetComponentInChildren<FielderSlideForwardCollider>().DisableCollider();
                    if (f.GetComponentInChildren<BigRunningCollider>())
                        f.GetComponentInChildren<BigRunningCollider>().DisableCollider();
                    if (f.GetComponentInChildren<FielderFreeCatchCollider>())
                        f.GetComponentInChildren<FielderFreeCatchCollider>().DisableCollider();
                }
                // Catcher by shot type: helicopter, straight drive, cover and off drive, pull and
                // flick, square and on drive to the in-cover fielder, sweep, the cuts, and dil
                // scoop; anything else goes to straight drive. The target is that fielder's child
                // collider matching the roll.
                Transform targetFielderTransform;

                if (selectedShottype == ShotType.HelicopterShot)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderHelicopter.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderHelicopter.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderHelicopter.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }

                    targetFielder = fielderHelicopter;
                }

                else if (selectedShottype == ShotType.StraightDrive)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderStraightDrive.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderStraightDrive.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderStraightDrive.GetComponentInChildren<FielderSimpleCatch>().transform;

                    }
                    targetFielder = fielderStraightDrive;
                }

                else if (selectedShottype == ShotType.CoverDrive || selectedShottype == ShotType.OffDrive)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderCoverDrive.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderCoverDrive.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderCoverDrive.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }

                    targetFielder = fielderCoverDrive;
                }

                else if (selectedShottype == ShotType.PullShot || selectedShottype == ShotType.FlickShot)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderPullShot.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderPullShot.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderPullShot.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }
                    targetFielder = fielderPullShot;
                }

                else if (selectedShottype == ShotType.SquareDrive || selectedShottype == ShotType.OnDrive)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderInCover.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderInCover.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderInCover.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }
                    targetFielder = fielderInCover;
                }

                else if (selectedShottype == ShotType.SweepShot)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderLegSweep.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderLegSweep.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderStraightDrive.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }
                    targetFielder = fielderLegSweep;
                }

                else if (selectedShottype == ShotType.CutShot || selectedShottype == ShotType.SquareCut || selectedShottype == ShotType.UpperCut)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderSquareCut.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderSquareCut.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderSquareCut.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }
                    targetFielder = fielderSquareCut;
                }

                else if (selectedShottype == ShotType.DilScoope)
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderDilScoope.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderDilScoope.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderDilScoope.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }
                    targetFielder = fielderDilScoope;
                }

                else
                {
                    if (chanceToThrowBall == 1)
                    {
                        targetFielderTransform = fielderStraightDrive.GetComponentInChildren<FielderCatchCollider>().transform;
                    }
                    else if (chanceToThrowBall == 0)
                    {
                        targetFielderTransform = fielderStraightDrive.GetComponentInChildren<FielderCatchandThrowCollider>().transform;
                    }
                    else
                    {
                        targetFielderTransform = fielderStraightDrive.GetComponentInChildren<FielderSimpleCatch>().transform;
                    }
                    targetFielder = fielderStraightDrive;
                }

                // Roll 1 moves the ball to the catch collider with duration 20 and a third
                // argument of 2, and BallCatch fires after 1.5 s. Roll 0 uses duration 30 toward
                // the catch-and-throw collider, and BallThrowCatch fires after 2.2 s.
                if (chanceToThrowBall == 1) //catch
                {
                    duration = 20;
                    StartCoroutine(SetFielderCatch(targetFielder));
                    other.transform.DoJump(targetFielderTransform, duration, 2f);

                }
                else if (chanceToThrowBall == 0) // catch and throw
                {
                    duration = 30;
                    StartCoroutine(SetFielderCatchThrow(targetFielder));

                    other.transform.DoJump(targetFielderTransform, duration, 3f);

                }
                else   // simple catch
                {
                    duration = 25;
                    StartCoroutine(SetFielderSimpleCatch(targetFielder));
                    other.transform.DoJump(targetFielderTransform, duration, 3f);
                }
                // Every miss-hit catch marks the delivery out on the keeper collider, whichever
                // fielder takes it.
                KeeperLegCollider.instance.isOut = true;

            }
            // Every shot that got past the Nothing check, whether ground, loft or catch, reaches
            // here.
            Invoke("ChangeCamera", 0.5f);
            batsmanPlayedTimeGlobal = playedTime;
            Ball.instance.IsTouch = true;
            CameraMovement.instance.ChangeCameraAngle(selectedShottype);
        }
    }



    /// <summary>
    /// Delays the fielder's catch animation until 1.5 s after the ball starts moving toward it.
    /// </summary>
    public IEnumerator SetFielderCatch(Fielder f)
    {
        yield return new WaitForSeconds(1.5f);
        f.BallCatch();
        StopCoroutine(SetFielderCatch(f));
    }
    /// <summary>
    /// Longer 2.2 s wait, paired with the 30-duration move used for the catch-and-throw case.
    /// </summary>
    public IEnumerator SetFielderCatchThrow(Fielder f)
    {
        yield return new WaitForSeconds(2.2f);
        f.BallThrowCatch();
        StopCoroutine(SetFielderCatchThrow(f));

    }

    /// <summary>
    /// Same 1.5 s delay as SetFielderCatch, calling the fielder's simple catch instead.
    /// </summary>
    public IEnumerator SetFielderSimpleCatch(Fielder f)
    {
        yield return new WaitForSeconds(1.5f);
        f.BallSimpleCatch();
        StopCoroutine(SetFielderSimpleCatch(f));
    }

    /// <summary>
    /// Runs 0.5 s after a hit. With the BoxCollider off, the bat ignores ball contact until
    /// ActiveBatCollider is called.
    /// </summary>
    void ChangeCamera()
    {
        GetComponent<BoxCollider>().enabled = false;
        CameraManager.instance.SetActiveCamera(Cameras.BatsmanCamera);
    }

    /// <summary>
    /// Re-arms the bat for the next delivery by re-enabling the BoxCollider that ChangeCamera
    /// switched off.
    /// </summary>
    public void ActiveBatCollider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Receiving side of SendShot: obj[0] is the mirrored velocity and obj[1] the timing. It
    /// repeats the local contact state, applies the velocity directly and switches camera
    /// immediately rather than after 0.5 s. CanAIRun is set here only in single-player.
    /// </summary>
    [PunRPC]
    void SyncShot(object[] obj)
    {
        batsmanPlayedTimeGlobal = (BatsmanPlayedTime)obj[1];
        print("sync");
        ballRigidbody = Ball.instance.GetComponent<Rigidbody>();
        print("RigidBody " + (Vector3)obj[0]);
        WicketKeeperAnim.instance.target = ballRigidbody.transform;
        Batsman.instance.IsBatColliderActive = false;
        GameManager.instance.IsRunPanelActive = true;

        if (AIManager.instance.IsBattingAI)
        {
            if (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer)
            {
                Batsman.instance.CanAIRun = true;
            }
        }

        Ball.instance.IsGroundTouch = false;
        Ball.instance.IsWatchable = true;
        WideColliderManager.instance.IsActive = false;
        StampManager.instance.IsActive = false;
        Bowler.instance.ReturnToMainPosition();
        // The vector was mirrored by the sender, so it is applied as received.
        Vector3 forceDirection = (Vector3)obj[0];
        ballRigidbody.velocity = forceDirection;
        //camera change
        CameraManager.instance.SetActiveCamera(Cameras.BatsmanCamera);
        Ball.instance.IsTouch = true;
    }

    /// <summary>
    /// Targets every other player, then flushes Photon's outgoing queue immediately instead of
    /// waiting for the next send.
    /// </summary>
    void SendShot(object[] obj)
    {
        GetComponent<PhotonView>().RPC("SyncShot", PhotonTargets.Others, (object)obj);
        PhotonNetwork.SendOutgoingCommands();
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {

    }

    /// <summary>
    /// Hides only renderers that are currently on, logging once for each object hidden.
    /// </summary>
    public void DisableAlphaOfObjects()
    {
        foreach (GameObject g in objectsToDisable)
        {
            if (g.GetComponent<MeshRenderer>().enabled == true)
            {
                g.GetComponent<MeshRenderer>().enabled = false;
                print("Objects Disabled");
            }
        }
    }

    /// <summary>
    /// Turns every listed renderer on without checking its state, logging once for the whole list.
    /// </summary>
    public void EnableAlphaOfObjects()
    {
        foreach (GameObject g in objectsToDisable)
        {
            g.GetComponent<MeshRenderer>().enabled = true;
        }
        print("Objects Enabled");
    }

    /// <summary>
    /// Maps the truncated speed to the value passed to PlayBatHitSound. Below 35 gives 0 or 1, 35
    /// to 54 gives 1 or 2, 55 to 74 gives 2, 75 to 99 gives 4, and 100 or more gives 0. For
    /// example, a Perfect ground shot at 80 passes 4.
    /// </summary>
    void PlayGroundShotSound(Vector3 vel)
    {
        SoundManager sm = FindObjectOfType<SoundManager>();
        int chanceOfSmallCry = 0;
        // The cast truncates, so a speed of 54.9 counts as 54.
        int speed = (int)vel.magnitude;
        if (speed >= 0 && speed < 35)
        {
            chanceOfSmallCry = UnityEngine.Random.Range(0, 2);

        }
        else if (speed >= 35 && speed < 55)
        {
            chanceOfSmallCry = UnityEngine.Random.Range(1, 3);

        }
        else if (speed >= 55 && speed < 75)
        {
            chanceOfSmallCry = 2;

        }
        else if (speed >= 75 && speed < 100)
        {
            chanceOfSmallCry = 4;
        }
        else
        {
            chanceOfSmallCry = 0;
        }
        sm.PlayBatHitSound(chanceOfSmallCry);

    }

    /// <summary>
    /// Loft bands: below 35 gives 0 to 2, 35 to 54 gives 3 or 4, 55 to 74 gives 2 to 5, 75 to 99
    /// gives 4 or 5, and 100 or more gives 3. A Perfect loft at 60 picks from 2 to 5. A small crowd
    /// cheer follows every loft.
    /// </summary>
    void PlayLoftShotSound(Vector3 vel)
    {
        SoundManager sm = FindObjectOfType<SoundManager>();
        int chanceOfSmallCry = 0;
        int speed = (int)vel.magnitude;
        if (speed >= 0 && speed < 35)
        {
            chanceOfSmallCry = UnityEngine.Random.Range(0, 3);

        }
        else if (speed >= 35 && speed < 55)
        {
            chanceOfSmallCry = UnityEngine.Random.Range(3, 5);

        }
        else if (speed >= 55 && speed < 75)
        {
            chanceOfSmallCry = UnityEngine.Random.Range(2, 6);

        }
        else if (speed >= 75 && speed < 100)
        {
            chanceOfSmallCry = UnityEngine.Random.Range(4, 6);

        }
        else
        {
            chanceOfSmallCry = 3;

        }
        sm.PlayBatHitSound(chanceOfSmallCry);
        sm.PlayCrowdCheerSmall2();

    }

    /// <summary>
    /// Played at the start of each miss-hit: a bat sound with a value from 0 to 2, then the
    /// umpire's Out call.
    /// </summary>
    void PlayCatchShotSound()
    {
        SoundManager sm = FindObjectOfType<SoundManager>();
        int randomSmallCheer = UnityEngine.Random.Range(0, 3);
        sm.PlayBatHitSound(randomSmallCheer);
        sm.PlayUmpireSound(SoundManager.UmpireSounds.Out);
    }

    /// <summary>
    /// Invoked 1.5 s after a fast loft; the effect stays visible for 5 s before DisableFirecrackers
    /// hides it.
    /// </summary>
    void PlayFireCrackers()
    {
        firecrackers.SetActive(true);
        Invoke("DisableFirecrackers", 5);
    }

    void DisableFirecrackers()
    {
        firecrackers.SetActive(false);
    }

}
