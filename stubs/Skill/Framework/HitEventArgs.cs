// Replacement of the Skill framework's HitEventArgs: a hit by a bullet or an explosion; Health turns
// it into damage.
using System;
using UnityEngine;

namespace Skill.Framework
{
    public class HitEventArgs : EventArgs
    {
        public float Damage { get; set; }
        public int DamageType { get; set; }
        public string Tag { get; set; }
        public Vector3 Normal { get; set; }
    }
}
