// Stand-in for the framework's Skill.Framework.IO.InputManager: each frame hands the screen's touches
// (UnityEngine.Input) to the gesture detectors by priority, and lists them by phase.
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework.IO
{
    public class InputManager : MonoBehaviour
    {
        private static readonly List<GestureDetector> _Detectors = new List<GestureDetector>();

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

        void Update()
        {
            foreach (var touch in GetTouches(null))
            {
                foreach (var detector in _Detectors.ToArray())
                {
                    if (detector.Process(touch) && detector.LockTouches)
                    {
                        break;
                    }
                }
            }
        }

        public IEnumerable<TouchInfo> GetTouches(TouchPhase? phase)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                if (phase == null || touch.phase == phase)
                {
                    yield return new TouchInfo() { FingerId = touch.fingerId, Position = touch.position, Phase = touch.phase };
                }
            }
        }
    }
}
