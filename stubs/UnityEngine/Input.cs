// Stand-in for UnityEngine.Input (Unity can't be had here): a key that Player.Press sends is down for one frame.
namespace UnityEngine
{
    public static class Input
    {
        internal static KeyCode pressedKey = KeyCode.None;

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == pressedKey;
        }
    }
}
