/*
 * Moves a target marker, this object's own transform, over a 3x3 grid of pitch zones and snaps it
 * to a point in the zone it lands in, recording that zone in slicePosition. A human bowler drags
 * it with the mouse while Fire1 is held, and release snaps it through GetSlicePosition. AI code
 * places it through AIRandomBowlPosition or SetToRandomPosition. In multiplayer the bowling side
 * owns the PhotonView and streams the grid indices and position, which the other side re-snaps.
 * Yorker mode pins or leaves the marker until a single ResetYorker runs 7 s later.
 */
using System.Collections.Generic;
using UnityEngine;

public class BowlerThrowPositionMovement : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Awake; with several instances the last one to wake is the one
    /// other code reaches.
    /// </summary>
    public static BowlerThrowPositionMovement instance;
    private float StartX;

    private float StartZ;

    private float StartY;

    private float tempH;

    private float tempV;

    private float dragValue;

    /// <summary>
    /// Column (IndX) and row (IndY) of the marker's grid cell; SetToRandomPosition picks a new cell
    /// that differs from this one on both axes, and the pair is streamed over the network.
    /// </summary>
    private struct CurrentPosIndex
    {
        public int IndX;

        public int IndY;

        public void setIndex(int x, int y)
        {
            IndX = x;
            IndY = y;
            Debug.Log("CurrentPosIndex: x: " + x + " y: " + y); 
        }
    }

    /// <summary>
    /// Gates all mouse handling in Update; with it false, only the AI, network and invoked methods
    /// move the marker.
    /// </summary>
    public bool m_IsBowlerControlActivate;

    public bool isYorker; 

    public int Xi;

    public int Yi;

    public Vector3 yorkerPos; 

    private int timesCalled;

    private Vector3 mousePos;

    private Vector3 tempMousePos;

    public List<Transform> throwPos;

    /// <summary>
    /// While true, dragging does not move the marker even though IsDragging may be set.
    /// </summary>
    public bool isChanging;

    /// <summary>
    /// ResetYorker moves the marker only while this is false, then sets it; Update clears it every
    /// frame a fast bowler's yorker is pinned, so each such yorker gets one random reposition.
    /// </summary>
    public bool oneTime;

    public BallCollector_Controller script;

    private Transform posArray;

    private CurrentPosIndex currentPos;

    private int currentPitchPoint;

    /// <summary>
    /// Counts how many times a row index of 2 was drawn; once it reaches 4, SetToRandomPosition
    /// keeps redrawing until the row is not 2.
    /// </summary>
    private int wideBall;

    public SlicePosition slicePosition;

    public bool IsDragging { get; set; }

    /// <summary>
    /// Same transform that GetSlicePosition writes, so snapping reads and overwrites one position.
    /// </summary>
    public Transform BowlerThrowPosition => transform;

    private void Awake()
    {
        instance = this;
        StartX = transform.position.x;
        StartY = transform.position.y;
        StartZ = transform.position.z;
        isYorker = false; 
    }

    private void Start()
    {
        dragValue = 1f;
        // Replaces any inspector-assigned value with the component found on this same GameObject.
        script = GetComponent<BallCollector_Controller>();
        // Ownership goes to whichever peer is bowling: the master when the server bowls, the local
        // player when the client bowls. The owner is the side whose OnPhotonSerializeView writes.
        if (MatchTypeSelection.instance.matchType == MatchType.MultiPlayer)
        {
            if (PhotonNetwork.isMasterClient && RotateCoin.instance.serverBowling)
            {
                GetComponent<PhotonView>().TransferOwnership(PhotonNetwork.masterClient.ID);
                Debug.Log("Inside Photon Network");
            }
            else if (!PhotonNetwork.isMasterClient && RotateCoin.instance.clientBowling)
            {
                GetComponent<PhotonView>().TransferOwnership(PhotonNetwork.player.ID);
                Debug.Log("Outside Photon Network");
            }
        }
    }

    private void Update()
    {
        if (m_IsBowlerControlActivate && !AIManager.instance.IsBowlerAI)
        {
            Debug.Log("Player Control: " + m_IsBowlerControlActivate);
            Debug.Log("To refine");
            if (Input.GetButtonDown("Fire1"))
            {
                // A press during a yorker never starts a drag, so the yorker position cannot be
                // moved by hand.
                if (!isYorker)
                {
                    IsDragging = true;
                    tempH = 0f;
                    tempV = 0f;
                }
                else
                {
                    IsDragging = false;
                }
            }

            // let go: the marker settles in the zone it was dragged to
            if (Input.GetButtonUp("Fire1"))
            {
                IsDragging = false;
                GetSlicePosition();
            }

            // Runs every frame while the flag is set, so GetSlicePosition is called repeatedly;
            // its IsInvoking check keeps only one ResetYorker pending.
            if (isYorker)
            {
                if (FindObjectOfType<ActiveBowler>().GetComponent<Bowler>().currentBowler == BowlerType.FastBowler)
                {
                    oneTime = false;
                    transform.position = yorkerPos;
                    Debug.Log("PositionYorker: " + transform.position);
                }
                else if (!IsInvoking("ResetYorker"))
                {
                    // once a yorker: in its first frame, before GetSlicePosition queues the yorker's reset
                    Invoke("GooglyBall", 2f);
                }
                GetSlicePosition();
            }
            else if (IsDragging && !isChanging)
            {
                float mouseAxisX = Input.GetAxis("Mouse X");
                float mouseAxisY = Input.GetAxis("Mouse Y");
                // Raw mouse-axis deltas are added as world units on x and z, then clamped.
                // Example: x at 46.3 plus an axis value of 0.5 gives 46.8, which clamps to 46.5; y
                // is forced to -13.5.
                transform.position += new Vector3(mouseAxisX, 0, mouseAxisY);
                // The clamp allows x from 40.5, but the grid starts at 41. A release between 40.5
                // and 41 matches no zone in GetSlicePosition, so the marker stays where it is and
                // slicePosition keeps its previous value.
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, 40.5f, 46.5f), -13.5f, Mathf.Clamp(transform.position.z, 51f, 59f));
            }

        }

    }

    public void SetPosition(int index)
    {
        // Copies the posArray transform's position and then snaps it to a zone.
        transform.position = posArray.position;
        GetSlicePosition();
        Debug.Log("PositionofBall: " + transform.position + " at int: " + index);
        Debug.Log("Check for transform position with the ai bowler");
    }

    private int GetCurrentPitchIndex()
    {
        Debug.Log("giving current pitch index");
        return 0;
    }

    /// <summary>
    /// Keeps the current y and takes x and z from the caller. It flags the AI position as chosen on
    /// the Bowler before snapping, so slicePosition is already set when the flag is read.
    /// </summary>
    public void AIRandomBowlPosition(float x, float z)
    {
        timesCalled++;
        transform.position = new Vector3(x, transform.position.y, z);
        Bowler.instance.isAIBowlPosSelected = true;
        GetSlicePosition();
    }

    /// <summary>
    /// The writer sends IndX, IndY and position in that order, and the reader must read back in the
    /// same order with matching casts.
    /// </summary>
    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(currentPos.IndX);
            stream.SendNext(currentPos.IndY);
            stream.SendNext(transform.position);
            Debug.Log("Phooottton (" + stream + ") : " + info);
        }
        else
        {
            currentPos.IndX = (int)stream.ReceiveNext();
            currentPos.IndY = (int)stream.ReceiveNext();
            transform.position = (Vector3)stream.ReceiveNext();
            Debug.Log("Receive");
            // The receiver re-derives slicePosition locally from the streamed position, since the
            // zone itself is not sent.
            GetSlicePosition();
        }
    }

    /// <summary>
    /// The grid has columns at x 41–42.5 (Left), 42.5–44 (Middle) and 44–46.5 (Right), and rows at
    /// z 51–53.6 (Short), 53.6–56.3 (Good) and 56.3–59 (Full). Shared edges go to the first branch
    /// tested, so x 42.5 counts as Left. Example: (43.0, 55.0) is GoodMiddle and snaps to (43.25,
    /// y, 54.9).
    /// </summary>
    public void GetSlicePosition()
    {
        float x = BowlerThrowPosition.position.x;
        float z = BowlerThrowPosition.position.z;
        // y is carried over, so snapping changes only x and z.
        float y = transform.position.y;

        // In yorker mode no snapping happens; this only schedules the single ResetYorker 7 s out.
        if (isYorker) {
            if (!IsInvoking("ResetYorker"))
                Invoke("ResetYorker", 7); 
        }
        else if (x >= 41f && x <= 42.5f && z >= 51f && z <= 53.6f)
        {
            transform.position = new Vector3(41.75f, y, 52.3f);
            slicePosition = SlicePosition.ShortLeft;
        }
        else if (x >= 42.5f && x <= 44f && z >= 51f && z <= 53.6f)
        {
            transform.position = new Vector3(43.25f, y, 52.3f);
            slicePosition = SlicePosition.ShortMiddle;
        }
        else if (x >= 44f && x <= 46.5f && z >= 51f && z <= 53.6f)
        {
            transform.position = new Vector3(45.75f, y, 52.3f);
            slicePosition = SlicePosition.ShortRight;
        }
        else if (x >= 41f && x <= 42.5f && z >= 53.6f && z <= 56.3f)
        {
            transform.position = new Vector3(41.75f, y, 54.9f);
            slicePosition = SlicePosition.GoodLeft;
        }
        else if (x >= 42.5f && x <= 44f && z >= 53.6f && z <= 56.3f)
        {
            transform.position = new Vector3(43.25f, y, 54.9f);
            slicePosition = SlicePosition.GoodMiddle; 
        }
        else if (x >= 44f && x <= 46.5f && z >= 53.6f && z <= 56.3f)
        {
            transform.position = new Vector3(45.25f, y, 54.9f);
            slicePosition = SlicePosition.GoodRight; 
        }
        else if (x >= 41f && x <= 42.5f && z >= 56.3f && z <= 59f)
        {
            transform.position = new Vector3(41.75f, y, 57.6f);
            slicePosition = SlicePosition.FullLeft;
        }
        else if (x >= 42.5f && x <= 44f && z >= 56.3f && z <= 59f)
        {
            transform.position = new Vector3(43.75f, y, 57.6f);
            slicePosition = SlicePosition.FullMiddle;
        }
        else if (x >= 44f && x <= 46.5f && z >= 56.3f && z <= 59f)
        {
            transform.position = new Vector3(45.25f, y, 57.6f);
            slicePosition = SlicePosition.FullRight;
        }

        int randomNumberX = UnityEngine.Random.Range(41, 48);
        int randomNumberZ = UnityEngine.Random.Range(51, 57);
    }

    /// <summary>
    /// Draws `random` once in 0–5 (the int upper bound is exclusive), so row 2 is possible only
    /// when it equals 2, a 1-in-6 chance per call.
    /// </summary>
    public void SetToRandomPosition()
    {
        int random = Random.Range(0, 6);
        do
        {
            Xi = UnityEngine.Random.Range(0, 3);
            if (random == 2)
            {
                Yi = UnityEngine.Random.Range(0, 3);
            }
            else
            {
                Yi = UnityEngine.Random.Range(0, 2);
            }
            if (Yi == 2)
            {
                wideBall++;
            }
        }
        while (wideBall >= 4 && Yi == 2 || Xi == currentPos.IndX || Yi == currentPos.IndY);

        Debug.Log("Bowler to throw to random position");
        // Only the stored index changes here; GetSlicePosition still snaps from the transform's
        // current position.
        currentPos.setIndex(Xi, Yi);
        GetSlicePosition();
    }

    public void YorkerBall() {
        // Update then takes its yorker branch every frame until ResetYorker clears the flag.
        isYorker = true; 
    }

    private void ResetYorker()
    {
        isYorker = false;
        if (!oneTime) {
            oneTime = true;
            // Picks a point inside the inner part of the grid: x 41.5–46 and z 51.5–57.5, at drag
            // height -13.5.
            transform.position = new Vector3(Random.Range(41.5f, 46f), -13.5f, Random.Range(51.5f, 57.5f));
            Debug.Log("!Yorker " + transform.position);
        }
    }

    /// <summary>
    /// Mirrors the delivery direction: FullLeft and FullRight swap, Left and Right swap, and any
    /// other index becomes Right.
    /// </summary>
    private void GooglyBall() {

        if (BowlerDirectionPower.instance.directionIndex == DirectionIndex.FullLeft) {
            //change the direction index to full right
			Debug.Log("Full Left -> Full right");
            BowlerDirectionPower.instance.ChangeDirections(DirectionIndex.FullRight);
        }
		else if (BowlerDirectionPower.instance.directionIndex == DirectionIndex.FullRight) {
			//else change the direction index to full left
			Debug.Log("Full Right -> Full Left");
			BowlerDirectionPower.instance.ChangeDirections(DirectionIndex.FullLeft);

		}
		else if (BowlerDirectionPower.instance.directionIndex == DirectionIndex.Right) {
			//else change the direction index to left
			Debug.Log("Right -> Left");
			BowlerDirectionPower.instance.ChangeDirections(DirectionIndex.Left);
		}

		else if (BowlerDirectionPower.instance.directionIndex == DirectionIndex.Left) {
			//else change the direction index to Right
			Debug.Log("Left -> Right");
			BowlerDirectionPower.instance.ChangeDirections(DirectionIndex.Right);
		}
		else {
			//else change the direction index to Right
			Debug.Log("Full Left -> Full Right");
			BowlerDirectionPower.instance.ChangeDirections(DirectionIndex.Right);
		}
    }
}
