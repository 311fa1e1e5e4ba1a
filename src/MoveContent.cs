/*
 * Shifts this object's world position vertically by the given amount, and negative values move it
 * down.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveContent : MonoBehaviour
{
	public MoveContent()
    {

    }
	public void MoveContentPane(float value)
    {
		Vector3 temp = transform.position;
		temp.y += value;
		transform.position = temp;
    }


}
