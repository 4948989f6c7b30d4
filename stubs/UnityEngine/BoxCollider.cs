// Stand-in for Unity's UnityEngine.BoxCollider: a collider with no shape data (no physics).
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
    }
}
