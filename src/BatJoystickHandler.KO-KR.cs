using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VJHandler : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{

	public Image jsContainer;
	public Image joystick;
	public Vector3 InputDirection;
	[Header("Images")]
	public Image imgBg;
	public Image imgFg;
	[Header("Sprites")]
	public Sprite sprFgStill;
	public Sprite sprBgStill;
	public Sprite sprBgDefault;
	public Sprite sprFgDefault;

	private void Start()
	{
		InputDirection = Vector3.zero;
		imgBg.sprite = sprBgStill;
		imgFg.sprite = sprFgStill;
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

		// Move Joystick

		joystick.rectTransform.anchoredPosition = new Vector3(InputDirection.x * (jsContainer.rectTransform.sizeDelta.x / 6), InputDirection.y * jsContainer.rectTransform.sizeDelta.y / 6);

		//  Get the angle between joystick pos and 0,0 reference pos and rotate both fg & bg images
		float ang = Vector2.Angle(Vector2.right, new Vector2(InputDirection.x, InputDirection.y) - Vector2.zero);
		ang = (InputDirection.y > 0) ? ang : -ang;
		imgFg.transform.localRotation = Quaternion.Euler(0, 0, ang);
		// round the angle in step of 30 for rotating the Bg image
		ang = (ang > 0) ? (int)((ang + 15) / 30) * 30 : (int)((ang - 15) / 30) * 30;
		imgBg.transform.localRotation = Quaternion.Euler(0, 0, ang);

	}

	public void OnPointerDown(PointerEventData ped)
	{
		imgBg.sprite = sprBgDefault;
		imgFg.sprite = sprFgDefault;
		OnDrag(ped);
	}

	public void OnPointerUp(PointerEventData ped)
	{
		joystick.rectTransform.anchoredPosition = Vector3.zero;
		imgBg.transform.localRotation = Quaternion.Euler(0, 0, 0);
		imgFg.transform.localRotation = Quaternion.Euler(0, 0, 0);
		imgBg.sprite = sprBgStill;
		imgFg.sprite = sprFgStill;
	}
}
