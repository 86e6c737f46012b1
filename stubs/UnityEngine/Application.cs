// Stand-in for the Unity engine: levels built by the host, quitting, the platform and the data folder.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer
    }

    public class AsyncOperation
    {
        public bool isDone { get { return true; } }
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static string persistentDataPath = "data";
        public static string loadedLevelName { get; internal set; }

        // The level replaces the scene at the start of the next frame.
        public static void LoadLevel(string name)
        {
            Player.pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static bool CanStreamedLevelBeLoaded(string name)
        {
            return Player.HasLevel(name);
        }

        public static void Quit()
        {
            Player.quit = true;
        }
    }
}
