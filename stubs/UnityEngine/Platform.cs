// Stand-in for Unity's platform, rendering, physics, audio, IMGUI, WWW and Android interop classes:
// the members the project calls. The device parts (Android activity, renderer, screen) only record
// or print what they are asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        LinuxEditor
    }

    /// <summary>
    /// The platform is the host's choice (default WindowsEditor); the data folders lie beside the
    /// program.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(EngineHost.BaseDirectory, "StreamingAssets"); }
        }

        public static string persistentDataPath
        {
            get { return Path.Combine(EngineHost.BaseDirectory, "Persistent"); }
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        LandscapeLeft = 3
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// A download: http(s) through HttpClient (which honours the usual proxy settings), anything
    /// else read as a local file path.
    /// </summary>
    public class WWW : IDisposable
    {
        private readonly HttpClient client;
        private readonly System.Threading.Tasks.Task<byte[]> download;
        private readonly byte[] fileBytes;
        private readonly string fileError;

        public WWW(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                client = new HttpClient();
                download = client.GetByteArrayAsync(url);
            }
            else
            {
                var path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
                var exists = File.Exists(path);
                fileBytes = exists ? File.ReadAllBytes(path) : new byte[0];
                fileError = exists ? null : "Couldn't open file " + path;
            }
        }

        /// <summary>
        /// Null while loading and after a success; the reason of a failed download or a missing file.
        /// </summary>
        public string error
        {
            get { return download == null ? fileError : download.IsFaulted ? download.Exception.GetBaseException().Message : null; }
        }

        public bool isDone
        {
            get { return download == null || download.IsCompleted; }
        }

        public byte[] bytes
        {
            get
            {
                if (download == null)
                {
                    return fileBytes;
                }
                return download.Status == System.Threading.Tasks.TaskStatus.RanToCompletion ? download.Result : new byte[0];
            }
        }

        public void Dispose()
        {
            if (client != null)
            {
                client.Dispose();
            }
        }
    }

    /// <summary>
    /// The device stand-in for Java objects: a call on the app's activity prints
    /// `Android method args`.
    /// </summary>
    public class AndroidJavaObject
    {
        internal string ClassName;

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android " + methodName + " " + string.Join(" ", args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject { ClassName = ClassName + "." + fieldName };
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            ClassName = className;
        }
    }

    /// <summary>
    /// Immediate-mode GUI: each control drawn is recorded for the host's `screen`; the button the
    /// host clicked returns true once.
    /// </summary>
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
            EngineHost.GuiDrawn.Add("GUI Label \"" + text + "\"");
        }

        public static bool Button(Rect position, string text)
        {
            EngineHost.GuiDrawn.Add("GUI Button \"" + text + "\"");
            if (EngineHost.PendingGuiClick == text)
            {
                EngineHost.PendingGuiClick = null;
                return true;
            }
            return false;
        }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }

        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    /// <summary>
    /// A ray hits the collider the host touched, at its position.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            var collider = EngineHost.PointerOverCollider;
            hitInfo = new RaycastHit();
            if (collider == null || !collider.gameObject.activeInHierarchy)
            {
                return false;
            }
            hitInfo.collider = collider;
            hitInfo.point = collider.transform.position;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first enabled camera of the scene.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var go in EngineHost.AllSceneObjects())
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray();
        }

        internal override string Describe()
        {
            return "Camera " + (enabled ? "on" : "off");
        }
    }

    /// <summary>
    /// Draws nothing; it holds the material, its own until one is set.
    /// </summary>
    public class Renderer : Component
    {
        private Material materialValue;

        public Material material
        {
            get
            {
                if (materialValue == null)
                {
                    materialValue = new Material { name = "Default-Material" };
                }
                return materialValue;
            }
            set { materialValue = value; }
        }

        internal override string Describe()
        {
            var text = "Renderer " + material.name;
            return material.color.a < 1 ? text + " a=" + material.color.a.ToString("0.##", CultureInfo.InvariantCulture) : text;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Collider : Component
    {
    }

    /// <summary>
    /// Draws nothing; activating its object (again) starts it playing anew, which Plays counts.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration { get; internal set; } = 5f;

        internal int Plays;
    }

    /// <summary>
    /// Plays nothing; a clip counts as playing for its length, which a blank placeholder lacks.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return false; }
        }

        public void Play()
        {
        }
    }

    /// <summary>
    /// Walks its object straight to the destination at 3.5 units a second.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        internal Vector3? Destination;

        public bool SetDestination(Vector3 target)
        {
            Destination = target;
            return true;
        }

        internal override void EngineAnimate(float deltaTime)
        {
            if (Destination.HasValue)
            {
                transform.position = Vector3.MoveTowards(transform.position, Destination.Value, 3.5f * deltaTime);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The project only imports this namespace.
    /// </summary>
    internal static class SceneManagementNamespace
    {
    }
}
