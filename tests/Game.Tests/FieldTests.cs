using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Bowling, fielding, keeping, wickets, cameras and multiplayer on the match scene
// (example/MatchScene.cs), then the rules they rest on.
public class FieldTests
{
    /// <summary>
    /// The scene objects of the current test; Match builds them anew for each test.
    /// </summary>
    MatchScene.Objects s;
    Rigidbody BallBody => s.ball.GetComponent<Rigidbody>();
    static BowlerThrowPositionMovement Marker => BowlerThrowPositionMovement.instance;
    static Animator Anim(Component c) => c.GetComponent<Animator>();

    // the match after the menus and its set-up (TeamGenerator made the ball and the bowler, who waits with the ball in hand);
    // multiplayer: this side (the master client) bowls
    void Match(ChooseType playerChooses, MatchType type = MatchType.SinglePlayer)
    {
        Host.Reset();
        MatchScene.AfterMenus(choice: playerChooses, type: type);
        s = MatchScene.Build();
        if (type == MatchType.MultiPlayer)
        {
            new GameObject("Coin").AddComponent<RotateCoin>().serverBowling = true;
            // The prefabs are registered before the first frames run, because that is when the
            // bowling side creates the ball and the bowler on the network.
            Host.RegisterPrefab("Ball", s.ballPrefab);
            Host.RegisterPrefab("Bowler", s.bowlerPrefab);
        }
        Host.Run(0.2f);
    }

    // the player lets go of the screen: the bowler runs in and lets the ball go
    void PlayerBowls()
    {
        // The press and the release need separate frames, and the release is what starts the
        // run-up.
        Input.SetButton("Fire1", true);
        Host.Frame();
        Input.SetButton("Fire1", false);
        // One run-up plus a small margin, so the ball has left the hand by the time this returns.
        Host.Run(s.bowler.runUpTime + 0.02f);
    }

    // the bowling joystick pushed to (x, y): the marker goes to the spot SP<x><y>
    void Joystick(int x, int y)
    {
        // Each axis maps -1, 0 and 1 to 0, 50 and 100 pixels, so (-1, 1) presses at (0, 100).
        s.bowlJoystick.OnPointerDown(new PointerEventData(null) { position = new Vector2(50f + 50f * x, 50f + 50f * y) });
        Host.Frame();
    }

    /// <summary>
    /// Only the ground-plane direction is compared, within one degree, so a rise or fall in the
    /// velocity does not count.
    /// </summary>
    static void Heads(Vector3 from, Vector3 velocity, Vector3 to)
    {
        Vector3 way = to - from;
        Assert.True(Vector3.Angle(new Vector3(velocity.x, 0f, velocity.z), new Vector3(way.x, 0f, way.z)) < 1f, velocity + " not toward " + to);
    }

