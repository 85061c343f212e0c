/*
 * Holds the latest main-view data the controller received, which AppView draws and deletions edit.
 */
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Common.Platform.Data;

namespace Assets.Scripts.UI.App
{
    public class AppModel : UiModel
    {
        /// <summary>
        /// 主页接收数据
        /// </summary>
        public UpdateMainViewData MainData;
    }
}
