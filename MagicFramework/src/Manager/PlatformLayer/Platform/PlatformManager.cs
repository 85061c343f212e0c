/*
 * Picks the native bridge for the running platform and turns JSON commands from that platform into
 * framework messages. RecevieCommond parses the JSON and reads TypeId as a UnityCommondType. It
 * takes the Message member back out as JSON text and asks UnityCommondFactory for a matching
 * ICommandData. If one exists, its data is sent through the facade under the enum's name, the same
 * name Base and MonoBase RegisterEvent use.
 */
using System.Collections.Generic;
using LitJson;
using MagicFramework.Common.Platform.Interface;
using MagicFramework.Tools;

namespace MagicFramework.Manager.PlatformLayer.Platform
{
    public class PlatformManager : Manager
    {
        /// <summary>
        /// Command types in this set are received without the log line, which would otherwise be
        /// written for every call.
        /// </summary>
        private HashSet<UnityCommondType> logFilter = new HashSet<UnityCommondType>()
        {
            UnityCommondType.SensorDistance,
        };

        public PlatformBase PlatformInterface
        {
            get; private set;
        }

        private UnityCommondFactory commondFactory;

        protected override void Init()
        {
            switch (PlatformTool.GetCurrentPlatform())
            {
                case UnityEngine.RuntimePlatform.Android:
                    PlatformInterface = new PlatformAndroid();
                    break;
                case UnityEngine.RuntimePlatform.IPhonePlayer:
                    PlatformInterface = new PlatformIos();
                    break;
                default:
                    PlatformInterface = new PlatformEditor();
                    break;
            }

            // Created in Init, so RecevieCommond depends on Init having run first.
            commondFactory = new UnityCommondFactory();
        }

        /// <summary>
        /// On iOS this calls DevTest on the iOS bridge and then swaps in the editor bridge, so
        /// later PlatformInterface calls go to PlatformEditor. On other platforms it does nothing.
        /// </summary>
        public void IosDevTestMode()
        {
            if (PlatformTool.IsIos)
            {
                PlatformInterface.DevTest();
                PlatformInterface = new PlatformEditor();
            }
        }

        //接收到平台调用
        public void RecevieCommond(string message)
        {
            var ret = JsonMapper.ToObject(message);
            // int.Parse throws if the TypeId text is not an integer, and the command is then not
            // dispatched.
            var type = (UnityCommondType)int.Parse(ret["TypeId"].ToString());
            // A command without a Message member still goes to the factory, with an empty string
            // as its payload.
            var jsonDataInMessage = ret.Keys.Contains("Message") ? ret["Message"].ToJson() : "";

            if (!logFilter.Contains(type))
            {
                LogTool.Log(@"Platform call Unity commond type:{0},message:{1}",type.ToString(),jsonDataInMessage);
            }

            var commandData = commondFactory.GetCommandData(type, jsonDataInMessage);
            // The factory returns null for a type missing from its table (after logging an error),
            // and such commands are dropped here.
            if (commandData != null)
            {
                facade.SendMessageCommand(type.ToString(), commandData.GetData());
            }
        }
    }
}