    [Fact]
    public void PlayerBowls_SideMarkerPowerDirectionThenTheBounce()
    {
        Match(ChooseType.Bowl);
        Assert.False(s.ai.IsBowlerAI);
        Assert.Same(s.bowler.GetComponentInChildren<HandPosition>().transform, s.ball.transform.parent);

        // the RightSide button: the non-striker to the other side, then the bowler to the right of the stumps
        Host.MouseDown(GameObject.Find("RightSideButton"));
        Host.Run(0.2f);
        // The non-striker moves 12 units along x from where he started.
        Assert.Equal(s.opponent.m_StartPos.x - 12f, s.opponent.transform.position.x, 3);
        Assert.Equal(s.bowler.rightSidePosition, s.bowler.transform.position);

        // the marker dragged in small steps to the short right (the drag control), power and direction set, then let go
        Marker.m_IsBowlerControlActivate = true;
        Host.Frame();
        Input.SetButton("Fire1", true);
        Input.SetAxis("Mouse X", 0.5f);
        Input.SetAxis("Mouse Y", -0.5f);
        // Mouse X right and Mouse Y down, held for 0.08 s, take the marker into the short right
        // zone.
        Host.Run(0.08f);
        Input.SetAxis("Mouse X", 0f);
        Input.SetAxis("Mouse Y", 0f);
        // Power 0.5 is Medium, and a direction of 0.9 lies in the FullRight band above 0.8.
        s.power.GetComponent<Slider>().value = 0.5f;
        s.direction.GetComponent<Slider>().value = 0.9f;
        Input.SetButton("Fire1", false);
        Host.Frame();
        Assert.Equal(SlicePosition.ShortRight, Marker.slicePosition);
        // CanBowl goes false at the release, but the ball stays in the hand until the run-up ends.
        Assert.False(s.bowler.CanBowl);
        Assert.Same(s.bowler.GetComponentInChildren<HandPosition>().transform, s.ball.transform.parent);

        Host.Run(s.bowler.runUpTime + 0.02f);
        Assert.Null(s.ball.transform.parent);
        Assert.True(s.ball.transform.GetChild(0).gameObject.activeSelf);
        Heads(s.ball.transform.position, BallBody.velocity, Marker.transform.position);
        // At the release the keeper's trigger, the wide line, the stump colliders and the
        // batsman's shot are all armed.
        Assert.True(s.keeperTrigger.triggerCollider.enabled);
        Assert.True(s.wide.IsActive);
        Assert.True(s.stumps.All(x => x.GetComponent<MeshCollider>().enabled));
        Assert.True(s.batsman.PlayerCanPlayShot);

        // the bounce: medium pace (power held), swerving right (direction)
        Host.Trigger(s.pitchMarker, s.ball);
        Assert.Equal(SliderPower.Medium, s.power.sliderPower);
        Assert.Equal(DirectionIndex.FullRight, s.direction.directionIndex);
        Assert.True(BallBody.velocity.x > 0f && BallBody.velocity.z > 0f);
        // Power 0.5 is well under the no-ball line, which lies between 0.8 and 0.81.
        Assert.False(s.gameManager.NoBall);
        Assert.False(BatsmanMovementController.instance.PlayerCanHandle);
    }

    [Fact]
    public void YorkerSpotAndGooglyTurn()
    {
        Match(ChooseType.Bowl);
        // Marker control is switched on so that YorkerBall can move the marker.
        Marker.m_IsBowlerControlActivate = true;
        Host.Frame();

        // the spinner's googly: set to swerve right, it turns left at the bounce
        s.bowler.currentBowler = BowlerType.SpinBowler;
        s.direction.ChangeDirections(DirectionIndex.FullRight);
        Marker.YorkerBall();
        // The turn is not instant: the direction flips within 3 s, and the 0.1 s that follows
        // checks that it stays flipped.
        Assert.True(Host.RunUntil(() => s.direction.directionIndex == DirectionIndex.FullLeft, 3f));
        Host.Run(0.1f);
        Assert.Equal(DirectionIndex.FullLeft, s.direction.directionIndex);
        Host.Trigger(s.pitchMarker, s.ball);
        Assert.True(BallBody.velocity.x < 0f);

        // the fast bowler's yorker goes to the yorker spot
        s.bowler.currentBowler = BowlerType.FastBowler;
        // One frame lets the marker move to the fast bowler's yorker spot.
        Host.Frame();
        Assert.Equal(Marker.yorkerPos, Marker.transform.position);
        PlayerBowls();
        Heads(s.ball.transform.position, BallBody.velocity, Marker.yorkerPos);
    }

    [Fact]
    public void AIBowls_AfterTheBatsmanMoves()
    {
        Match(ChooseType.Bat);
        Assert.True(s.ai.IsBowlerAI);
        float x = s.batsman.transform.position.x;
        void Shuffle(float seconds)
        {
            // A press at x 900, dragged 60 pixels to the right and held, moves the batsman across.
            Input.mousePosition = new Vector3(900f, 300f, 0f);
            Input.SetMouseButton(0, true);
            Host.Frame();
            Input.mousePosition = new Vector3(960f, 300f, 0f);
            Host.Run(seconds);
            Input.SetMouseButton(0, false);
            Host.Frame();
        }

        // the batsman shuffles across during the run-up: the delivery waits for him
        Host.Run(1f);
        Shuffle(1.5f);
        Assert.True(s.batsman.transform.position.x > x + 1f);
        // The AI does not let go of the ball while the batsman is moving.
        Assert.NotNull(s.ball.transform.parent);

        Assert.True(Host.RunUntil(() => s.ball.transform.parent == null, 2.5f));
        Assert.True(s.bowler.isAIBowlPosSelected);
        // The AI's spot is kept as a column Xi and a row Yi, each from 0 to 2, and the slice is 3
        // * Yi + Xi; for example, Xi 2 and Yi 0 give 2, ShortRight.
        Assert.Equal((SlicePosition)(3 * Marker.Yi + Marker.Xi), Marker.slicePosition);
        Heads(s.ball.transform.position, BallBody.velocity, Marker.transform.position);

        // the next ball: he shuffles from his place again
        Host.Trigger(s.keeperTrigger, s.ball);
        Assert.True(Host.RunUntil(() => s.ball.transform.parent != null && s.bowler.CanBowl));
        Shuffle(0.02f);
        // He starts from x again, so a 0.02 s shuffle ends 0.15 past it, not past where the last
        // ball left him.
        Assert.Equal(x + 0.15f, s.batsman.transform.position.x, 3);
    }

