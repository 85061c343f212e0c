/*
 * Enter and quit animations for a view, each calling a completion callback. NoUiAnimation calls
 * the callback at once, so hiding finishes within the same call.
 */
using System;
using UnityEngine;

namespace MagicFramework.Manager.PlatformLayer.UI
{
    public interface IUiAnimation
    {
        void EnterAnimation(Action onComplete);

        void QuitAnimation(Action onComplete);
    }

	public class NoUiAnimation : IUiAnimation
	{
		public void EnterAnimation(Action onComplete)
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}

		public void QuitAnimation(Action onComplete)
		{
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
