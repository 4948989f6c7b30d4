// Stand-in for Unity's UnityEngine.HideInInspector: hides a field in the editor; no effect at run time.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