    [Fact]
    public void Fielding_RunPickThrowCatch()
    {
        // the fielders' colliders are back 3 s after the reset that readied the first ball
        Match(ChooseType.Bowl);
        Host.Run(3f);
        Fielder f = s.fielders[(int)FielderPosition.StraightDrive];
        // The ball is freed from the hand and placed 12 units ahead of the fielder along z, inside
        // his running trigger.
        s.ball.transform.parent = null;
        s.ball.transform.position = f.transform.position + new Vector3(0f, 0f, 12f);

        Host.Trigger(f.GetComponentInChildren<FielderRunningCollider>(), s.ball);
        // One frame lets the fielder set his velocity toward the ball.
        Host.Frame();
        Assert.Same(s.ball.transform, f.target);
        Assert.Equal((int)FielderAnimState.Running, Anim(f).GetInteger("iState"));
        Heads(f.transform.position, f.GetComponent<Rigidbody>().velocity, s.ball.transform.position);

        // the pick-up the fielder uses this ball (the other one is off)
        BoxCollider pickUp = f.GetComponentsInChildren<BoxCollider>().First(c => c.enabled && (c.GetComponent<FielderPickUpCollider>() || c.GetComponent<FielderBigPickUpCollider>()));
        Host.Trigger(pickUp, s.ball);
        Assert.Null(f.target);
        int pickUpState = Anim(f).GetInteger("iState");
        Assert.Contains(pickUpState, new[] { (int)FielderAnimState.PickUp, (int)FielderAnimState.BigPickUp });
        Assert.Same(f.transform, s.batsmanCamera.GetComponent<SmoothFollow>().Target);

        // animation events: the ball in the hand, then thrown to the keeper, who goes up to the stumps and takes it
        Host.Send(f.gameObject, "PickUpBallAnimEvent");
        Assert.Same(f.GetComponentInChildren<HandPosition>().transform, s.ball.transform.parent);
        Assert.Equal(pickUpState, Anim(f).GetInteger("iState")); // the others stop; he goes on to the throw
        Host.Send(f.gameObject, "BallThrowToWicketKeeper");
        Assert.Null(s.ball.transform.parent);
        // The throw aims at the keeper's leg, and at that moment the keeper is moved up to the
        // stumps.
        Heads(s.ball.transform.position, BallBody.velocity, s.keeperLeg.transform.position);
        Assert.Equal(s.keeper.nearStampPosition.position, s.keeper.transform.position);
        // The keeper's own trigger is off while the throw comes in.
        Assert.False(s.keeperTrigger.triggerCollider.enabled);
        Host.Run(1.5f);
        Host.Trigger(s.keeper.GetComponentInChildren<KeeperCatchCollider>(), s.ball);
        Assert.Same(s.keeper.GetComponentInChildren<HandPosition>().transform, s.ball.transform.parent);

        // another fielder holds a catch: out
        Host.Run(9f);
        Fielder c = s.fielders[(int)FielderPosition.OffDrive];
        Host.Trigger(c.GetComponentInChildren<FielderCatchCollider>(), s.ball);
        // A catch snaps the ball to the catcher's collider.
        Assert.Equal(c.GetComponentInChildren<FielderCatchCollider>().transform.position.x, s.ball.transform.position.x);
        Assert.True(s.batsmanCamera.GetComponent<CameraSmoothLookAt>().enabled);
        Host.Send(c.gameObject, "PlayOutAndReset");
        Assert.Equal(1, s.wickets.Wicket);
    }

