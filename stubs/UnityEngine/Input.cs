// Stand-in for Unity's Input (UnityEngine): key presses injected by EngineHost.PressKey, each down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // Keys pressed before a frame are down during that frame only.
        internal static void Frame(bool begin)
        {
            down.Clear();
            if (begin) down.UnionWith(pressed);
            pressed.Clear();
        }
    }
}
