// Stand-in for Unity's UnityEngine.Collision: the argument of a collision message; no physics makes one.
namespace UnityEngine
{
    public class Collision
    {
    }
}
