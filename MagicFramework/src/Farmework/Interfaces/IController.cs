/*
 * Registers command types under message names and dispatches IMessage instances, and keeps event
 * handlers keyed by sender and command name; each kind of registration has a matching remove call.
 */
using System;
using MagicFramework.Farmework.Core;

namespace MagicFramework.Farmework.Interfaces
{
    public interface IController
    {
        void RegisterCommand(string messageName, Type commandType);
        void ExecuteCommand(IMessage message);
        void RemoveCommand(string messageName);
        void RegisterEventCommand(object sender, string commandName,MagicFramework.Farmework.Core.EventHandler handler);
        void RemoveEventCommand(object sender, string commandName);
    }
}
