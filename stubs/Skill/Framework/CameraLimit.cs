// Stand-in for the framework's Skill.Framework.CameraLimit: where an IsometricCamera may go while it
// follows its target; the base sets no bound (a subclass may).
using UnityEngine;

namespace Skill.Framework
{
    public class CameraLimit : MonoBehaviour
    {
        public virtual void ApplyLimit(ref Vector3 cameraPosition, Vector3 preCameraPosition) { }
    }
}
