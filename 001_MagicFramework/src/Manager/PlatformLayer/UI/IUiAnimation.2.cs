using System;


namespace MagicFramework.Manager.PlatformLayer.UI
{
    public interface IUiAnimation
    {
        /// <summary>
        /// onComplete is invoked when the animation ends, and callers sequence show and hide on it.
        /// </summary>
        void EnterAnimation(Action onComplete);

        void QuitAnimation(Action onComplete);
    }
}
