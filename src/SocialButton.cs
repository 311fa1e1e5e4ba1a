/*
 * Empty component: it has no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialButton : MonoBehaviour 
{

}
