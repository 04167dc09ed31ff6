// Stand-in for the Standard Assets image effect UnityStandardAssets.ImageEffects.BlurOptimized: a camera Behaviour that keeps its enabled flag and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }
}
