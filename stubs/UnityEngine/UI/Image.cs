// Stand-in for UnityEngine.UI.Image (Unity can't be had here): nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        // Public fields, not properties: Instantiate copies them and the tweens set them by reflection.
        public Sprite sprite;
        public Color color = Color.white;
    }
}
