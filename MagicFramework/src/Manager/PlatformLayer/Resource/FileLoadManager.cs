using System.Collections;
using System.Collections.Generic;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Manager.PlatformLayer.Resource
{
    public class FileLoadManager : Manager
    {
        /// <summary>
        /// The checks use &lt;=, so one more request can start when the count equals the cap. With
        /// 400 in flight, 400 &lt;= 400 holds and a 401st starts.
        /// </summary>
        public const int MaxLoadFileCount = 400;
        //资源加载队列
        private readonly Queue<Pair<FileLoadResult,WWW>> waitingLoadQueue = new Queue<Pair<FileLoadResult, WWW>>(128);
        private readonly HashSet<Pair<FileLoadResult, WWW>> loadingFiles = new HashSet<Pair<FileLoadResult, WWW>>();
        /// <summary>
        /// Finished loaders are gathered here and removed afterwards, because removing from
        /// loadingFiles inside its own foreach would throw.
        /// </summary>
        private readonly List<Pair<FileLoadResult, WWW>> loadFinishFiles = new List<Pair<FileLoadResult, WWW>>(128);
        public FileLoadManager()
        {
            // The coroutine runs for the manager's whole life, starting before any LoadFile call.
            StartCoroutine(IeProcessWww());
        }

        public IEnumerator IeProcessWww()
        {
            while (true)
            {
                // With nothing loading or waiting, the coroutine just waits a frame.
                if (loadingFiles.IsEmpty() && waitingLoadQueue.Count == 0)
                {
                    yield return null;
                    continue;
                }

                // Moves waiting requests into flight until the cap is reached, so queued paths
                // only start during a coroutine pass.
                while (loadingFiles.Count <= MaxLoadFileCount && waitingLoadQueue.Count > 0)
                {
                    var waitLoader = waitingLoadQueue.Dequeue();
                    waitLoader.Second = new WWW(waitLoader.First.Path);
                    loadingFiles.Add(waitLoader);
                }

                foreach (var loader in loadingFiles)
                {
                    if (loader.Second.isDone)
                    {
                        loadFinishFiles.Add(loader);
                    }
                }

                foreach (var loader in loadFinishFiles)
                {
                    loadingFiles.Remove(loader);
                    // The error is copied before the bytes, and both are read before Dispose
                    // releases the request.
                    loader.First.Error = loader.Second.error;
                    loader.First.SetData(loader.Second.bytes);
                    loader.Second.Dispose();
                }

                loadFinishFiles.Clear();
                yield return null;
            }
        }

        /// <summary>
        /// When loadAsync is false, Data is filled before returning. When it is true, Data stays
        /// null until a later coroutine pass sees the request finish.
        /// </summary>
        public FileLoadResult LoadFile(string path, bool loadAsync)
        {
            var result = new  FileLoadResult(path);
            if (loadAsync)
            {
                var pair = new Pair<FileLoadResult, WWW>(result, null);
                // Same cap test as the coroutine. An async call made while at or over the cap
                // waits in the queue instead.
                if (loadingFiles.Count<= MaxLoadFileCount)
                {
                    pair.Second = new WWW(path);
                    loadingFiles.Add(pair);
                }
                else
                {
                    waitingLoadQueue.Enqueue(pair);
                }
            }
            else
            {
                result.SetData(PaltformManager.PlatformInterface.LoadAssetFromPacakge(path));
            }
            return result;
        }
    }
}
