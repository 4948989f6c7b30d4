// Stand-in for Unity's UnityEngine.NavMeshPath: the corners and status of a computed path.
namespace UnityEngine
{
    public class NavMeshPath
    {
        Vector3[] _Corners = new Vector3[0];

        public Vector3[] corners { get { return (Vector3[])_Corners.Clone(); } }
        public NavMeshPathStatus status { get; private set; } = NavMeshPathStatus.PathInvalid;

        internal void Set(Vector3[] corners, NavMeshPathStatus status)
        {
            _Corners = corners;
            this.status = status;
        }
    }
}
