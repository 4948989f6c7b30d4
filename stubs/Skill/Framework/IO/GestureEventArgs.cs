// Stand-in for the framework's Skill.Framework.IO.GestureEventArgs: the positions of a gesture.
using System;
using UnityEngine;

namespace Skill.Framework.IO
{
    public class GestureEventArgs : EventArgs
    {
        public Vector2[] Positions { get; private set; }

        public GestureEventArgs(params Vector2[] positions)
        {
            Positions = positions;
        }
    }
}
