// Stand-in for the framework's Skill.Framework.IO.TapGestureEventArgs: the positions of a tap.
using UnityEngine;

namespace Skill.Framework.IO
{
    public class TapGestureEventArgs : GestureEventArgs
    {
    }
}
