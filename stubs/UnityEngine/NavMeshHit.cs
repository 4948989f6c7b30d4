// Stand-in for Unity's UnityEngine.NavMeshHit: the result of a NavMesh query.
namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }
}
