// Stand-in for UnityEngine's Application and Screen (the engine is not available here); the values come from Host.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string version { get { return Host.version; } }
        public static string dataPath { get { return Host.dataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(Host.dataPath, "StreamingAssets"); } }
    }

    public static class Screen
    {
        public static int width { get { return Host.screenWidth; } }
        public static int height { get { return Host.screenHeight; } }
    }
}
