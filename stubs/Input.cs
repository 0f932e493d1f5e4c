// Stand-in for Unity's keyboard input (UnityEngine.Input) and a small replacement for the Standard
// Assets' CrossPlatformInputManager: virtual buttons that the host presses and releases between
// frames. Held while down; Down and Up are true only in the frame that follows the press or release.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space, LeftArrow, RightArrow }

    internal class ButtonStates
    {
        readonly Dictionary<string, (bool held, int down, int up)> states = new Dictionary<string, (bool, int, int)>();

        (bool held, int down, int up) Get(string name) => states.TryGetValue(name, out var s) ? s : (false, -1, -1);

        public void Set(string name, bool held)
        {
            var s = Get(name);
            if (s.held == held) return;
            states[name] = held ? (true, Time.frameCount + 1, s.up) : (false, s.down, Time.frameCount + 1);
        }
        public bool Held(string name) => Get(name).held;
        public bool Down(string name) => Get(name).down == Time.frameCount;
        public bool Up(string name) => Get(name).up == Time.frameCount;
    }

    public static class Input
    {
        static readonly ButtonStates keys = new ButtonStates();

        /// <summary>For the host: presses or releases a key before the next frame.</summary>
        public static void SetKey(KeyCode key, bool down) => keys.Set(key.ToString(), down);

        public static bool GetKey(KeyCode key) => keys.Held(key.ToString());
        public static bool GetKeyDown(KeyCode key) => keys.Down(key.ToString());
        public static bool GetKeyUp(KeyCode key) => keys.Up(key.ToString());

        public static float GetAxisRaw(string axisName)
            => axisName == "Horizontal" ? (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0) : 0;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;

    public static class CrossPlatformInputManager
    {
        static readonly ButtonStates buttons = new ButtonStates();

        public static void SetButtonDown(string name) => buttons.Set(name, true);
        public static void SetButtonUp(string name) => buttons.Set(name, false);

        public static bool GetButton(string name) => buttons.Held(name);
        public static bool GetButtonDown(string name) => buttons.Down(name);
        public static bool GetButtonUp(string name) => buttons.Up(name);
    }
}
