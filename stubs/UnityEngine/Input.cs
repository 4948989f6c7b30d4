// Stand-in for Unity's UnityEngine.Input: keys pressed through EngineHost.PressKey are down during the
// next frame. There is no touch screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> _Pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _Down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => _Down.Contains(key);
        public static bool anyKey => _Down.Count > 0;

        internal static void Press(KeyCode key) { _Pressed.Add(key); }

        internal static void BeginFrame()
        {
            _Down.UnionWith(_Pressed);
            _Pressed.Clear();
        }

        internal static void EndFrame() { _Down.Clear(); }

        internal static void Clear()
        {
            _Pressed.Clear();
            _Down.Clear();
        }
    }
}
