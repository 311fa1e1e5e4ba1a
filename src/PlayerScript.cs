/*
 * Fills a player row's number, name and style text and picks a sprite for the type icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
	public GameObject playerNumber;
	public GameObject playerName;
	public GameObject playerStyle;
	public GameObject playerType;

	public Sprite bowl;
	public Sprite bat;
	public Sprite both;

	public Image imageType;

	void Awake()
	{
		// Replaces any inspector value with this object's own Image.
		imageType = GetComponent<Image>();//as reference for image
	}

	public void SetPlayer(string num, string name, string style, string type)
	{
		playerName.GetComponent<Text>().text = name;
		playerNumber.GetComponent<Text>().text = num;
		playerStyle.GetComponent<Text>().text = style;
		// Only "bowl", "bat" and "both" set a sprite, and any other type leaves the icon
		// unchanged.
		if (type == "bowl") {
			playerType.GetComponent<Image>().sprite = bowl;
		}
		if (type == "bat") {
			playerType.GetComponent<Image>().sprite = bat;
		}
		if (type == "both") {
			playerType.GetComponent<Image>().sprite = both;
		}
		
	}

}
