// Stand-in for the framework's Skill.Framework.AI.BehaviorTree: builds its states once (CreateTree),
// starts in DefaultState and ticks the current state on each Update. Nodes left running by a tick
// that did not reach them again are reset (their Reset events fire).
using System.Collections.Generic;
using UnityEngine;

namespace Skill.Framework.AI
{
    public abstract class BehaviorTree
    {
        private BehaviorTreeState[] _States;
        private string _NextState;
        private List<BehaviorNode> _PreRunning = new List<BehaviorNode>();
        internal List<BehaviorNode> Running = new List<BehaviorNode>();
        internal int Tick;
        internal float LastUpdateTime = float.MinValue;

        public abstract string DefaultState { get; }
        public BehaviorTreeState CurrentState { get; private set; }

        protected abstract BehaviorTreeState[] CreateTree();

        internal bool IsChangingState
        {
            get { return _NextState != null; }
        }

        public void Update()
        {
            if (_States == null)
            {
                _States = CreateTree();
                CurrentState = Find(DefaultState);
            }
            Tick++;
            LastUpdateTime = Time.time;
            var swap = _PreRunning;
            _PreRunning = Running;
            Running = swap;
            Running.Clear();
            _NextState = null;

            CurrentState.Execute(this, BehaviorParameterCollection.Empty);

            foreach (var node in _PreRunning)
            {
                if (node.LastTick != Tick && node.IsRunning)
                {
                    node.ResetNode();
                }
            }
            if (_NextState != null)
            {
                foreach (var node in Running)
                {
                    node.ResetNode();
                }
                Running.Clear();
                CurrentState = Find(_NextState);
                _NextState = null;
            }
        }

        internal void ChangeState(string name)
        {
            _NextState = name;
        }

        private BehaviorTreeState Find(string name)
        {
            foreach (var state in _States)
            {
                if (state.Name == name)
                {
                    return state;
                }
            }
            throw new System.ArgumentException("No behaviour state named " + name);
        }
    }
}
