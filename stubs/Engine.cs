// Stand-in for the rest of the Unity engine that the game's scripts call: saved settings (PlayerPrefs,
// kept in memory), Application, Debug, Camera, physics and sound components, assets, the WWW download
// (there is no network: it always ends with an error), the Social sign-in service and the attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Saved settings, kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        public static string version = "1.0";
        public static string identifier = "com.example.truckdelivery";
        public static int targetFrameRate = -1;
        /// <summary>What the host saw asked: the last page opened, and whether the game asked to quit.</summary>
        public static string openedURL;
        public static bool quitAsked;

        public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }
        public static void Quit() { quitAsked = true; Debug.Log("Quit"); }
    }

    public static class Debug
    {
        /// <summary>Every line logged, for the host to read back.</summary>
        public static readonly List<string> lines = new List<string>();
        public static void Log(object message) { lines.Add(message + ""); Console.WriteLine(message); }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        /// <summary>The first camera on an active object tagged "MainCamera".</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));
    }

    public enum RigidbodyConstraints { None = 0, FreezePosition = 14 }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component { }
    public class BoxCollider : Collider { }

    public class Light : Behaviour { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class ScriptableObject : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    /// <summary>A download. There is no network here, so it is done at once with an error and brings no data.</summary>
    public class WWW
    {
        public readonly string error;
        public WWW(string url) { error = "no network: " + url; }
        /// <summary>Fills the texture with the downloaded image; with the error there is none, so it stays as it is.</summary>
        public void LoadImageIntoTexture(Texture2D texture) { if (error != null) Debug.Log("WWW " + error); }
        public void Dispose() { }
    }

    /// <summary>The sign-in stand-in: it signs in only when the host has given it a user name.</summary>
    public class LocalUser
    {
        public bool authenticated;
        public string userName = "";
        /// <summary>The account the host offers at sign-in; none means sign-in fails.</summary>
        public string hostUserName;

        public void Authenticate(Action<bool> callback)
        {
            if (!string.IsNullOrEmpty(hostUserName)) { authenticated = true; userName = hostUserName; }
            callback(authenticated);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        /// <summary>Every achievement reported, signed in or not; shows of the achievements screen.</summary>
        public static readonly List<string> reported = new List<string>();
        public static int achievementsShown;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add(achievementID);
            if (localUser.authenticated) callback(true);
        }

        public static void ShowAchievementsUI() { achievementsShown++; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string menuName; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        /// <summary>Which load this is: every load, of the same scene too, gets a new one.</summary>
        public int handle { get; internal set; }
    }

    /// <summary>Build indices 0 garage, 1 Home, 2 PlayOne, 3 PlayTwo. Loading makes the scene the active one;
    /// the host builds its objects.</summary>
    public static class SceneManager
    {
        static readonly string[] names = { "garage", "Home", "PlayOne", "PlayTwo" };
        static Scene active;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) { LoadScene(names[sceneBuildIndex]); }
        public static void LoadScene(string sceneName) { active = new Scene { name = sceneName, handle = active.handle + 1 }; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => new AsyncOperation(names[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName) => new AsyncOperation(sceneName);
    }
}
