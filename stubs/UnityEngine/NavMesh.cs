// Stand-in for Unity's UnityEngine.NavMesh. There is no baked mesh: every point is on it and
// every path is the straight line between its ends.
namespace UnityEngine
{
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.Set(new[] { sourcePosition, targetPosition }, NavMeshPathStatus.PathComplete);
            return true;
        }
    }
}
