/*
 * Shows a signed prize amount after a match and hides it again, and a win also reveals the trophy
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrizeTextHandler : MonoBehaviour
{
    public Text prizeText;
    public GameObject trophyImage;
    void Start() {
    }

    public void SetPrizeText(int score)
    {
        Debug.Log("Win time Coin:"+ PlayerPrefs.GetInt("Coin"));
        prizeText.enabled = true;
        // A score of 50 shows "+50", and both setters log the saved Coin value.
        prizeText.text = "+" + score.ToString();
        trophyImage.SetActive(true);
    }

    public void DeductPrizeText(int score)
    {
        Debug.Log("Loss time Coin:" + PlayerPrefs.GetInt("Coin"));
        prizeText.enabled = true;
        prizeText.text = "-" + score.ToString();
    }

    public void DisablePrizeText()
	{
        prizeText.enabled = false;
	}
}
