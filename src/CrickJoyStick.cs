/*
 * A shot joystick reached through a static instance. The first pointer down is tracked, and each
 * frame its drag direction from the press point becomes a signed angle. Releasing it stores that
 * angle in lastAngle and asks ShowShots for a shot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CrickJoyStick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	private Image jsContainer;
	public static CrickJoyStick instance;
	public Vector3 InputDirection;
	private int pointerID;
	private Vector2 originPos;
	private Vector2 direction;
	private bool touch;
	private float angle;
	public float lastAngle;


	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		jsContainer = GetComponent<Image>();
		InputDirection = Vector3.zero;
		touch = false;
		direction = Vector2.right;
	}

	private void Update()
	{
		Joystick();
	}


	public void OnDrag(PointerEventData ped)
	{
		Vector2 pos = Vector2.zero;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(jsContainer.rectTransform, ped.position, ped.pressEventCamera, out pos);

		pos.x = pos.x / jsContainer.rectTransform.sizeDelta.x;
		pos.y = pos.y / jsContainer.rectTransform.sizeDelta.y;

		float x = (jsContainer.rectTransform.pivot.x == 1f) ? pos.x * 2 + 1 : pos.x * 2 - 1;
		float y = (jsContainer.rectTransform.pivot.y == 1f) ? pos.y * 2 + 1 : pos.y * 2 - 1;

		InputDirection = new Vector3(x, y, 0);
		InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

		// Only the tracked pointer steers the angle, while any other finger still changes
		// InputDirection.
		if (ped.pointerId == pointerID)
		{
			Vector2 pos1 = ped.position;
			direction = (pos1 - originPos).normalized;
		}

	}

	public void OnPointerDown(PointerEventData ped)
	{
		if (!touch)
		{
			touch = true;
			originPos = ped.position;
			pointerID = ped.pointerId;
		}
		OnDrag(ped);
	}

	public void OnPointerUp(PointerEventData ped)
	{
		// Saved before the pointer check, so any release copies the angle last computed in Update.
		lastAngle = angle;
		if (ped.pointerId == pointerID)
		{
			touch = false;
			ShowShots.instance.GetShot();
		}
		InputDirection = Vector3.zero;
	}


	public void Joystick()
	{
		if (touch)
		{
			// Vector2.Angle is unsigned, from 0 to 180, and downward drags are negated, so a drag
			// straight down gives -90.
			angle = Vector2.Angle(direction, Vector2.right);
			if (direction.y < 0f)
			{
				angle = -angle;
			}
		}
	}
}
