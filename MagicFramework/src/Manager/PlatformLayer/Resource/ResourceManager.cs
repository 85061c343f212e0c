/*
 * Loads assets for the app, mostly through Resources.Load, with helpers that add folder prefixes,
 * instantiate copies, parent scene objects and reuse pooled effects. LoadObject is the common
 * path. A null or empty path, or a resource not found, logs an error and returns null. Otherwise
 * it returns the asset itself or an instantiated copy. A second path reads an AssetBundle manifest
 * and bundle list from StreamingAssets/Bundle/Android/. It loads bundles from memory, dependencies
 * first, and caches each one under its ".bundle" name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MagicFramework.Tools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MagicFramework.Manager.PlatformLayer.Resource
{
    public class ResourceManager : Manager
    {
        /// <summary>
        /// Fixed to the Android bundle folder whatever the running platform.
        /// </summary>
        private static readonly string AssetBundlePath = Application.streamingAssetsPath + "/Bundle/Android/";
        private static readonly string BundleExt = ".bundle";
        private AssetBundleManifest manifest;
        /// <summary>
        /// Loaded bundles keyed by name including the ".bundle" extension, so each bundle is read
        /// from disk once.
        /// </summary>
        private readonly Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        private readonly HashSet<string> bundleAssets = new HashSet<string>();
        /// <summary>
        /// Empty, so RemapVariantName never finds a preferred variant and returns the name it was
        /// given.
        /// </summary>
        private readonly string[] variants = new string[] { };

        /// <summary>
        /// Nothing runs at Init, so manifest stays null until InitAssetBundleManifest runs, and
        /// LoadDependencies until then logs and returns.
        /// </summary>
        protected override void Init()
        {
        }

        private void InitAssetBundleManifest()
        {
            // The manifest bundle is the file named "Android" in the bundle folder. The manifest
            // asset inside it is named "AssetBundleManifest".
            var androidManifestPath = AssetBundlePath + "Android";
            if (File.Exists(androidManifestPath))
            {
                var ab = AssetBundle.LoadFromMemory(File.ReadAllBytes(androidManifestPath));
                manifest = ab.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            }
            else
            {
                LogTool.LogError(@"Can't init resource,because not find assetbundle manifest");
            }

            var assetPath = AssetBundlePath + "AssetPath";
            if (File.Exists(assetPath))
            {
                // The AssetPath file holds a string list. A null result is logged; otherwise each
                // entry goes into bundleAssets, and duplicates collapse into one.
                var bundlePath = DataConverter.GetSystemObjectFormPath<List<string>>(assetPath);
                if (bundlePath == null)
                {
                    LogTool.LogError(@"asset bundles path is empty:" + assetPath);
                }
                else
                {
                    foreach (var bundleAsset in bundlePath)
                        bundleAssets.Add(bundleAsset);
                }
            }
            else
            {
                LogTool.LogError(@"Can't init resource,because not find assetPath:" + assetPath);
            }
        }

        public GameObject LoadRole(string path, bool needInstance = true)
        {
            return LoadObject<GameObject>(path, needInstance);
        }
        /// <summary>
        /// Parenting only happens for a new instance. Local position, scale and rotation are reset
        /// so the object sits at the parent's origin with unit scale.
        /// </summary>
        public GameObject LoadSceneObject(string path, bool needInstance = true,Transform parent = null)
        {
            var prefab = LoadObject<GameObject>(path, needInstance);
            if (needInstance && parent != null && prefab != null)
            {
                prefab.transform.SetParent(parent);
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;
                prefab.transform.localRotation = Quaternion.identity;
            }

            return prefab;
        }

        public GameObject LoadUi(string path, bool needInstance = true)
        {
            // For example, "Main" loads "Prefab/UI/Main".
            var fullPath = string.Format("Prefab/UI/{0}", path);

            return LoadObject<GameObject>(fullPath, needInstance);
        }

        public Sprite LoadSprite(string path)
        {
            var fullPath = string.Format("Sprites/{0}", path);
            // Loads the prefab's SpriteRenderer without instantiating it and returns its sprite,
            // or null if the load failed.
            var sp = LoadObject<SpriteRenderer>(fullPath, false);
            return sp?.sprite;
        }

        public GameObject LoadEffect(string path)
        {
            var effect = PoolManager.GetObject(path);
            // Unity's bool test on the object treats both null and destroyed objects as missing,
            // so a load happens in either case.
            if (!effect)
            {
                effect = LoadObject<GameObject>(path, true);
                if (effect != null)
                {
                    // Instantiate names copies with a "(Clone)" suffix. Renaming to the path makes
                    // RecycleObject pool the effect under the same key that GetObject(path) looks
                    // up.
                    effect.name = path;
                }
            }
            return effect;
        }

        public byte[] LoadJson(string path)
        {
            var textAsset = LoadObject<TextAsset>(path, false);
            // Returns the raw bytes of the TextAsset, while LoadTable below returns its text. Both
            // give null if the load failed.
            return textAsset?.bytes;
        }

        public string LoadTable(string path)
        {
            var textAsset = LoadObject<TextAsset>(path, false);
            return textAsset?.text;
        }

        public T LoadObject<T>(string path, bool needInstance) where T : Object
        {
            if (string.IsNullOrEmpty(path))
            {
                LogTool.LogError("can't load null path resource!");
                return null;
            }

            T obj = Resources.Load<T>(path);

            if (obj == null)
            {
                LogTool.LogError(@"can't find resource path:{0}", path);
                return null;
            }

            // With needInstance false the loaded asset itself is returned, so changes to it affect
            // what later loads of the same path return.
            return needInstance ? Object.Instantiate(obj) : obj;
        }

        private AssetBundle LoadAssetBundle(string abname)
        {
            // For example, "ui" becomes "ui.bundle", while "ui.bundle" is left as is. The cache
            // key always carries the extension.
            if (!abname.EndsWith(BundleExt))
            {
                abname += BundleExt;
            }

            AssetBundle assetBundle = null;
            if (!bundles.ContainsKey(abname))
            {
                var path = AssetBundlePath + abname;
                Debug.LogWarning("LoadFile::>> " + path);
                // Dependencies load before this bundle and before it enters the cache.
                // File.ReadAllBytes below throws if the bundle file is missing.
                LoadDependencies(abname);

                assetBundle = AssetBundle.LoadFromMemory(File.ReadAllBytes(path));
                bundles.Add(abname, assetBundle);
            }
            else
            {
                bundles.TryGetValue(abname, out assetBundle);
            }
            
            return assetBundle;
        }

        private void LoadDependencies(string bundleName)
        {
            if (manifest == null)
            {
                Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
                return;
            }
            // Get dependecies from the AssetBundleManifest object..
            String[] dependencies = manifest.GetAllDependencies(bundleName);
            // Each dependency name goes back through LoadAssetBundle, whose cache keeps a shared
            // dependency from loading twice.
            if (dependencies.Length == 0)
                return;

            for (int i = 0; i < dependencies.Length; i++)
                dependencies[i] = RemapVariantName(dependencies[i]);

            // Load all dependencies.
            for (int i = 0; i < dependencies.Length; i++)
            {
                LoadAssetBundle(dependencies[i]);
            }
        }
        private string RemapVariantName(string assetBundleName)
        {
            // Only names listed as variant bundles in the manifest are remapped. Those names have
            // the form "base.variant".
            string[] bundlesWithVariant = manifest.GetAllAssetBundlesWithVariant();
            // If the asset bundle doesn't have variant, simply return.
            if (Array.IndexOf(bundlesWithVariant, assetBundleName) < 0)
                return assetBundleName;

            string[] split = assetBundleName.Split('.');

            int bestFit = int.MaxValue;
            int bestFitIndex = -1;
            // Loop all the assetBundles with variant to find the best fit variant assetBundle.
            for (int i = 0; i < bundlesWithVariant.Length; i++)
            {
                string[] curSplit = bundlesWithVariant[i].Split('.');
                // Candidates must share the base part. For example, with variants {"hd","sd"},
                // both "ui.hd" and "ui.sd" match "ui.sd", and "ui.hd" wins because "hd" comes
                // first.
                if (curSplit[0] != split[0])
                    continue;

                int found = Array.IndexOf(variants, curSplit[1]);
                if (found != -1 && found < bestFit)
                {
                    bestFit = found;
                    bestFitIndex = i;
                }
            }

            if (bestFitIndex != -1)
                return bundlesWithVariant[bestFitIndex];
            else
                return assetBundleName;
        }

        /// <summary>
        /// Gives null rather than throwing when the file is missing.
        /// </summary>
        public static byte[] ReadFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                return File.ReadAllBytes(fileName);
            }
            return null;
        }

        public void RecycleObject(GameObject obj)
        {
            // The log runs even for null. Null objects are then skipped and never reach the pool.
            Debug.Log("----> recycle object:" + (obj != null ? obj.name : "null"));
            if (obj != null)
            {
                PoolManager.RecoveryObject(obj);
            }
        }

        public void DestoryObject(Object obj)
        {
            if (obj != null)
            {
                // DestroyImmediate destroys the object at once instead of at the end of the frame.
                Object.DestroyImmediate(obj);
            }
        }
    }
}
