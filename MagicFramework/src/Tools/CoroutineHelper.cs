/*
 * A MonoBehaviour that runs a callback after waiting a given number of frames in a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

namespace MagicFramework.Tools
{
    public class CoroutineHelper : MonoBehaviour
    {

        public void AddCallBackInFrames(Action callBack, int frames)
        {
            StartCoroutine(CallBackInFrames(callBack, frames));
        }

        private IEnumerator CallBackInFrames(Action callback, int frames)
        {
            var n = 0;
            // With frames at 0 or less, the callback runs during AddCallBackInFrames itself; with
            // frames 2, it runs after two frame yields.
            while (n < frames)
            {
                yield return null;
                n++;
            }
            callback();
        }
    }
}
