// Replacement of the Skill framework's Controller: a character behaviour with its Health, event hub,
// Rigidbody and behaviour tree (ticked by the subclass, not here); told to the IControllerManagers
// from its Start to its OnDestroy.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework
{
    public class Controller : DynamicBehaviour
    {
        internal static readonly List<Controller> Alive = new List<Controller>();

        protected Rigidbody _Rigidbody;

        public Health Health { get; private set; }
        public EventManager Events { get; private set; }
        public AI.BehaviorTree Behavior { get; set; }

        protected override void Awake()
        {
            // Animator parameters must exist before a subclass reads them right after base.Awake.
            foreach (var am in GetComponents<AnimatorManager>()) am.Initialize();
            base.Awake();
        }

        // Told once it starts, so a copy whose behaviours are turned off at once (a ghost) never is.
        protected override void Start()
        {
            base.Start();
            Alive.Add(this);
            Global.ControllerChanged(this, true);
        }

        protected override void GetReferences()
        {
            base.GetReferences();
            Events = EventManager.Get(gameObject);
            Health = GetComponent<Health>();
            _Rigidbody = GetComponent<Rigidbody>();
        }

        protected override void HookEvents()
        {
            base.HookEvents();
            Events.Die += Events_Die;
        }

        protected override void UnhookEvents()
        {
            base.UnhookEvents();
            Events.Die -= Events_Die;
        }

        protected virtual void Events_Die(object sender, EventArgs e) { }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (Alive.Remove(this)) Global.ControllerChanged(this, false);
        }
    }
}
