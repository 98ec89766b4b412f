// Stand-in for the Standard Assets' CrossPlatformInputManager (outside code): virtual axes by name,
// set by the on-screen joysticks and read by the scripts.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The value last set for the axis, 0 before.</summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;

        /// <summary>What an on-screen joystick does while it is held.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
