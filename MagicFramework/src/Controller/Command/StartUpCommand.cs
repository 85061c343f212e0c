/*
 * Start-up command: it registers each platform manager with AppFacade, then adds the SceneManager
 * and loads the Main scene through the instance that AddManager returns.
 */
using MagicFramework.Farmework;
using MagicFramework.Farmework.Core;
using MagicFramework.Farmework.Interfaces;
using MagicFramework.Manager.PlatformLayer.Audio;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Manager.PlatformLayer.Time;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Tools;

namespace MagicFramework.Controller.Command
{
    public class StartUpCommand:ControllerCommand
    {
        public StartUpCommand()
        {
        }

        public override void Execute(IMessage message)
        {
            LogTool.Log("excute start up command.");
            //初始化管理器
            AppFacade.Instance.AddManager<AudioManager>();
            AppFacade.Instance.AddManager<PlatformManager>();
            AppFacade.Instance.AddManager<ResourceManager>();
            AppFacade.Instance.AddManager<TableManager>();
            AppFacade.Instance.AddManager<TimeManager>();
            AppFacade.Instance.AddManager<GuiManager>();
            // AppFacade.StartCoroutine looks up CoroutineHelper, so coroutine-based code such as
            // ActorParent.SetAction depends on this registration having run.
            AppFacade.Instance.AddManager<CoroutineHelper>();
            AppFacade.Instance.AddManager<ObjectPoolManager>();
            //加载场景
            AppFacade.Instance.AddManager<SceneManager>().LoadScene(SceneType.Main, false, false);
        }
    }
}
