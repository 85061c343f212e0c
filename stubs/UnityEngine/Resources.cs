// Stand-in for Unity's Resources and assets (Resources.Load, prefabs, TextAsset, Material, Shader,
// Sprite, AudioClip, AssetBundle): assets are files under Resources/ beside the program, prefabs in a
// plain text format (README), missing art a blank placeholder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Loads the asset at a path under Resources/, by the file extension its type takes; null when
    /// there is none. The same path gives the same asset.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            var type = typeof(T);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var prefab = Load<GameObject>(path);
                return prefab == null ? null : prefab.GetComponent<T>();
            }
            var key = type.Name + ":" + path;
            Object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                asset = LoadFile(type, Path.Combine(EngineHost.ResourcesRoot, path));
                assets[key] = asset;
            }
            return asset as T;
        }

        /// <summary>
        /// Types are matched exactly, so Load&lt;Object&gt; or another base type finds nothing and
        /// caches null for that path, where Unity returns whatever asset is stored there.
        /// </summary>
        private static Object LoadFile(Type type, string file)
        {
            var name = Path.GetFileName(file);
            if (type == typeof(GameObject))
            {
                return File.Exists(file + ".prefab") ? Prefab.Build(Prefab.Parse(File.ReadAllText(file + ".prefab")), null, true) : null;
            }
            if (type == typeof(TextAsset))
            {
                // Only .csv, .json and .txt are tried, in that order, and the first found wins;
                // Unity's TextAsset also covers other extensions such as .bytes and .xml.
                foreach (var extension in new[] { ".csv", ".json", ".txt" })
                {
                    if (File.Exists(file + extension))
                    {
                        return new TextAsset(File.ReadAllBytes(file + extension)) { name = name };
                    }
                }
                return null;
            }
            if (type == typeof(RuntimeAnimatorController))
            {
                return File.Exists(file + ".controller") ? RuntimeAnimatorController.Parse(name, File.ReadAllText(file + ".controller")) : null;
            }
            if (type == typeof(Material))
            {
                // The .mat file is only checked for existence: the material always gets white
                // colour, the Standard shader and no floats, where Unity loads the saved
                // properties.
                return File.Exists(file + ".mat") ? new Material { name = name } : null;
            }
            if (type == typeof(AudioClip))
            {
                // Only .wav files count and their sound is not read; Unity also imports formats
                // such as .mp3 and .ogg and decodes the audio.
                return File.Exists(file + ".wav") ? new AudioClip { name = name } : null;
            }
            // Sprites, textures, meshes and every other asset type give null here, whereas Unity
            // loads them from their imported files.
            return null;
        }
    }

    /// <summary>
    /// The prefab format: one GameObject a line, two spaces of indent per level,
    /// `Name: Type Type ...`; `-Name` starts the object inactive, `-Type` the component disabled,
    /// `Animator=path` gives the Animator its controller, `RectTransform=W,H` the object's size,
    /// `@x,y,z` sets the local position.
    /// </summary>
    internal static class Prefab
    {
        internal sealed class Node
        {
            internal string Name;
            internal bool Active = true;
            internal readonly List<string> Types = new List<string>();
            internal readonly List<Node> Children = new List<Node>();
        }

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static Node Parse(string text)
        {
            var stack = new List<Node>();
            Node root = null;
            foreach (var raw in text.Replace("\r", "").Split('\n'))
            {
                var line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                var depth = (line.Length - line.TrimStart().Length) / 2;
                var colon = line.IndexOf(':');
                var node = new Node { Name = line.Substring(0, colon).Trim() };
                if (node.Name.StartsWith("-"))
                {
                    node.Active = false;
                    node.Name = node.Name.Substring(1);
                }
                node.Types.AddRange(line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                if (depth == 0)
                {
                    root = node;
                }
                else
                {
                    stack[depth - 1].Children.Add(node);
                }
                if (stack.Count > depth)
                {
                    stack.RemoveRange(depth, stack.Count - depth);
                }
                stack.Add(node);
            }
            return root;
        }

        internal static GameObject Instantiate(Node node)
        {
            var clone = Build(node, null, false);
            clone.name = node.Name + "(Clone)";
            EngineHost.Wake(clone);
            return clone;
        }

        internal static GameObject Build(Node node, Transform parent, bool isAsset)
        {
            EngineHost.Building++;
            try
            {
                var go = new GameObject(node.Name, isAsset);
                go.Source = node;
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                }
                go.SetActive(node.Active);
                foreach (var token in node.Types)
                {
                    AddToken(go, token);
                }
                foreach (var child in node.Children)
                {
                    Build(child, go.transform, isAsset);
                }
                return go;
            }
            finally
            {
                EngineHost.Building--;
            }
        }

        private static void AddToken(GameObject go, string token)
        {
            if (token.StartsWith("@"))
            {
                var p = token.Substring(1).Split(',');
                go.transform.localPosition = new Vector3(Number(p[0]), Number(p[1]), Number(p[2]));
                return;
            }
            var disabled = token.StartsWith("-");
            var parts = token.TrimStart('-').Split(new[] { '=' }, 2);
            var type = FindType(parts[0]);
            if (type == typeof(RectTransform))
            {
                go.EnsureRectTransform();
                if (parts.Length > 1)
                {
                    var size = parts[1].Split(',');
                    ((RectTransform)go.transform).sizeDelta = new Vector2(Number(size[0]), Number(size[1]));
                }
                return;
            }
            var component = go.AddComponent(type);
            var animator = component as Animator;
            if (animator != null && parts.Length > 1)
            {
                animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(parts[1]);
            }
            var spriteRenderer = component as SpriteRenderer;
            if (spriteRenderer != null)
            {
                spriteRenderer.sprite = new Sprite { name = go.name };
            }
            if (disabled)
            {
                ((Behaviour)component).enabled = false;
            }
        }

        private static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A component class by its name alone, in the engine's, the plug-ins' and the project's
        /// assemblies.
        /// </summary>
        private static Type FindType(string name)
        {
            Type type;
            if (types.TryGetValue(name, out type))
            {
                return type;
            }
            type = FindType(name, AppDomain.CurrentDomain.GetAssemblies());
            foreach (var file in Directory.GetFiles(EngineHost.BaseDirectory, "*.dll"))
            {
                if (type != null)
                {
                    break;
                }
                try
                {
                    type = FindType(name, new[] { Assembly.Load(AssemblyName.GetAssemblyName(file)) });
                }
                catch (Exception)
                {
                    // Not an assembly that this program can load: it holds no component class.
                }
            }
            if (type == null)
            {
                throw new TypeLoadException("no component class named " + name);
            }
            types[name] = type;
            return type;
        }

        private static Type FindType(string name, Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                var type = Array.Find(assembly.GetTypes(), t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }

    /// <summary>
    /// A colour and float properties; its shader is the standard one.
    /// </summary>
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Color color { get; set; } = Color.white;

        public Shader shader { get; internal set; } = new Shader { name = "Standard" };

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        internal float GetFloat(string propertyName)
        {
            float value;
            floats.TryGetValue(propertyName, out value);
            return value;
        }
    }

    public class Shader : Object
    {
    }

    /// <summary>
    /// A blank placeholder image, known by its name.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Asset bundles: only the project's uncalled bundle code names them, so they are not
    /// supported here.
    /// </summary>
    public sealed class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            throw new NotSupportedException("asset bundles are not supported by the stand-in");
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            throw new NotSupportedException("asset bundles are not supported by the stand-in");
        }
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllDependencies(string assetBundleName)
        {
            throw new NotSupportedException("asset bundles are not supported by the stand-in");
        }

        public string[] GetAllAssetBundlesWithVariant()
        {
            throw new NotSupportedException("asset bundles are not supported by the stand-in");
        }
    }
}
