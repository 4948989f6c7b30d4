// Stand-in for Dynamic Shadow Projector's DynamicShadowProjector.DrawTargetObject: no shadow is drawn;
// it only holds its target.
using UnityEngine;

namespace DynamicShadowProjector
{
    public class DrawTargetObject : MonoBehaviour
    {
        public Transform target;
    }
}
