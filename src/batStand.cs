/*
 * Picks a random batting side at start and passes it to the shot handler and the wide-collider
 * manager. It then places, faces and mirrors the batsman for that side and enables the bowler
 * throw position.
 */
using UnityEngine;

public class BatsmanSide : MonoBehaviour
{

    public BatsmanDirection direction;
    public GameObject bowlerThrowPos;

    Vector3 rightyPos = new Vector3(44.26f,  -13.16f, 58.04f );
    Vector3 leftyPos = new Vector3(41.22f, -13.16f, 58.04f);

    public void Start()
    {
        SetSide();
        print("Batsman Direction : " + direction);
    }

    public void SetSide()
    {
        // The integer form of Range excludes its upper bound, so this yields 0 or 1, which map to
        // Right and Left by enum order.
        direction = (BatsmanDirection)Random.Range(0, 2);
        FindObjectOfType<BatsmanShotHandler>().batsmanSide = direction;
        print("batsmanSide set to : " + direction);
        WideColliderManager wcManager = FindObjectOfType<WideColliderManager>();
        wcManager.batsmanSide = direction;
        // Called after batsmanSide is assigned, so it sees the new side.
        wcManager.InitWideColliders();

        SetDirectionWiseTransform();
    }

    public void SetDirectionWiseTransform()
    {
        transform.position = direction == BatsmanDirection.Right ? rightyPos : leftyPos;

        transform.eulerAngles = new Vector3(0, -90, 0);

        print("Batsman Position : " + transform.localPosition);
        // A left-handed batsman gets a z-mirrored scale of (1, 1, -1).
        transform.localScale = direction == BatsmanDirection.Right ? Vector3.one : new Vector3(1, 1, -1);

        bowlerThrowPos.SetActive(true);
        print("Ball Collector gameObject enabled");
    }

}

public enum BatsmanDirection
{
    Right, Left
}
