using System;

namespace MagicFramework.Farmework.Interfaces
{
    /// <summary>
    /// Message routed through the controller; Name is the key used to pick the command.
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// 消息名称，主键。
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 传输数据。
        /// </summary>
        object Body { get; }

        /// <summary>
        /// 消息类型。
        /// </summary>
        string Type { get; }

        /// <summary>
        /// 返回当前消息结构字符串。
        /// </summary>
        /// <returns>当前消息结构字符串。</returns>
        string ToString();
    }
}
