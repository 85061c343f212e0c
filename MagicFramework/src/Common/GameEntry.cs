/*
 * Unity entry component: on Awake it starts the framework by creating an AppFacade and calling
 * StartUp, then may attach a TestGUI component.
 */
using UnityEngine;
using MagicFramework.Farmework;
using MagicFramework.Tools;

namespace MagicFramework.Common
{
    public class GameEntry : MonoBehaviour {

        public bool IsShowTestGui = false;
        public bool IsDisenableAppSmartUi = false;

        public void Awake()
        {
            new AppFacade().StartUp();//初始化

            // TestGUI is added only when the inspector flag is set and PlatformTool reports the
            // editor, so device builds never get it even with the flag on.
            if (IsShowTestGui && PlatformTool.IsEditor)
            {
                gameObject.AddComponent<TestGUI>();
            }
        }

    }

}
