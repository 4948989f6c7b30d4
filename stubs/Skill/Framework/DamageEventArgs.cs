// Replacement of the Skill framework's DamageEventArgs: the damage an object takes.
using System;

namespace Skill.Framework
{
    public class DamageEventArgs : EventArgs
    {
        public float Damage { get; set; }
        public int DamageType { get; set; }
        /// <summary> Tag of what caused the damage (e.g. "Grenade"). </summary>
        public string Tag { get; set; }

        public DamageEventArgs(float damage) { Damage = damage; }
    }
}
