// Stand-in for the framework's Skill.Framework.IO.InputManager: the touches of the current frame
// (the host feeds them with Feed; none by default), handed to the gesture detectors by priority and
// listed by phase. Touches are dropped after the frame.
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework.IO
{
    public class InputManager : MonoBehaviour
    {
        private static readonly List<GestureDetector> _Detectors = new List<GestureDetector>();
        private readonly List<TouchInfo> _Touches = new List<TouchInfo>();

        public static InputManager Instance { get; private set; }

        public static void Add(GestureDetector detector)
        {
            _Detectors.Add(detector);
            _Detectors.Sort((a, b) => b.Priority.CompareTo(a.Priority));
        }

        void Awake()
        {
            Instance = this;
            _Detectors.Clear();
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        // A touch of this frame: the detectors see it at once, Update callers through GetTouches.
        public void Feed(int fingerId, Vector2 position, TouchPhase phase)
        {
            var touch = new TouchInfo() { FingerId = fingerId, Position = position, Phase = phase };
            _Touches.Add(touch);
            foreach (var detector in _Detectors.ToArray())
            {
                if (detector.Process(touch) && detector.LockTouches)
                {
                    break;
                }
            }
        }

        public IEnumerable<TouchInfo> GetTouches(TouchPhase phase)
        {
            foreach (var touch in _Touches.ToArray())
            {
                if (touch.Phase == phase)
                {
                    yield return touch;
                }
            }
        }

        void LateUpdate()
        {
            _Touches.Clear();
        }
    }
}
