// Stand-in for Unity's UnityEngine.RequireComponent: AddComponent first adds the required components
// that are missing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] _Types;

        public RequireComponent(Type requiredComponent) { _Types = new[] { requiredComponent }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { _Types = new[] { requiredComponent, requiredComponent2 }; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { _Types = new[] { requiredComponent, requiredComponent2, requiredComponent3 }; }
    }
}
