// Stand-in for Unity's UnityEngine.KeyCode: the keys the game reads (Unity's values), of which the
// host presses some.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, G = 103, R = 114, T = 116, Menu = 319
    }
}
