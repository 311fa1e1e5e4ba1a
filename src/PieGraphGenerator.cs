using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a three-slice pie from the stored tie, won and lost counts. Each slice is a radial-filled
/// Image, rotated to start where the previous slice ended.
/// </summary>
public class PieGraphGenerator : MonoBehaviour
{
    public GameObject piePartPrefab;
    public Color[] piePartColors;

    int[] pieVals = new int[3];
    string[] pieText = { "Tie", "Won", "Lost" };

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(GeneratePieGraphCoroutine());
    }

    IEnumerator GeneratePieGraphCoroutine()
    {
        // This half-second wait matches the one StatsSceneManager uses after LoadPlayerInfo before
        // it reads the same keys.
        yield return new WaitForSeconds(0.5f);

        pieVals[0] = PlayerPrefs.GetInt("TiedMatches");
        pieVals[1] = PlayerPrefs.GetInt("WonMatches");
        pieVals[2] = PlayerPrefs.GetInt("LostMatches");

        GeneratePieGraph();
    }

    /// <summary>
    /// Generates the pie graph, using the values from the member variable
    /// and populates the pie graph.
    /// </summary>
    private void GeneratePieGraph()
    {
        int totalMatches = PlayerPrefs.GetInt("Matches");

        float angleFromOrigin = 0;

        for (int i = 0; i < pieVals.Length; i++)
        {
            GameObject pieInstance = Instantiate(piePartPrefab);

            Image pieInstanceImage = pieInstance.GetComponent<Image>();

            pieInstance.transform.SetParent(transform, false);
            // Each new slice is drawn behind the slices created before it.
            pieInstance.transform.SetAsFirstSibling();

            // division by zero takes place if no matches - so we should do some null checking here
            pieInstanceImage.fillAmount = 
                totalMatches == 0
                ? 0 : (float)pieVals[i] / (float)totalMatches;

            
            // piePartColors needs at least three entries, in the same order as pieVals (tie, won,
            // lost).
            pieInstanceImage.color = piePartColors[i];

            pieInstance.transform.localRotation = Quaternion.Euler(0, 0, angleFromOrigin);
            // Each slice starts this many degrees clockwise from the previous one. With 10 matches
            // of which 5 were tied, the tie slice fills 0.5 and the won slice starts at -180.
            angleFromOrigin -= pieInstanceImage.fillAmount * 360;
        }
    }

}
