// Stand-in for Unity's animator controller asset (the editor's AnimatorController, which an Animator
// plays as its runtimeAnimatorController): its layers, each a state machine. Shared by every
// Animator that plays it, as an asset is.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimatorStateMachine> layers = new List<AnimatorStateMachine>();

        public AnimatorStateMachine AddLayer(string name)
        {
            var layer = new AnimatorStateMachine { name = name };
            layers.Add(layer);
            return layer;
        }
    }
}
