// Stand-in for Unity's UnityEngine.ExecuteInEditMode: runs a script in the editor; no effect at run time.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