    [Fact]
    public void Keeping_AnimationCatchStumping()
    {
        Match(ChooseType.Bowl);
        Joystick(-1, 1);
        // 0.5 falls in the Straight band, and FullLeft with Straight gives the RightCatch dive.
        s.direction.GetComponent<Slider>().value = 0.5f;
        PlayerBowls();
        Assert.Equal(SlicePosition.FullLeft, Marker.slicePosition);

        // the ball passes the batsman: the keeper dives for it as the line and length say, ball in his hand
        Host.Trigger(s.keeperTrigger, s.ball);
        Assert.Equal("RightCatch", Anim(s.keeper).lastTrigger);
        Assert.Same(s.keeper.GetComponentInChildren<HandPosition>().transform, s.ball.transform.parent);

        // the next ball is fielded while the batsmen run, thrown in, and reaches the keeper at the stumps: run out
        Host.Run(8f);
        s.runButton.onClick.Invoke();
        Fielder f = s.fielders[(int)FielderPosition.MidWicket];
        Host.Send(f.gameObject, "PickUpBallAnimEvent");
        Host.Send(f.gameObject, "BallThrowToWicketKeeper");
        // The ball reaching the keeper's leg while the batsmen run gives Stumping rather than a
        // catch.
        Host.Trigger(s.keeperLeg, s.ball);
        Assert.Equal("Stumping", Anim(s.keeper).lastTrigger);
        // StampDown makes the stumps physical so they fall; 0.3 s later the wicket counts, and 2 s
        // after that they are kinematic again.
        Host.Send(s.keeper.gameObject, "StampDown");
        Assert.All(s.stumps, x => Assert.False(x.GetComponent<Rigidbody>().isKinematic));
        Host.Run(0.3f);
        Assert.Equal(1, s.wickets.Wicket);
        Host.Run(2f);
        Assert.All(s.stumps, x => Assert.True(x.GetComponent<Rigidbody>().isKinematic));

        // a later ball taken high: in his hand
        Assert.True(Host.RunUntil(() => s.bowler.CanBowl, 12f));
        PlayerBowls();
        Host.Trigger(s.keeper.GetComponentInChildren<KeeperJumpCollider>(), s.ball);
        Assert.Same(s.keeper.GetComponentInChildren<HandPosition>().transform, s.ball.transform.parent);
    }

    [Fact]
    public void BowledThenAWide()
    {
        Match(ChooseType.Bowl);
        PlayerBowls();
        // The ball hits a stump and then a bail lands on the ground; the next batsman, Green 3, is
        // on strike at once.
        Host.Collide(s.stumps[1].gameObject, s.ball.gameObject);
        Host.Collide(s.bails[0].gameObject, s.ground);
        Assert.Equal((1, "Green 3"), (s.wickets.Wicket, s.batsman.OnStrikeBatsman));
        Host.Run(0.3f);
        // 0.3 s after the wicket, only the umpire camera is on.
        Assert.True(s.cameraManager.umpireCamera.enabled);
        Assert.False(s.mainCamera.enabled || s.batsmanCamera.enabled);

        Assert.True(Host.RunUntil(() => s.bowler.CanBowl, 12f));
        PlayerBowls();
        Host.Trigger(s.wide, s.ball);
        // A wide scores one run, booked as an extra.
        Assert.Equal(1, s.runs.Run);
        Assert.Equal(1, s.umpire.Extras);
    }

