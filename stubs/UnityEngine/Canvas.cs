// Stand-in for Unity's UnityEngine.Canvas: an empty component; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
