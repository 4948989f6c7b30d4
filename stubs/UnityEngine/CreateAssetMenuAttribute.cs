// Stand-in for Unity's UnityEngine.CreateAssetMenuAttribute: an editor menu entry; no effect at run time.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
    }
}
