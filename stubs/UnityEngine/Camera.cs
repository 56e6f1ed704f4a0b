// Stand-in for UnityEngine.Camera (Unity can't be had here): screen pixels are world units (canvas at scale 1).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static Camera mainCamera;

        public static Camera main
        {
            get
            {
                if (mainCamera == null)
                {
                    mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
                }
                return mainCamera;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x, position.y, 0f);
        }
    }
}
