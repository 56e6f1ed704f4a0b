// Stand-in for UnityEngine.Texture2D (Unity can't be had here): a blank placeholder, no pixels.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }
}
