using System;
using System.Linq;
using MagicFramework.Farmework;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Tools;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// In-process engine tests share the Unity stand-in's scene and clock, so they run one at a time.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    /// <summary>
    /// An engine test with the common managers; the scene roots it adds are destroyed after it.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        private readonly GameObject[] before = EngineHost.SceneRoots.ToArray();

        protected EngineTest()
        {
            Need<PlatformManager>();
            Need<ResourceManager>();
            Need<TableManager>();
            Need<CoroutineHelper>();
        }

        protected static T Need<T>() where T : Component
        {
            return AppFacade.Instance.GetManager<T>() ?? AppFacade.Instance.AddManager<T>();
        }

        public void Dispose()
        {
            foreach (var root in EngineHost.SceneRoots.Except(before).Where(r => r.name != "Managers").ToArray())
            {
                UnityEngine.Object.DestroyImmediate(root);
            }
        }
    }
}
