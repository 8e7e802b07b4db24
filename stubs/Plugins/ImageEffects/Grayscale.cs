// Stand-in for Unity's standard image effects (UnityStandardAssets.ImageEffects.Grayscale): nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Grayscale : MonoBehaviour
    {
    }
}
