/*
 * Runs the striking batsman. It keeps names, runs, boundaries and balls faced for two batting
 * slots, plays shot animations through the Animator's iState integer, and moves the batsman
 * between the creases at a constant Rigidbody velocity. currentPlayer selects which slot each
 * score, ball count and name change applies to, and GetStrikerBatsman copies that slot's name into
 * OnStrikeBatsman. A shot turns the bat collider on; it switches itself off after 2 s and mirrors
 * the change to other clients. IsReverse records which end the batsman is at, so each run or
 * cancel heads the other way. In multiplayer the batting side takes the PhotonView and streams
 * pose and iState.
 */
using System;
using Photon;
using UnityEngine;
using UnityEngine.UI;

public class Batsman : Photon.MonoBehaviour
{
    public static Batsman instance;

    /// <summary>
    /// Index into SquadManager's player lists for the next batsman. GetNextBatsman advances it and
    /// may wrap it back to 1.
    /// </summary>
    public int iBat = 1;
    BatsmanSide batsmanSideScript;
    public string Player1Name;
    public string Player2Name;
    public string OnStrikeBatsman;
    public int Player1Run;
    public int Player1Six;
    public int Player1Four;
    public int Player1Balls;
    public int Player2Run;
    public int Player2Four;
    public int Player2Six;
    public int Player2Balls;
    public BatsmanPlayer currentPlayer = BatsmanPlayer.Player1;
    

    public bool PlayerPlayedShot
    {
        get { return _playerPlayedShot; }
        set { _playerPlayedShot = value; }
    }
    public bool ShotPlay
    {
        get { return _canplayshot; }
        set { _canplayshot = value; }
    }

    

    Animator m_Animator;
    public Vector3 m_StartPos, m_StartRot;
    public Vector3 m_RunStartPos;
    public OpponentBatsman opponentBatsman;
    BoxCollider batCollider;
    public Button runBtn, cancelBtn;
    /// <summary>
    /// Has effect only while the batting side is AI. Setting true starts RunAIBatsMan after 0.5 s
    /// and then every 4 s. Setting false, or any value while a human bats, stops it and leaves the
    /// flag false.
    /// </summary>
    public bool CanAIRun
    {
        get { return _canAIRun; }
        set
        {
            if (AIManager.instance.IsBattingAI)
            {
                _canAIRun = value;
                if (value)
                {
                    InvokeRepeating("RunAIBatsMan", 0.5f, 4);
                }
                else
                {
                    _canAIRun = false;
                    CancelInvoke("RunAIBatsMan");
                }
            }
            else
            {
                _canAIRun = false;
                CancelInvoke("RunAIBatsMan");
            }
            
        }
    }
    public BoxCollider batsmanCollider;

    #region Shot Related Variables
    [SerializeField]
    bool _playerCanPlayShot = false;

    public bool PlayerCanPlayShot
    {
        get
        {
            return _playerCanPlayShot;
        }
        set
        {
            _playerCanPlayShot = value;
        }
    }

    /// <summary>
    /// Turning the collider on schedules ResetBatCollider in 2 s, which turns it off through this
    /// same setter. The owner of the view also sends each value through a buffered RPC, so clients
    /// that join later receive it too.
    /// </summary>
    public bool IsBatColliderActive
    {
        set
        {
            batCollider.enabled = value;
            if (value == true)
            {
                Invoke("ResetBatCollider", 2f);
            }
            if (photonView.isMine)
            {
                photonView.RPC("BatCollider", PhotonTargets.OthersBuffered, value);
            }
        }
    }

    [PunRPC]
    void BatCollider(bool val)
    {
        batCollider.enabled = val;
    }
    #endregion

