/*
 * Role wrapper that owns one ActorParent and exposes moves, rotation, scale, animator parameters,
 * reset, unload and enable on it. Load loads the actor first and then calls InitEventHanlder, a
 * hook that subclasses override. Unload unloads the actor and then calls RemoveAllEvent.
 */
using DG.Tweening;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Manager.PlatformLayer.Base;
using UnityEngine;

namespace MagicFramework.Manager.LogicLayer.Role
{
    public class RoleParent:Base
    {
        protected ActorParent Actor = new ActorParent();
        public virtual void Load(string prefabName, Transform roleRoot)
        {
            Actor.Load(prefabName,roleRoot);
            InitEventHanlder();
        }

        protected virtual void InitEventHanlder()
        {
        }

        public Quaternion LocalRotation
        {
            // Reads and writes the prefab's transform directly, so Load must have run first.
            get { return Actor.UnityPrefab.transform.localRotation; }
            set { Actor.UnityPrefab.transform.localRotation = value; }
        }

        public Vector3 LocalScale
        {
            set { Actor.UnityPrefab.transform.localScale = value; }
        }


        /// <summary>
        /// 移动到指定位置
        /// </summary>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        /// <param name="duration"></param>
        /// <param name="moveCompleteAction"></param>
        public void MoveToPosition(Vector3 position, Vector3 rotation, float duration,TweenCallback moveCompleteAction=null)
        {
            if (Actor.UnityPrefab!=null)
            {
                // Rotates to world Euler angles over the same duration as the world-space move.
                // The callback is attached only to the move tween.
                Actor.UnityPrefab.transform.DORotate(rotation, duration);
                MoveToPosition(position, true, duration,moveCompleteAction);
            }
        }

        public void MoveToPosition(Vector3 position,bool isWorldPosition, float duration, TweenCallback moveCompleteAction = null)
        {
            if (Actor.UnityPrefab!=null)
            {
                // isWorldPosition picks DOMove or DOLocalMove; snapping is off in both cases.
                var moveSequence = isWorldPosition
                    ? Actor.UnityPrefab.transform.DOMove(position, duration, false)
                    : Actor.UnityPrefab.transform.DOLocalMove(position, duration, false);

                if (moveCompleteAction!=null)
                {
                    moveSequence.OnComplete(moveCompleteAction);
                }
            }
        }

        public void SetAnimatorFloat(string parameterName,float value)
        {
            Actor.SetAnimatorFloat(parameterName, value);
        }

        public void Reset()
        {
            if (Actor!=null)
            {
                Actor.Reset();
            }
        }

        public void Unload()
        {
            if (Actor!=null)
            {
                Actor.Unload();
            }
            RemoveAllEvent();
        }

        public bool Enable
        {
            set
            {
                if (Actor!=null)
                {
                    Actor.Enable = value;
                }
            }
        }
    }
}
