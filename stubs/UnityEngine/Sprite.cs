// Stand-in for UnityEngine.Sprite (Unity can't be had here): a blank placeholder, no pixels.
namespace UnityEngine
{
    public class Sprite : Object
    {
        private Sprite(Texture2D texture, Rect rect)
        {
            this.texture = texture;
            this.rect = rect;
        }

        public Texture2D texture { get; }
        public Rect rect { get; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite(texture, rect);
        }
    }
}
