/*
 * Pools GameObjects by name. RecoveryObject moves an object under a root placed at
 * (1000,1000,1000) and queues it under obj.name. GetObject returns the oldest queued object for a
 * name, or null if there is none. ResourceManager.LoadEffect names new effects after their load
 * path, so the path works as the pool key.
 */
using System.Collections.Generic;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Manager.PlatformLayer.Resource
{
    public class ObjectPoolManager : Manager
    {
        /// <summary>
        /// Keyed by GameObject.name as it is when the object is recovered. A name seen for the
        /// first time gets a new queue.
        /// </summary>
        private readonly Dictionary<string, Queue<GameObject>> objectDic = new Dictionary<string, Queue<GameObject>>();
        private Transform objectRoot;

        protected override void Init()
        {
            base.Init();
            // The root is made once in Init. Pooled objects are parked there, out of view at the
            // root's position.
            objectRoot = new GameObject("ObjectPool").transform;
            objectRoot.transform.localPosition = new Vector3(1000,1000,1000);
        }

        public GameObject GetObject(string objectName)
        {
            Debug.Log("----> get object:" + objectName);
            Queue<GameObject> queue;
            GameObject go = null;
            // An unknown name and an empty queue both give null. A returned object is not moved or
            // reparented, so it still sits under the pool root.
            if (objectDic.TryGetValue(objectName, out queue))
            {
                if (queue.Count > 0)
                {
                    go = queue.Dequeue();
                }
            }
            return go;
        }

        public void RecoveryObject(GameObject obj)
        {
            if (obj == null)
            {
                LogTool.LogError("you can't add null object in pool");
                return;
            }
                
            Queue<GameObject> queue;
            if (!objectDic.TryGetValue(obj.name, out queue))
            {
                queue = new Queue<GameObject>();
                objectDic.Add(obj.name, queue);
            }
            // The object is only moved, not deactivated. The zero local position puts it at the
            // root's (1000,1000,1000).
            obj.transform.SetParent(objectRoot);
            obj.transform.localPosition = Vector3.zero;
            queue.Enqueue(obj);
        }
    }
}