    [Fact]
    public void Cameras_FollowLookAtFlashesAndViews()
    {
        // the computer bowls, the player drives straight, perfectly timed: the follow camera turns down the ground, takes over,
        // follows the ball
        Match(ChooseType.Bat);
        Assert.True(Host.RunUntil(() => s.ball.transform.parent == null, 3f));
        s.showShots.type = ShotType.StraightDrive;
        Input.SetButton("Fire1", true);
        Host.Frame();
        Input.SetButton("Fire1", false);
        Host.Frame();
        // Seeded so that the random draws made at the hit are the same on every run.
        UnityEngine.Random.InitState(1);
        Host.Trigger(s.bat, s.ball);
        Assert.Equal(BatsmanPlayedTime.Perfect, s.bat.batsmanPlayedTimeGlobal);
        // A yaw of 180 means the camera has turned to look down the ground.
        Assert.Equal(180f, s.batsmanCamera.transform.eulerAngles.y, 1);
        Host.Run(0.55f);
        Assert.True(s.batsmanCamera.enabled);
        Assert.False(s.mainCamera.enabled);
        Assert.Same(s.ball.transform, s.batsmanCamera.GetComponent<SmoothFollow>().Target);
        // The ball is moved far down the ground so the camera can be seen following it past z 90.
        s.ball.transform.position = new Vector3(44f, -13f, 90f);
        Host.Run(0.8f);
        Assert.True(s.batsmanCamera.transform.position.z > 90f);
        Transform shadow = s.ball.transform.GetChild(1);
        // The shadow, child 1 of the ball, keeps the ball's z.
        Assert.Equal(s.ball.transform.position.z, shadow.position.z, 3);

        // past the camera trigger: the main camera
        Host.Trigger(GameObject.Find("CameraCollider").GetComponent<CameraCollider>(), s.ball);
        Assert.True(s.mainCamera.enabled);
        Assert.False(s.batsmanCamera.enabled);

        // 1.5 s after the perfect shot the follow camera stops where it is and keeps looking (CameraSmoothLookAt) at the ball
        Host.Run(0.2f);
        // This is 0.55 + 0.8 + 0.2 = 1.55 s after the hit, just past the 1.5 s mark, so the camera
        // must hold this position.
        Vector3 at = s.batsmanCamera.transform.position;
        Host.Run(0.2f);
        Assert.Equal(at, s.batsmanCamera.transform.position);
        Vector3 lookAt = s.ball.transform.position + s.batsmanCamera.GetComponent<CameraSmoothLookAt>().offset;
        // The camera aims at the ball plus the look-at offset, within 0.1 degree.
        Assert.True(Vector3.Angle(s.batsmanCamera.transform.forward, lookAt - at) < 0.1f);

        // over the boundary for six: the crowd's flashes, the umpire, then the stadium ad, then the next ball with no flashes
        bool Flashing() => Enumerable.Range(1, 4).Any(i => GameObject.Find("Flash" + i) != null);
        Host.Trigger(s.ball, s.boundary.GetComponent<Collider>());
        Assert.True(Host.RunUntil(Flashing, 3f));
        // The flashes last less than 0.12 s, and none is left after that.
        Host.Run(0.12f);
        Assert.False(Flashing());
        // The ad shows within 3.3 s with the controls and the game UI hidden, and after 3 s they
        // swap back.
        Assert.True(Host.RunUntil(() => s.staticCamera.adView.activeSelf, 3.3f));
        Assert.False(s.controls.activeSelf || s.staticCamera.isUIActive);
        Host.Run(3f);
        Assert.False(s.staticCamera.adView.activeSelf);
        Assert.True(s.controls.activeSelf && s.staticCamera.isUIActive);
        // No flash comes back within 3 s on the next ball.
        Assert.False(Host.RunUntil(Flashing, 3f));

        // the over-change view
        s.staticCamera.FielderExcercise();
        Assert.True(s.staticCamera.fielderExcerciseView.activeSelf);
        // The over-change view is gone within 7 s.
        Host.Run(7f);
        Assert.False(s.staticCamera.fielderExcerciseView.activeSelf);

        // a camera that follows a runner
        CameraFollow run = new GameObject("RunCamera").AddComponent<CameraFollow>();
        run.target = s.batsman.transform;
        Host.Run(2f);
        // The camera sits 3 units up and 3 units behind the target, in the target's own space, and
        // after 2 s its z matches to within 0.1.
        Assert.Equal(s.batsman.transform.TransformPoint(0f, 3f, -3f).z, run.transform.position.z, 1);
    }

