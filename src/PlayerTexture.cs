using UnityEngine;

// The textures of one player model, one per team colour.
[System.Serializable]
public class PlayerTexture
{
    public Texture black;
    public Texture blue;
    public Texture blueYellow;
    public Texture green;
    public Texture red;
}
