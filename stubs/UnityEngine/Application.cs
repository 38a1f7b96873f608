// Stand-in for Unity's Application and Resources: scenes and prefabs built by name (see Engine).
namespace UnityEngine
{
    public sealed class Application
    {
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name, false); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoad(levelName, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Engine.RequestLoad(levelName, true); }

        /// <summary>
        /// Only writes the address to standard output; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            System.Console.WriteLine("Application.Quit");
            Engine.quitRequested = true;
        }
    }

    public sealed class Resources
    {
        public static Object Load(string path) { return Engine.LoadAsset(path); }

        public static Object Load(string path, System.Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset)) return TextAsset.Load(path);
            Object asset = Engine.LoadAsset(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Does nothing; in Unity the asset is unloaded from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}