    [Fact]
    public void MultiplayerSync()
    {
        Match(ChooseType.Bowl, MatchType.MultiPlayer);

        // the bowling side made ball and bowler on the network and owns the pitch marker
        PhotonView ballView = s.ball.GetComponent<PhotonView>();
        // A view id above zero means the ball was created on the network, and this side owns it.
        Assert.True(ballView.viewID > 0 && ballView.isMine);
        Assert.Same(s.ball.transform, s.batsmanCamera.GetComponent<SmoothFollow>().Target);
        Assert.Same(s.bowler.transform, s.bowlerCamera.GetComponent<SmoothFollow>().Target);
        Assert.Equal(PhotonNetwork.masterClient.ID, Marker.GetComponent<PhotonView>().owner.ID);
        // The ground button is off while this side bowls.
        Assert.False(s.groundButton.enabled);

        // serialized views: the ball written, the batsman and the marker read from the other side
        PhotonStream write = new PhotonStream(true);
        Serialize(s.ball, write);
        // The ball writes its position first.
        Assert.Equal(s.ball.transform.position, (Vector3)write.ToArray()[0]);
        // The batsman reads position, then rotation, then the animator state, which is 5 here.
        Serialize(s.batsman, new PhotonStream(false, new Vector3(43f, -13.16f, 58f), Quaternion.identity, 5));
        Assert.Equal(43f, s.batsman.transform.position.x);
        Assert.Equal(5, Anim(s.batsman).GetInteger("iState"));
        // The marker reads its column and row and then its position; 2 and 2 give 3 * 2 + 2 = 8,
        // which is FullRight.
        Serialize(Marker, new PhotonStream(false, 2, 2, new Vector3(45f, -13.5f, 58f)));
        Assert.Equal(SlicePosition.FullRight, Marker.slicePosition);

        // the other side swings (BatCollider); the shot goes back to it (SyncShot), which plays it on its ball
        PlayerBowls();
        s.batsman.GetComponent<PhotonView>().RPC("BatCollider", PhotonTargets.All, true);
        Assert.True(s.bat.GetComponent<BoxCollider>().enabled);
        // a left-hander's shot: the other side is sent the velocity the ball has here
        s.batsman.type = ShotType.StraightDrive;
        s.bat.batsmanSide = BatsmanDirection.Left;
        // Cleared so that only the messages from this shot are found, and Single fails on zero or
        // on two SyncShot calls.
        PhotonView.sentToOthers.Clear();
        Host.Trigger(s.bat, s.ball);
        var shot = PhotonView.sentToOthers.Single(m => m.method == "SyncShot");
        // SyncShot's first argument is an object array whose first item is the ball's velocity.
        Vector3 sent = (Vector3)((object[])shot.args[0])[0];
        Assert.Equal(BallBody.velocity, sent);
        // The bat's collider is switched off on the other side after the hit.
        Assert.Contains(PhotonView.sentToOthers, m => m.method == "BatCollider" && false.Equals(m.args[0]));
        // Zeroed so that the velocity seen next can only come from the SyncShot call.
        BallBody.velocity = Vector3.zero;
        s.bat.GetComponent<PhotonView>().RPC("SyncShot", PhotonTargets.All, shot.args);
        Assert.Equal(sent, BallBody.velocity);
        Assert.True(s.batsmanCamera.enabled);

        // on the client's side the master's ball moves, frame by frame, toward the position the master sends
        Host.PhotonClient();
        Vector3 to = s.ball.transform.position + new Vector3(0f, 0f, -10f);
        Serialize(s.ball, new PhotonStream(false, to, Quaternion.identity));
        Host.Run(0.5f);
        // Half a second brings the ball from 10 units away to within 5 units of the sent position.
        Assert.True(Vector3.Distance(s.ball.transform.position, to) < 5f);
    }

    // Photon calls OnPhotonSerializeView on observed scripts, enabled or not
    static void Serialize(Component c, PhotonStream stream) =>
        c.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(c, new object[] { stream, new PhotonMessageInfo(PhotonNetwork.player, 0, c.GetComponent<PhotonView>()) });

    [Fact]
    public void SliceGrid_JoystickSpotsAndEdges()
    {
        Match(ChooseType.Bowl);
        // Every joystick spot is checked against 3 * (y + 1) + x + 1; for example, (1, -1) gives
        // 2, which is ShortRight.
        for (int y = -1; y <= 1; y++)
            for (int x = -1; x <= 1; x++)
            {
                Joystick(x, y);
                Marker.GetSlicePosition();
                Assert.Equal((SlicePosition)(3 * (y + 1) + x + 1), Marker.slicePosition);
            }
        (float x, float z, SlicePosition slice)[] edges =
        {
            (41f, 51f, SlicePosition.ShortLeft), (42.5f, 53.6f, SlicePosition.ShortLeft), (42.6f, 53.6f, SlicePosition.ShortMiddle),
            (44f, 53.7f, SlicePosition.GoodMiddle), (44.1f, 56.3f, SlicePosition.GoodRight), (42.5f, 56.4f, SlicePosition.FullLeft),
            (44f, 59f, SlicePosition.FullMiddle), (46.5f, 59f, SlicePosition.FullRight)
        };
        // Each pair straddles a zone edge: x 42.5 and 42.6 split left from middle, 44 and 44.1
        // split middle from right, z 53.6 and 53.7 split short from good, and 56.3 and 56.4 split
        // good from full.
        foreach (var e in edges)
        {
            Marker.AIRandomBowlPosition(e.x, e.z);
            Assert.Equal(e.slice, Marker.slicePosition);
        }
        // the marker settles in the middle of its zone
        Marker.AIRandomBowlPosition(41f, 51f);
        // The ShortLeft spot at (41, 51) settles at its zone centre, (41.75, -13.5, 52.3).
        Assert.Equal(new Vector3(41.75f, -13.5f, 52.3f), Marker.transform.position);
    }

