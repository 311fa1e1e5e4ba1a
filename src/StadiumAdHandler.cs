/*
 * Downloads an image from adImageUrl at start and applies it as the main texture of the stadium
 * boundary's material; ChangeTextureTo swaps it to another URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StadiumAdHandler : MonoBehaviour
{
    public GameObject stadiumBoundaryObject;
    public string adImageUrl;

    // Start is called before the first frame update
    void Start()
    {
        ChangeTextureTo(adImageUrl);
    }

    public void ChangeTextureTo(string url)
    {
        StartCoroutine(ChangeTextureCoroutine(url));
    }

    IEnumerator ChangeTextureCoroutine(string url)
    {
        WWW www = new WWW(url);

        yield return www;

        stadiumBoundaryObject.GetComponent<MeshRenderer>().material.mainTexture = www.texture;
    }
}
