/*
 * Application-wide facade. It is a lazily created singleton that registers the StartUp command
 * during framework initialisation, sends it from StartUp, and forwards coroutines to the
 * CoroutineHelper manager.
 */
using System.Collections;
using System.Collections.Generic;
using MagicFramework.Controller.Command;
using MagicFramework.Farmework.Core;
using MagicFramework.Tools;
using UnityEngine;

namespace MagicFramework.Farmework
{
    public class AppFacade:Facade
    {
        private static AppFacade _instance;
        public AppFacade()
        {
        }

        public static AppFacade Instance
        {
            get
            {
                // The instance is created on first access; later calls return the same one.
                if (_instance==null)
                {
                    _instance = new AppFacade();
                }
                return _instance;
            }
        }

        protected override void InitFramework()
        {
            base.InitFramework();
            //初始化命令
            RegisterCommand("StartUp", typeof(StartUpCommand));
        }
        /// <summary>
        /// 开启协程
        /// </summary>
        /// <param name="ie"></param>
        public void StartCoroutine(IEnumerator ie)
        {
            // Relies on CoroutineHelper having been added by StartUpCommand.
            GetManager<CoroutineHelper>().StartCoroutine(ie);
        }

        /// <summary>
        /// 启动项目
        /// </summary>
        public void StartUp()
        {
            SendMessageCommand("StartUp", null);
            // The StartUp name is removed right after it is sent, dropping the registration made
            // in InitFramework.
            RemoveMultiCommand(new string[] { "StartUp" });
        }
    }
}