    [Fact]
    public void DirectionBands_FromTheSlider()
    {
        Match(ChooseType.Bowl);
        Slider slider = s.direction.GetComponent<Slider>();
        (float value, DirectionIndex index)[] bands =
        {
            (0f, DirectionIndex.FullLeft), (0.19f, DirectionIndex.FullLeft), (0.21f, DirectionIndex.Left), (0.39f, DirectionIndex.Left),
            (0.41f, DirectionIndex.Straight), (0.59f, DirectionIndex.Straight), (0.61f, DirectionIndex.Right),
            (0.79f, DirectionIndex.Right), (0.81f, DirectionIndex.FullRight), (1f, DirectionIndex.FullRight)
        };
        // Each band is 0.2 wide; values just either side of 0.2, 0.4, 0.6 and 0.8 are checked, but
        // not the edges themselves.
        foreach (var b in bands)
        {
            slider.value = b.value;
            // Power maps the slider onto -1 to 1, so 0.81 gives 0.62.
            Assert.Equal(b.value * 2f - 1f, s.direction.Power, 4);
            Assert.Equal(b.index, s.direction.directionIndex);
        }
    }

    [Fact]
    public void KeeperTable_SliceAndDirection()
    {
        Match(ChooseType.Bowl);
        (SlicePosition slice, DirectionIndex direction, string anim)[] table =
        {
            (SlicePosition.ShortLeft, DirectionIndex.FullLeft, "RightSlideCatch"), (SlicePosition.ShortMiddle, DirectionIndex.Straight, "GroundPick"),
            (SlicePosition.ShortRight, DirectionIndex.Left, "LeftCatch"), (SlicePosition.GoodLeft, DirectionIndex.Straight, "RightLongCatch"),
            (SlicePosition.GoodMiddle, DirectionIndex.FullRight, "LeftSlideCatch"), (SlicePosition.GoodRight, DirectionIndex.Right, "LeftJump"),
            (SlicePosition.FullMiddle, DirectionIndex.Left, "GroundPick"), (SlicePosition.FullMiddle, DirectionIndex.Right, "LeftCatch"),
            (SlicePosition.FullRight, DirectionIndex.FullLeft, "LeftSlideCatch")
        };
        foreach (var t in table)
        {
            // The slice is set directly, without bowling a ball.
            Marker.slicePosition = t.slice;
            s.direction.ChangeDirections(t.direction);
            // Re-armed for each row so that every trigger reaches the keeper.
            s.keeperTrigger.IsColliderActive = true;
            Host.Trigger(s.keeperTrigger, s.ball);
            Assert.Equal(t.anim, Anim(s.keeper).lastTrigger);
        }
    }

    [Fact]
    public void NoBall_PowerOverEight()
    {
        Match(ChooseType.Bowl);
        Slider power = s.power.GetComponent<Slider>();
        power.value = 0.8f;
        Host.Trigger(s.pitchMarker, s.ball);
        Assert.Equal(SliderPower.AboveMedium, s.power.sliderPower);
        Assert.False(s.gameManager.NoBall);

        Host.Run(5.1f);
        // 0.81 is Fast, and a bounce at that power is a no-ball.
        power.value = 0.81f;
        Host.Trigger(s.pitchMarker, s.ball);
        Assert.Equal(SliderPower.Fast, s.power.sliderPower);
        Assert.True(s.gameManager.NoBall);
    }
}
