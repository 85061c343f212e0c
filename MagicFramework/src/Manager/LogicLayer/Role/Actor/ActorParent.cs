/*
 * Controls one loaded role: its instantiated prefab, its Animator and the effects attached to its
 * bones. SetAction sets the Animator integer Action, first waiting in a coroutine while a
 * transition runs or until Idle when asked. It plays the action's effects only if the state
 * visibly changed, and writes -999 back to Action once a transition begins. Effects are bound to
 * bones and either recycled by a timer or kept in durationEffects; delayed ones wait on timers
 * tracked in waitEffectTimeIds. ResetEffect clears both lists and runs at the start of each
 * PlayEffects batch, on disable and on unload.
 */
using System.Collections;
using System.Collections.Generic;
using MagicFramework.Common.Table;
using MagicFramework.Farmework;
using MagicFramework.Manager.PlatformLayer.Base;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Time;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Manager.LogicLayer.Role.Actor
{
    public class ActorParent:Base
    {
        protected Animator Animator;//动画机
        private const string IdleAnimName = "Idle";//idle动画
        protected ActorBoneHandler BoneHandler = new ActorBoneHandler();//骨骼处理类
        protected bool IsEnable = false;//是否可用
        /// <summary>
        /// Animation name seen just before the last SetActionProcess, compared three frames later
        /// to detect that the action took effect.
        /// </summary>
        private string setActionBeforeAnim = string.Empty;
        /// <summary>
        /// Effects with a DurationAnimName, kept until the next ResetEffect instead of timing out.
        /// </summary>
        private readonly List<GameObject> durationEffects=new List<GameObject>();
        /// <summary>
        /// Ids of timers for delayed effects not yet spawned, so ResetEffect can cancel them.
        /// </summary>
        private readonly List<int> waitEffectTimeIds = new List<int>();

        public GameObject UnityPrefab { get; private set; }//本体

        public virtual void Load(string prefabName,Transform root)
        {
            // The prefab is parented with worldPositionStays false, so it keeps its local offset
            // under root. Animator stays null if no child has one.
            UnityPrefab = AppFacade.Instance.GetManager<ResourceManager>().LoadRole(prefabName, true);
            UnityPrefab.transform.SetParent(root,false);
            Animator = UnityPrefab.GetComponentInChildren<Animator>();
            BoneHandler.InitBone(UnityPrefab);
        }

        /// <summary>
        /// 获得当前动画机动画
        /// </summary>
        /// <returns></returns>
        public string GetCurrentAnimName()
        {
            if (Animator!=null)
            {
                AnimatorClipInfo[] clips = Animator.GetCurrentAnimatorClipInfo(0);
                // Uses layer 0 and its first clip; returns an empty string when there is no
                // Animator or no playing clip.
                if (clips.Length>0)
                {
                    return clips[0].clip.name;
                }
            }
            return "";
        }

        public bool HasAnimState(string animName)
        {
            return Animator.HasState(0, Animator.StringToHash(animName));
        }

        public bool IsInTransition()
        {
            if (Animator!=null)
            {
                return Animator.IsInTransition(0);
            }
            // With no Animator this reports true, so callers treat a missing Animator as still in
            // transition.
            return true;
        }

        /// <summary>
        /// 设置角色的行为
        /// </summary>
        /// <param name="action">动作</param>
        /// <param name="needWaitIdle">是否等待idle</param>
        /// <param name="effects">效果</param>
        public void SetAction(int action,bool needWaitIdle,List<EffectTable> effects)
        {
            //如果正在播放动画过程中，那么等待播放完后播放新动画
            if (IsInTransition()||needWaitIdle)
            {
                AppFacade.Instance.StartCoroutine(WaitTransition(() => SetActionProcess(action, effects), needWaitIdle));
            }else
            {
                SetActionProcess(action, effects);
            }
        }

        IEnumerator WaitTransition(System.Action action,bool waitIdle)
        {
            // Polls once per frame, first until no transition is running, then, if waitIdle is
            // set, until the current clip is named Idle.
            while (IsInTransition())
            {
                yield return null;
            }

            while (waitIdle&&GetCurrentAnimName()!=IdleAnimName)
            {
                yield return null;
            }
            action();
        }
        /// <summary>
        /// 设置动作实际调用方法
        /// </summary>
        /// <param name="action"></param>
        /// <param name="effects"></param>
        private void SetActionProcess(int action, List<EffectTable> effects)
        {
            if (Animator!=null)
            {
                setActionBeforeAnim = GetCurrentAnimName();
                Animator.SetInteger("Action", action);
                // Three frames later, effects play only if the Animator is transitioning or the
                // clip name differs from setActionBeforeAnim, meaning the Action value led to a
                // new state; otherwise they are skipped.
                CoroutineHelper.AddCallBackInFrames(() =>
                {
                    if (IsInTransition()||setActionBeforeAnim!=GetCurrentAnimName())
                    {
                        PlayEffects(effects);
                    }
                }, 3);
                AppFacade.Instance.StartCoroutine(InTransitionResetAction());
            }
        }

        public IEnumerator InTransitionResetAction()
        {
            // Waits for a transition to begin, then overwrites Action with -999 so the requested
            // value is not left set. This step is skipped if the prefab was unloaded in the
            // meantime.
            while (!IsInTransition())
            {
                yield return null;
            }
            if (UnityPrefab)
            {
                Animator.SetInteger("Action", -999);
            } 
        }

        /// <summary>
        /// 强制播放动画
        /// </summary>
        /// <param name="animName"></param>
        /// <param name="effects"></param>
        public void ForcePlay(string animName,List<EffectTable> effects)
        {
            if (Animator)
            {
                // Crossfades over 0.1 seconds of fixed time rather than normalized time. A null
                // effects list plays nothing and leaves current effects running.
                Animator.CrossFadeInFixedTime(animName, 0.1f);
                if (effects!=null)
                {
                    PlayEffects(effects);
                }
            }
        }

        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="effects"></param>
        public void PlayEffects(List<EffectTable> effects)
        {
            // Clearing first recycles the previous action's duration effects and cancels its
            // pending delayed effects.
            ResetEffect();
            foreach (EffectTable effectTable in effects)
            {
                BindEffectProcess(effectTable);
            }
        }

        private void ResetEffect()
        {
            durationEffects.ForEach(o => ResourceManager.RecycleObject(o));
            durationEffects.Clear();
            waitEffectTimeIds.ForEach(id =>
            {
                TimeManager.RemoveTimer(id);
            });
            waitEffectTimeIds.Clear();
        }

        public void BindEffectProcess(EffectTable effect)
        {
            if (effect == null) return;
            //如果有特效路径,开始加载特效
            if (!string.IsNullOrEmpty(effect.EffectPath))
            {
                //如果延迟播放
                if (effect.DelayTime>0)
                {
                    // For a delayed effect, the timer id is tracked so that ResetEffect can cancel
                    // it, and the callback removes its own id once it has spawned the effect.
                    int timeId = TimeManager.AddTimer(effect.DelayTime, 1, (id, o, timer) =>
                    {
                        EffectProcess(effect);
                        waitEffectTimeIds.Remove(id);
                    }, this);
                    waitEffectTimeIds.Add(timeId);
                }else
                {
                    EffectProcess(effect);
                }
            }
            else
            {
                // Reached for an empty EffectPath; a null effect returns silently above.
                LogTool.LogError("bind effect gameobject is null");
            }
        }

        /// <summary>
        /// 特效处理方法
        /// </summary>
        /// <param name="table"></param>
        private void EffectProcess(EffectTable table)
        {
            GameObject obj = ResourceManager.LoadEffect(table.EffectPath);
            if (obj == null)
            {
                return;
            }
            obj.name = table.EffectPath;
            BoneHandler.BindGameObjectInBone(table.BoneName, obj);
            //没有配置LifeTime
            if (System.Math.Abs(table.LifeTime+1f)<0.001f)
            {
                // A LifeTime of -1 (within 0.001) is derived from the Animator: the next clip's
                // length while transitioning, otherwise the current state's length, e.g. 2.5 for a
                // 2.5 second state. The value is written into this EffectTable, so later uses of
                // the same object keep it.
                table.LifeTime = Animator.IsInTransition(0)?
                    Animator.GetNextAnimatorClipInfo(0)[0].clip.length:
                    Animator.GetCurrentAnimatorStateInfo(0).length;
            }
            //当DurationAnimName为空的时候持续时间为lifeTime，否则持续时间为动画的circle
            if (string.IsNullOrEmpty(table.DurationAnimName))
            {
                // A LifeTime of 0 or below leaves the effect neither timed nor tracked, so nothing
                // here recycles it.
                if (table.LifeTime>0)
                {
                    TimeManager.AddTimer(table.LifeTime, 1, (id, o, timer) =>
                    {
                        ResourceManager.RecycleObject(obj);
                    }, obj);
                }
            }else
            {
                // Only whether DurationAnimName is empty matters here; the effect stays until the
                // next ResetEffect.
                durationEffects.Add(obj);
            }
        }

        public float GetAnimtionLength(string animationName)
        {
            AnimationClip[] allClips = Animator.runtimeAnimatorController.animationClips;
            for (int i = 0; i < allClips.Length; i++)
            {
                AnimationClip clip = allClips[i];
                // The first clip with a matching name wins; an unknown name gives 0.
                if (clip.name==animationName)
                {
                    return clip.length;
                }
            }
            return 0f;
        }

        public void SetAnimatorFloat(string parameterName,float value)
        {
            Animator.SetFloat(parameterName, value);
        }
        /// <summary>
        /// 角色复位
        /// </summary>
        public void Reset()
        {
            // Plays Idle without effects; existing duration effects are not cleared.
            ForcePlay(IdleAnimName, null);
        }
        /// <summary>
        /// 卸载本体
        /// </summary>
        public void Unload()
        {
            if (UnityPrefab!=null)
            {
                ResourceManager.DestoryObject(UnityPrefab);
                UnityPrefab = null;
            }
            // Effects are reset after the prefab is destroyed, so tracked effects and delayed
            // timers do not outlive it.
            ResetEffect();
        }

        public bool  Enable
        {
            set
            {
                // Disabling clears effects and pending timers before the prefab is hidden;
                // enabling does not restore them.
                if (!value)
                {
                    ResetEffect();
                }
                IsEnable = value;
                UnityPrefab.SetActive(value);
            }
        }
    }
}
