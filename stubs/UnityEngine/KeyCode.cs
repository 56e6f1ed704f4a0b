// Stand-in for UnityEngine.KeyCode (Unity can't be had here): only the keys the game uses.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
    }
}
