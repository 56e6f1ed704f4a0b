// Stand-in for UnityEngine.Application (Unity can't be had here).
// persistentDataPath comes from the setting PERSISTENT_DATA_PATH (an environment variable), else a folder under the user's
// local application data; the host or a test may point it elsewhere. Quit asks the Player to stop.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath;

        public static bool isQuitRequested { get; internal set; }

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                }
                if (string.IsNullOrEmpty(dataPath))
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DodgeEnemy");
                }
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            isQuitRequested = true;
        }
    }
}
