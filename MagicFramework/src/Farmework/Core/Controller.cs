/*
 * Central dispatcher for named messages. A name can map to a command type, which is instantiated
 * fresh and executed for each message of that name, or to a set of event handlers keyed by sender,
 * each called with the message body. Registration, command removal and the dispatch lookup lock
 * one instance object, while the command or handlers themselves run after that lock is released.
 * The single instance is created on demand with double-checked locking.
 */
using MagicFramework.Farmework.Interfaces;
using MagicFramework.Tools;
using System;
using System.Collections.Generic;

namespace MagicFramework.Farmework.Core
{
    public sealed class Controller:IController
    {
        private readonly object m_syncRoot = new object();//锁定对象实例
        private static readonly object m_staticSyncRoot = new object();//静态锁定对象
        /// <summary>
        /// 命令集合Key为命令名称,Value为命令类型
        /// </summary>
        private IDictionary<string, Type> m_commandMap;
        /// <summary>
        /// 事件综合
        /// 1.key 事件名称
        /// 2.key2 sender，注意同一sender不支持同一名称2个事件
        /// 3.value EventHandler 事件回调方法
        /// </summary>
        private IDictionary<string, IDictionary<object,EventHandler>> m_eventCmdMap;
        /// <summary>
        /// volatile so that the unlocked first null check in Instance sees a fully constructed
        /// controller published by another thread.
        /// </summary>
        private static volatile IController m_instance;//控制器控制实例
        private Controller()
        {
            InitializeController();
        }

        public static IController Instance
        {
            get
            {
                if (m_instance==null)
                {
                    lock (m_staticSyncRoot)
                    {
                        if (m_instance==null)
                        {
                            m_instance = new Controller();
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void InitializeController()
        {
            m_commandMap = new Dictionary<string, Type>();
            m_eventCmdMap = new Dictionary<string, IDictionary<object, EventHandler>>();
        }
        /// <summary>
        /// 执行一个命令
        /// </summary>
        /// <param name="note"></param>
        public void ExecuteCommand(IMessage note)
        {
            IList<EventHandler> tempCmdList = null;
            Type commandType = null;
            lock (m_syncRoot)
            {
                // A registered command type takes precedence: when the name is in the command map,
                // event handlers under the same name are not called.
                if (m_commandMap.ContainsKey(note.Name))
                {
                    commandType = m_commandMap[note.Name];
                }else
                {
                    // Handlers are copied into a list while locked, so they run outside the lock
                    // and can register or remove handlers without the dictionary changing during
                    // enumeration.
                    tempCmdList = new List<EventHandler>();
                    IDictionary<object,EventHandler> temp;
                    if (m_eventCmdMap.TryGetValue(note.Name,out temp))
                    {
                        foreach (KeyValuePair<object,EventHandler> kv in temp)
                        {
                            tempCmdList.Add(kv.Value);
                        }
                    }
                }
            }
            if (commandType!=null)
            {
                // Activator.CreateInstance needs a public parameterless constructor; a type that
                // does not implement ICommand is created and then ignored.
                object commandInstance = Activator.CreateInstance(commandType);
                if (commandInstance is ICommand)
                {
                    ((ICommand)commandInstance).Execute(note);
                }
            }
            if (tempCmdList!=null&&tempCmdList.Count>0)
            {
                for (int i = 0; i < tempCmdList.Count; i++)
                {
                    // Handlers receive only note.Body, not the whole message.
                    tempCmdList[i](note.Body);
                }
                tempCmdList = null;
            }
        }

        public void RegisterCommand(string commandName, Type commandType)
        {
            lock (m_syncRoot)
            {
                m_commandMap[commandName] = commandType;
            }
        }

        public void RegisterEventCommand(object sender, string commandName, EventHandler handler)
        {
            lock (m_syncRoot)
            {
                IDictionary<object,EventHandler> temp;
                if (!m_eventCmdMap.TryGetValue(commandName,out temp))
                {
                    temp = new Dictionary<object, EventHandler>();
                    m_eventCmdMap.Add(commandName, temp);
                }
                // A second registration by the same sender under the same name logs an error and
                // replaces the earlier handler, so one sender keeps at most one handler per name.
                if (temp.ContainsKey(sender))
                {
                    LogTool.LogError("object register event twice:" +sender+",event" +commandName);
                    temp[sender] = handler;
                }
                else
                {
                    temp.Add(sender, handler);
                }
            }
        }

        public void RemoveCommand(string commandName)
        {
            lock (m_syncRoot)
            {
                // Unknown names are ignored.
                if (m_commandMap.ContainsKey(commandName))
                {
                    m_commandMap.Remove(commandName);
                }
            }
        }

        public void RemoveEventCommand(object sender, string commandName)
        {
            IDictionary<object,EventHandler> eventDics;
            if (m_eventCmdMap.TryGetValue(commandName,out eventDics))
            {
                // The per-name dictionary stays in the map even after its last sender is removed.
                eventDics.Remove(sender);
            }
        }
    }
}
