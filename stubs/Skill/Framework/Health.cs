// Replacement of the Skill framework's Health: takes damage from its GameObject's hub, raises Die
// at zero.
using System;
using UnityEngine;

namespace Skill.Framework
{
    public class Health : StaticBehaviour
    {
        public float InitialHealth = 100;
        public float MaxHealth = 100;
        public bool Invincible;
        private float _CurrentHealth;

        public bool IsDead { get; private set; }
        public bool IsDestroyed { get; private set; }
        public int LastDamageType { get; private set; }
        public string LastCausedDamageTag { get; private set; }

        public float CurrentHealth
        {
            get { return _CurrentHealth; }
            set { _CurrentHealth = Mathf.Clamp(value, 0, MaxHealth); }
        }

        protected override void Awake()
        {
            base.Awake();
            _CurrentHealth = InitialHealth;
        }

        protected override void HookEvents()
        {
            base.HookEvents();
            Events.Damage += Events_Damage;
            Events.Hit += Events_Hit;
        }

        protected override void UnhookEvents()
        {
            base.UnhookEvents();
            Events.Damage -= Events_Damage;
            Events.Hit -= Events_Hit;
        }

        protected override void OnDestroy()
        {
            IsDestroyed = true;
            base.OnDestroy();
        }

        /// <summary> Adds fraction * MaxHealth (1 refills) and brings the object back to life. </summary>
        public void Restore(float fraction)
        {
            IsDead = false;
            CurrentHealth += MaxHealth * fraction;
        }

        /// <summary> A hit becomes damage of its amount. </summary>
        protected virtual void Events_Hit(object sender, HitEventArgs args)
        {
            if (args.Damage > 0)
                Events.RaiseDamage(sender, new DamageEventArgs(args.Damage) { DamageType = args.DamageType, Tag = args.Tag });
        }

        protected virtual void Events_Damage(object sender, DamageEventArgs args)
        {
            if (IsDead || Invincible) return;
            LastDamageType = args.DamageType;
            LastCausedDamageTag = args.Tag;
            CurrentHealth -= args.Damage;
            if (_CurrentHealth <= 0) OnDie();
        }

        protected virtual void OnDie()
        {
            IsDead = true;
            Events.RaiseDie(this, EventArgs.Empty);
        }
    }
}
