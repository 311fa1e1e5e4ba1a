/*
 * Throws a ball on an arc that peaks h units above its start and lands on a target found at Start:
 * the ball collector if one exists, otherwise the bowler throw position. Launch turns on gravity
 * and sets the ball's starting velocity.
 */
using UnityEngine;

public class BallLauncher : MonoBehaviour
{
	public Rigidbody ball;
	public Transform target;
    public float gravity;
    public bool debugPath;

	public float h = 20;

    private void Awake()
    {
        // Replaces the inspector value, because the square roots below need negative gravity.
        gravity = -20;
    }
    void Start()
	{
		ball.useGravity = false;
        if (FindObjectOfType<BallCollector_Controller>() != null)
        {
            target = FindObjectOfType<BallCollector_Controller>().transform;
        }
        else
        {
            target = FindObjectOfType<BowlerThrowPositionMovement>().transform;
        }
	}

	public void Launch()
	{
		Physics.gravity = Vector3.up * gravity;
		ball.useGravity = true;
		ball.velocity = CalculateLaunchData().initialVelocity;
    }

	LaunchData CalculateLaunchData()
	{
		float displacementY = target.position.y - ball.position.y;
		Vector3 displacementXZ = new Vector3(target.position.x - ball.position.x, 0, target.position.z - ball.position.z);
		// Rise time to the apex plus fall time to the target, so displacementY must stay below h.
		// With gravity -20, h 20 and a level target, both roots are about 1.41 and time is about
		// 2.83.
		float time =  Mathf.Sqrt(-2 * h / gravity) + Mathf.Sqrt(2 * (displacementY - h) / gravity);
		Vector3 velocityY = Vector3.up * Mathf.Sqrt(-2 * gravity * h);
		Vector3 velocityXZ = displacementXZ / time;

		return new LaunchData(velocityXZ + velocityY * -Mathf.Sign(gravity), time);
	}

	struct LaunchData
	{
		public readonly Vector3 initialVelocity;
		public readonly float timeToTarget;

		public LaunchData(Vector3 initialVelocity, float timeToTarget)
		{
			this.initialVelocity = initialVelocity;
			this.timeToTarget = timeToTarget;
		}

	}
}
