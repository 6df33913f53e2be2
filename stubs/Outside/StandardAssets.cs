// Stand-in for Unity's Standard Assets (cross-platform input, image effects, cameras), which
// can't be had here: only what the game's scripts call.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        // The virtual axes are the engine stand-in's input axes, which the host sets.
        public static float GetAxis(string name)
        {
            return Input.GetAxis(name);
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    // The camera blur: only its enabled flag is used; nothing is drawn here.
    public class BlurOptimized : MonoBehaviour
    {
    }
}

namespace UnityStandardAssets.Cameras
{
    // The automatic follow camera: a field type only.
    public class AutoCam : MonoBehaviour
    {
    }
}
