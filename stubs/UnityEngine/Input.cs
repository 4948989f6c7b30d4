// Stand-in for Unity's UnityEngine.Input: keys pressed and touches made through EngineHost.PressKey
// and EngineHost.Touch are down, or on the screen, during the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> _Pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _Down = new HashSet<KeyCode>();
        static readonly List<Touch> _NextTouches = new List<Touch>();
        static readonly List<Touch> _Touches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) => _Down.Contains(key);
        /// <summary>
        /// True only in the frame a press is delivered; Unity's anyKey stays true while any key or
        /// mouse button is held.
        /// </summary>
        public static bool anyKey => _Down.Count > 0;
        public static int touchCount => _Touches.Count;
        public static Touch GetTouch(int index) => _Touches[index];

        internal static void Press(KeyCode key) { _Pressed.Add(key); }
        internal static void Touch(Touch touch) { _NextTouches.Add(touch); }

        internal static void BeginFrame()
        {
            _Down.UnionWith(_Pressed);
            _Pressed.Clear();
            _Touches.AddRange(_NextTouches);
            _NextTouches.Clear();
        }

        internal static void EndFrame()
        {
            _Down.Clear();
            _Touches.Clear();
        }

        internal static void Clear()
        {
            _Pressed.Clear();
            _NextTouches.Clear();
            EndFrame();
        }
    }
}
