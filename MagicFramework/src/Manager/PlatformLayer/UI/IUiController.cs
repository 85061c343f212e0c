namespace MagicFramework.Manager.PlatformLayer.UI
{
    /// <summary>
    /// 界面控制器接口IUiController(规定所有界面类都需要继承的接口)
    /// </summary>
    public interface IUiController
    {
        /// <summary>
        /// 是否显示
        /// </summary>
        bool IsShow { get; }

        /// <summary>
        /// 加载
        /// </summary>
        void Load(GuiManager guiManager);

        /// <summary>
        /// 显示
        /// </summary>
        void Show();

        /// <summary>
        /// 隐藏
        /// </summary>
        void Hide();

        /// <summary>
        /// 卸载
        /// </summary>
        void Unload();
    }
}
