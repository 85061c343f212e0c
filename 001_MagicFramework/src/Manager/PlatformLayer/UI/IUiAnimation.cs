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
