// Stands in for the ProgressBar asset's ProgressBar.ProgressBarBehaviour (an inspector reference only; no member is used).
using UnityEngine;

namespace ProgressBar
{
    public class ProgressBarBehaviour : MonoBehaviour
    {
    }
}
