// Replacement of the Skill framework's SlowMotionController: drives Time.timeScale for a slow-motion
// request for its duration in real time (after a freeze, if asked), then restores it.
using UnityEngine;

namespace Skill.Framework
{
    public class SlowMotionController : MonoBehaviour
    {
        private SlowMotionInfo _Info;
        private TimeWatch _FreezTW, _SlowTW;
        private float _SavedTimeScale = 1;

        public static SlowMotionController Instance { get; private set; }
        public bool IsSlowingMotion { get { return _Info != null; } }

        void Awake()
        {
            if (Instance == null) Instance = this;
        }

        void OnDestroy()
        {
            if (Instance != this) return;
            Instance = null;
            if (_Info != null) Time.timeScale = _SavedTimeScale;
        }

        public void Begin(SlowMotionInfo info)
        {
            if (_Info == null) _SavedTimeScale = Time.timeScale;
            _Info = info;
            _FreezTW.End();
            if (info.Freez > 0)
            {
                Time.timeScale = 0;
                _FreezTW.Begin(info.Freez, true);
            }
            else StartSlow();
        }

        private void StartSlow()
        {
            Time.timeScale = _Info.TimeScale;
            _SlowTW.Begin(_Info.Duration, true);
        }

        void Update()
        {
            if (_Info == null) return;
            if (_FreezTW.IsEnabled)
            {
                if (_FreezTW.IsOver)
                {
                    _FreezTW.End();
                    StartSlow();
                }
            }
            else if (_SlowTW.IsEnabledAndOver)
            {
                _SlowTW.End();
                _Info = null;
                Time.timeScale = _SavedTimeScale;
            }
        }
    }
}
