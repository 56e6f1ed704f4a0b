// Stand-in for UnityEngine.UI.Text (Unity can't be had here): nothing is drawn, Player.Look shows it.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        // Public fields, not properties: Instantiate copies them and the tweens set them by reflection.
        public string text = "";
        public Color color = Color.white;
    }
}
