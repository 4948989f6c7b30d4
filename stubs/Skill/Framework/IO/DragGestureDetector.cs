// Stand-in for the framework's Skill.Framework.IO.DragGestureDetector: a touch that moves at least
// MinimumDrag pixels starts a drag (DragStart with the start position) and its end raises DragEnd
// (with the end position).
using UnityEngine;

namespace Skill.Framework.IO
{
    public class DragGestureDetector : GestureDetector
    {
        public float MinimumDrag = 10;
        public event System.EventHandler<GestureEventArgs> DragStart;
        public event System.EventHandler<GestureEventArgs> DragEnd;

        private int _FingerId = -1;
        private Vector2 _Start;
        private bool _Dragging;

        internal override bool Process(TouchInfo touch)
        {
            if (touch.Phase == TouchPhase.Began)
            {
                _FingerId = touch.FingerId;
                _Start = touch.Position;
                _Dragging = false;
                return false;
            }
            if (touch.FingerId != _FingerId)
            {
                return false;
            }
            if (!_Dragging && (touch.Position - _Start).magnitude >= MinimumDrag)
            {
                _Dragging = true;
                if (DragStart != null)
                {
                    DragStart(this, new GestureEventArgs(_Start));
                }
            }
            if (touch.Phase == TouchPhase.Ended || touch.Phase == TouchPhase.Canceled)
            {
                _FingerId = -1;
                if (_Dragging && DragEnd != null)
                {
                    DragEnd(this, new GestureEventArgs(touch.Position));
                }
            }
            return _Dragging;
        }
    }
}
