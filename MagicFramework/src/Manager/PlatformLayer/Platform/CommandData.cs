/*
 * Pairs a numeric message type with a payload. Either constructor stores the enum's integer value,
 * so UnityCommondType and PlatformCommandType values share one TypeId field.
 */
namespace MagicFramework.Manager.PlatformLayer.Platform
{
    public class CommandData
    {
        //消息类型
        public int TypeId;

        //消息体
        public object Message;

        public CommandData(UnityCommondType type, object message)
        {
            TypeId = (int)type;
            Message = message;
        }

        public CommandData(PlatformCommandType type, object message)
        {
            TypeId = (int)type;
            Message = message;
        }
    }
}
