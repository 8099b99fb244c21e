// Stand-in for the standard assets' CrossPlatformInputManager: the virtual buttons that the
// on-screen controls press and the scripts read. The host presses them with SetButtonDown/SetButtonUp.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        const int Held = -1;

        /// <summary>Each button that was pressed: Held, or the frame in which its release is read.</summary>
        internal static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();

        public static void SetButtonDown(string name) => buttons[name] = Held;
        public static void SetButtonUp(string name) => buttons[name] = Time.frameCount + 1;

        /// <summary>True while the button is held.</summary>
        public static bool GetButton(string name) => buttons.TryGetValue(name, out var frame) && frame == Held;

        /// <summary>True in the one frame after the button is let go.</summary>
        public static bool GetButtonUp(string name) => buttons.TryGetValue(name, out var frame) && frame == Time.frameCount;
    }
}
