// Replacement of the Skill framework's per-GameObject event hub (reached as `Events` from
// Controller, StaticBehaviour, Health and bullets): damage, hit, death and pool events.
using System;
using UnityEngine;

namespace Skill.Framework
{
    public class EventManager : MonoBehaviour
    {
        public event DamageEventHandler Damage;
        public event EventHandler<HitEventArgs> Hit;
        public event EventHandler Die;
        public event EventHandler<Managers.CacheEventArgs> Cached;

        /// <summary> The hub of the object, added on first use. </summary>
        public static EventManager Get(GameObject obj)
        {
            var hub = obj.GetComponent<EventManager>();
            return hub != null ? hub : obj.AddComponent<EventManager>();
        }

        public void RaiseDamage(object sender, DamageEventArgs args) { if (Damage != null) Damage(sender, args); }
        public void RaiseHit(object sender, HitEventArgs args) { if (Hit != null) Hit(sender, args); }
        public void RaiseDie(object sender, EventArgs args) { if (Die != null) Die(sender, args); }
        public void RaiseCached(object sender, Managers.CacheEventArgs args) { if (Cached != null) Cached(sender, args); }
    }
}
