// Stand-in for Unity's UnityEngine.RequireComponent: AddComponent first adds the required components
// that are missing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type _Type;

        public RequireComponent(Type requiredComponent) { _Type = requiredComponent; }
    }
}
