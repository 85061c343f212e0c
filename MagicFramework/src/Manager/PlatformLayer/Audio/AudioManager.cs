/*
 * Plays audio looked up by table id through a pool of AudioSource components for each AudioType,
 * all on the manager's GameObject. A play reuses the first idle source of its type or adds a new
 * one, so each pool grows to the largest number of sounds of that type playing at once.
 */
using System.Collections.Generic;
using MagicFramework.Common.Table;
using MagicFramework.Farmework;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Tools;

namespace MagicFramework.Manager.PlatformLayer.Audio
{
    public class AudioManager:Manager
    {
        /// <summary>
        /// Indexed by the AudioType value: a slot for every type below AudioTypeCount.
        /// </summary>
        private readonly List<UnityEngine.AudioSource>[] audioSources = new List<UnityEngine.AudioSource>[(int)AudioType.AudioTypeCount];
        protected override void Init()
        {
            base.Init();
            // Runs from Awake through Init, so each type's list exists before any PlayAudio call.
            for (int i = 0; i < audioSources.Length; i++)
            {
                audioSources[i] = new List<UnityEngine.AudioSource>();
            }
        }

        public void PlayAudio(int audioTableId)
        {
            AudioTable data = TableManager.GetData<AudioTable>(audioTableId);
            // An id with no table row is ignored.
            if (data!=null)
            {
                PlayAudio(data.Type, data.Path);
            }
        }

        private void PlayAudio(AudioType type, string path)
        {
            // AudioTypeCount only sizes the pool array and is refused here.
            if (type!=AudioType.AudioTypeCount)
            {
                UnityEngine.AudioSource audio = GetAudioSource(type);
                audio.clip = ResourceManager.LoadObject<UnityEngine.AudioClip>(path, false);
                audio.loop = type == AudioType.Loop;
                UnityEngine.Debug.Log("play audio:"+audio.clip+",source:"+audio);
                audio.Play();
            }else
            {
                LogTool.LogError("can't play audio AudioTypeCount");
            }
        }

        private UnityEngine.AudioSource GetAudioSource(AudioType type)
        {
            UnityEngine.AudioSource result = null;
            List<UnityEngine.AudioSource> audioOfType = audioSources[(int) type];
            for (int i = 0; i < audioOfType.Count; i++)
            {
                if (audioOfType[i].isPlaying)
                {
                    continue;
                }
                result = audioOfType[i];
                break;
            }
            if (result== null)
            {
                // Example: if both existing sources of this type are playing, a third is added and
                // kept for later reuse.
                result = gameObject.AddComponent<UnityEngine.AudioSource>();
                audioOfType.Add(result);
            }
            return result;
        }
    }
}
