// Stand-in for the framework's DelayRender: hides the renderers of its object and shows them again
// Delay seconds after Reschedule.
using UnityEngine;

namespace Skill.Framework.Behaviors
{
    public class DelayRender : MonoBehaviour
    {
        public float Delay = 1;
        private TimeWatch _DelayTW;

        public void Reschedule()
        {
            Show(false);
            _DelayTW.Begin(Delay);
        }

        void Update()
        {
            if (_DelayTW.IsEnabledAndOver)
            {
                _DelayTW.End();
                Show(true);
            }
        }

        private void Show(bool visible)
        {
            foreach (var r in GetComponentsInChildren<Renderer>())
            {
                r.enabled = visible;
            }
        }
    }
}