    /// <summary>
    /// False while the batsman is at the starting end and true at the far end. StopRunning and
    /// CancelRun each flip it.
    /// </summary>
    [SerializeField]
    bool IsReverse = false;
    public bool IsRunning = false;
    private bool CanRun;
    bool _playerPlayedShot = false;
    public bool isRunCancel = false;
    private bool _canAIRun = false;
    private bool _canplayshot;
    int gameOvers;
    Rigidbody rb;
    void Awake()
    {
        instance = this;
        m_Animator = GetComponent<Animator>();
        opponentBatsman = FindObjectOfType<OpponentBatsman>();
        m_StartRot = transform.eulerAngles;
        m_StartPos = transform.position;
        // The return point of a reverse run sits 6 units along x from the start position.
        m_RunStartPos = m_StartPos + new Vector3(6, 0, 0);

        batsmanCollider = GetComponent<BoxCollider>();
        rb = transform.GetComponent<Rigidbody>();
    }
    // Use this for initialization
    void Start()
    {
        batsmanSideScript = FindObjectOfType<BatsmanSide>();
        // Value stored under "Over". GetNextBatsman compares it with 2 and 5 to decide where iBat
        // wraps.
        gameOvers = PlayerPrefs.GetInt("Over");
        // The bat collider must be found before IsBatColliderActive is set, because the setter
        // writes to it.
        batCollider = GetComponentInChildren<BatsmanShotHandler>().GetComponent<BoxCollider>();
        IsBatColliderActive = false;
        currentPlayer = BatsmanPlayer.Player1;
        Player1Name = CheckSelectedPlayers.SelectedPlayer1Name;
        Player2Name = CheckSelectedPlayers.SelectedPlayer2Name;
        GetStrikerBatsman();
        CanAIRun = false;
        // Only the batting side claims ownership: the master client when the server bats, the
        // other client when the client bats.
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

    int ownerID;
    /// <summary>
    /// Uses the same retry scheme as Ball: if Photon does not yet report the new owner, the request
    /// repeats every 0.1 s.
    /// </summary>
    void TakeOwnership(int playerID)
    {
        ownerID = playerID;
        PhotonView pw = this.GetComponent<PhotonView>();
        pw.TransferOwnership(playerID);

        if (pw.owner.ID != playerID)
        {
            this.Invoke("RetakeOwnership", 0.1f);
        }
    }
    void RetakeOwnership()
    {
        TakeOwnership(ownerID);
    }
    /// <summary>
    /// Turns the bat collider off locally without an RPC. ResetBatCollider then runs in 3 s and
    /// sends the off state through the setter.
    /// </summary>
    public void DisableBatCollider()
    {
        batCollider.enabled = false;
        Invoke("ResetBatCollider", 3f);
    }
    public void ResetBatCollider()
    {
        IsBatColliderActive = false;
        print("Bat collider deactivated");
    }
    // Update is called once per frame
    void Update()
    {
        if (PlayerCanPlayShot)
        {
            // Allows one shot per delivery: PlayerPlayedShot blocks further button releases until
            // something clears it.
            if (!PlayerPlayedShot && Input.GetButtonUp("Fire1"))
            {
                // Single player and tournament play the type field as it stands. Multiplayer reads
                // a fresh shot from the cursor angle, but only on the client that owns this view
                // and is batting.
                if (!AIManager.instance.IsBattingAI && (MatchTypeSelection.instance.matchType == MatchType.SinglePlayer || MatchTypeSelection.instance.matchType == MatchType.Tournament))
                {
                    PlayShot(type);
                    PlayerPlayedShot = true;
                }
                else
                {
                    if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
                    {
                        if (GetComponent<PhotonView>().isMine)
                        {
                            if (PhotonNetwork.isMasterClient && RotateCoin.instance.serverBatting)
                            {
                                type = BatmanShotangle.instance.GetState();
                                PlayShot(type);
                                PlayerPlayedShot = true;
                            }
                            else if (!PhotonNetwork.isMasterClient && RotateCoin.instance.clientBatting)
                            {
                                type = BatmanShotangle.instance.GetState();
                                PlayShot(type);
                                PlayerPlayedShot = true;
                            }
                        }

                    }
                }
            }
        }
    }

    #region BatsmanFunctionality
    /// <summary>
    /// Adds runs to the striker's slot. A 4 or a 6 also counts a boundary, and GameManager's totals
    /// rise only when the bowler is AI. Any other non-zero value adds runs alone: 3 for Player2
    /// adds 3 to Player2Run. A value of 0 changes nothing.
    /// </summary>
    public void AddRunToBatsman(int run)
    {
        if (currentPlayer == BatsmanPlayer.Player1)
        {
            if (run == 4)
            {
                Player1Four++;
                if (AIManager.instance.IsBowlerAI)
                {
                    GameManager.instance.totalfours += 1;
                }
                Player1Run += 4;
            }
            else if (run == 6)
            {
                Player1Six++;
                if (AIManager.instance.IsBowlerAI)
                {
                    GameManager.instance.totalsixes += 1;
                }
                Player1Run += 6;
            }
            else if (run != 0)
            {
                Player1Run += run;
            }
        }
        else if (currentPlayer == BatsmanPlayer.Player2)
        {
            if (run == 4)
            {
                Player2Four++;
                if (AIManager.instance.IsBowlerAI)
                {
                    GameManager.instance.totalfours += 1;
                }
                Player2Run += 4;
            }
            else if (run == 6)
            {
                Player2Six++;
                if (AIManager.instance.IsBowlerAI)
                {
                    GameManager.instance.totalsixes += 1;
                }
                Player2Run += 6;
            }
            else if (run != 0)
            {
                Player2Run += run;
            }
        }
    }
    #endregion

    #region ShotHandaling
    public void PlayAI()
    {
        // Random.Range with ints excludes the upper bound, so n runs from 1 to 13.
        int n = UnityEngine.Random.Range(1, 14);
        PlayShot(n);
        PlayerPlayedShot = true;
    }
    /// <summary>
    /// Both overloads enable the bat collider and set iState, then clear iState to -1 after 0.1 s,
    /// so the shot value is held only briefly.
    /// </summary>
    public void PlayShot(int shotType)
    {
        IsBatColliderActive = true;
        m_Animator.SetInteger("iState", shotType);
        Invoke("ResetToIdle", 0.1f);
    }

    public void PlayShot(ShotType shotType)
    {
        IsBatColliderActive = true;
        m_Animator.SetInteger("iState", (int)shotType);
        Invoke("ResetToIdle", 0.1f);
    }
    void ResetToIdle()
    {
        m_Animator.SetInteger("iState", -1);
    }
    public ShotType type;
    /// <summary>
    /// Returns the Animator to iState 0 and normal speed. ResetEverything calls this 0.2 s after
    /// setting -1.
    /// </summary>
    public void ResetiState()
    {
        m_Animator.SetInteger("iState", 0);
        instance.AnimSpeed(1);
    }
    #endregion

    #region ResetPlay
    /// <summary>
    /// Prepares the batsman for the next ball. It resets the collider states and run flags, turns
    /// AI running off and restores the pose through BatsmanSide. It also puts the animator back to
    /// 0 after a short -1 phase and clears any shot chosen in ShowShots.
    /// </summary>
    public void ResetEverything()
    {
        IsBatColliderActive = false;
        batsmanCollider.enabled = true;
        isRunCancel = false;
        IsRunning = false;
        IsReverse = false;
        this.CanAIRun = false;
        ShotPlay = false;
        transform.StopAnimation();
        ResetTransform();
        this.m_Animator.SetInteger("iState", -1);
        Invoke("ResetiState", 0.2f);
        ShowShots.instance.type = ShotType.Nothing;
    }

    #endregion

    #region Run Related

    public void RunAIBatsMan()
    {
        if (CanAIRun)
        {
            float ballDistance = Vector3.Distance(Ball.instance.transform.position, transform.position);
            // The AI starts running only while the ball is more than 25 units away. The
            // InvokeRepeating set up in CanAIRun checks this every 4 s, and both batsmen start
            // together.
            if (ballDistance > 25f)
            {
                BatsmanRun();
                opponentBatsman.OppositeBatsmanRun();
            }


        }

    }
    /// <summary>
    /// Starts one run in a straight line at 9 units/s. The Rigidbody keeps moving until StopRunning
    /// zeroes the velocity.
    /// </summary>
    public void BatsmanRun()
    {
        transform.localScale = Vector3.one;
        IsRunning = true;
        runBtn.interactable = false;
        cancelBtn.interactable = true;
        m_Animator.SetInteger("iState", 15);
        Vector3 vel;
        Vector3 runDest;
        // From the starting end the batsman faces 180 degrees and aims 3 units short along x of
        // the other batsman's start. From the far end it faces 360 and aims at m_RunStartPos.
        if (!IsReverse)
        {
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            runDest = opponentBatsman.m_StartPos;
            runDest.x -= 3;
        }
        else
        {
            transform.eulerAngles = new Vector3(0f, 360f, 0f);
            runDest = m_RunStartPos;
        }

        vel = (runDest - transform.position).normalized * 9;

        rb.velocity = vel;
        // The running collider turns on 1.2 s into the run.
        Invoke("EnableRunningCollider", 1.2f);
        PlayRunningSound();
    }
    private void ResetBatsman()
    {
        m_Animator.SetInteger("iState", -1);
        if (!IsReverse)
        {
            transform.eulerAngles = new Vector3(0f, 360f, 0f);
            transform.position = m_RunStartPos;
        }
        else
        {
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            transform.position = opponentBatsman.m_StartPos;
        }
    }
    private void EnableRunningCollider()
    {
        RunningColliderManager.instance.IsActive = true;
    }

    public void StopRunning()
    {
        // Flipping IsReverse marks arrival at the other end, so the next run goes back the other
        // way.
        IsReverse = !IsReverse;
        IsRunning = false;
        m_Animator.SetInteger("iState", -1);
        rb.velocity = Vector3.zero;
        cancelBtn.interactable = false;
        runBtn.interactable = true;
        StopRunningSound();
        print("batsman stopped");
    }

    /// <summary>
    /// Turns the batsman around mid-run and schedules StopRunning in 2.5 s. Example: during a run
    /// from the start IsReverse is false, so the batsman heads back to m_StartPos and IsReverse
    /// becomes true. StopRunning then flips it back to false, which leaves the next run starting
    /// from the starting end again.
    /// </summary>
    public void CancelRun()
    {
        isRunCancel = true;
        cancelBtn.interactable = false;
        m_Animator.SetInteger("iState", 15);
        Vector3 vel;

        if (IsRunning && !IsReverse)
        {
            transform.eulerAngles = new Vector3(0f, 360f, 0f);
            vel = (m_StartPos - transform.position).normalized * 9;
            rb.velocity = vel;
            Invoke("StopRunning", 2.5f);
        }
        else if (IsReverse)
        {
            transform.eulerAngles = new Vector3(0f, 180f, 0f);
            Vector3 runDest = opponentBatsman.m_StartPos;
            runDest.x -= 3;
            vel = (runDest - transform.position).normalized * 9;
            rb.velocity = vel;
            Invoke("StopRunning", 2.5f);
        }
        IsReverse = !IsReverse;
        PlayBatsmanCancelRunningSound();
    }
    #endregion

    #region Batsman Balls
    /// <summary>
    /// Counts a ball faced for the striker only when count is true.
    /// </summary>
    public void BatsmanBallManager(bool count)
    {
        if (count)
        {
            if (currentPlayer == BatsmanPlayer.Player1)
            {
                Player1Balls += 1;
            }
            else
            {
                Player2Balls += 1;

            }
        }
    }
    #endregion

    public void StopRun()
    {
        CanRun = false;
    }

    #region AnimationControl
    public void AnimSpeed(float speed)
    {
        m_Animator.speed = speed;
    }

    public float GetAnimSpeed()
    {
        return m_Animator.speed;
    }
    #endregion 

    #region Getting Next Batsman
    /// <summary>
    /// Moves to the next batsman. Example: with a stored value of 2, iBat goes from 2 to 3 and
    /// wraps to 1. With 5 it wraps when it reaches 4, and other values never wrap.
    /// </summary>
    public void GetNextBatsman()
    {
        FindObjectOfType<BatsmanSide>().SetSide();

        iBat++;
        if (gameOvers == 2)
        {
            if (iBat >= 3)
            {
                iBat = 1;
            }
        }
        else if (gameOvers == 5)
        {
            if (iBat >= 4)
            {
                iBat = 1;
            }
        }
        Debug.Log("Value of iBat set to " + iBat);
        // When the bowler is AI, the batting side is human. The game then pauses with timeScale 0
        // and shows the next name from players before calling GameManager.SetNextBatsman.
        // Otherwise the AI's next name from players2 goes straight into the striker's slot.
        if (AIManager.instance.IsBowlerAI)
        {
            Debug.Log("Value of variable to next batsman when aiBowler: " + iBat);
            print("Setting Player batsman name");
            Time.timeScale = 0;
            GameManager.instance.nextBatsmanName.text = SquadManager.instance.players[iBat].Name;
            Debug.Log("Wicket Player Name check " + SquadManager.instance.players[iBat].Name);
            Debug.Log("Bat = 0 Ball = 1 ::" + type);
            Debug.Log("NameBatsman : " + GameManager.instance.nextBatsmanName.text);
            GameManager.instance.SetNextBatsman();
            Debug.Log("NextBatsmanPanel set to T");

        }
        else
        {
            print("Setting AI batsman name: iBatValue: when notAIBowler" + iBat);
            Debug.Log("The value for ai batsman variable " + iBat);

            if (currentPlayer == BatsmanPlayer.Player1)
            {
                Player1Name = SquadManager.instance.players2[iBat].Name;
            }
            else
            {
                Player2Name = SquadManager.instance.players2[iBat].Name;
            }
            GetStrikerBatsman();
        }
    }
    #endregion

    /// <summary>
    /// Writes the name of players[iBat] into the striker's slot and refreshes OnStrikeBatsman.
    /// </summary>
    public void SetNextPlayerName()
    {
        Debug.Log("Value of Ibat: " + iBat);
        Debug.Log("Value of iBat in SetNextPlayerName: " + iBat);
        string name = SquadManager.instance.players[iBat].Name;
        if (currentPlayer == BatsmanPlayer.Player1)
        {
            Player1Name = name;
            Debug.Log("Player1Name:SetNextPlayerName:  " + Player1Name);
        }
        else
        {
            Player2Name = name;
            Debug.Log("Player2Name:SetNextPlayerName:  " + Player2Name);
        }
        Debug.Log("Value of iBat at SetNextPlayerName:  " + iBat);
        GetStrikerBatsman();
    }
    #region SettingNewPlayer
    public void SetNextPlayerName(string name)
    {
        print("SetNextPlayerName: " + name);
        // Changes a name only when the panel text is not null. Otherwise it logs a prompt and
        // leaves both names as they are.
        if (GameManager.instance.nextBatsmanName.text != null)
        {
            if (currentPlayer == BatsmanPlayer.Player1)
            {
                Player1Name = name;
                Debug.Log("Player Name" + name);
            }
            else
            {
                Player2Name = name;
                Debug.Log("Player 2 Name" + name);
            }
            GetStrikerBatsman();
        }
        else
        {
            print("Please Enter name for next batsman");
        }
    }
    #endregion

    /// <summary>
    /// Keeps OnStrikeBatsman in step with currentPlayer. ChangeBatsman and both SetNextPlayerName
    /// overloads call it after their changes.
    /// </summary>
    public void GetStrikerBatsman()
    {
        if (currentPlayer == BatsmanPlayer.Player1)
        {
            OnStrikeBatsman = Player1Name;
        }
        else
        {
            OnStrikeBatsman = Player2Name;
        }
    }

    #region ChangingBatsman

    public void ChangeBatsman()
    {
        if (currentPlayer == BatsmanPlayer.Player1)
        {
            currentPlayer = BatsmanPlayer.Player2;
        }
        else
        {
            currentPlayer = BatsmanPlayer.Player1;
        }
        GetStrikerBatsman();
    }
    #endregion


    #region Predefined Functions

    public void OnInningChange()
    {
        // With AI batting, the opening pair is the first two entries of players2.
        if (AIManager.instance.IsBattingAI)
        {
            Player1Name = SquadManager.instance.players2[0].Name;
            Player2Name = SquadManager.instance.players2[1].Name;
        }
        else
        {
            print("Set Player name");
        }
    }

    /// <summary>
    /// Sends position, rotation and iState in that order. The receiver reads them back in the same
    /// order and applies them at once, without the easing Ball uses.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(this.transform.position);
            stream.SendNext(this.transform.rotation);
            stream.SendNext(m_Animator.GetInteger("iState"));
        }
        else
        {
            transform.position = (Vector3)stream.ReceiveNext();
            transform.rotation = (Quaternion)stream.ReceiveNext();
            m_Animator.SetInteger("iState", (int)stream.ReceiveNext());
        }
    }
    #endregion

    #region Sound

    private void PlayRunningSound()
    {
        // Looks up the SoundManager in the scene on every call.
        FindObjectOfType<SoundManager>().PlayBatsmanRunningSound();
    }
    private void StopRunningSound()
    {
        FindObjectOfType<SoundManager>().StopBatsmanRunningSound();
    }

    private void PlayBatsmanCancelRunningSound()
    {
        FindObjectOfType<SoundManager>().PlayBatsmanCancelRunningSound();
    }
    #endregion

    void ResetTransform()
    {
        batsmanSideScript.SetDirectionWiseTransform();

    }
}
