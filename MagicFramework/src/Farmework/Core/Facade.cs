/*
 * Forwards command registration, removal and sending to the shared Controller, wrapping a sent
 * name and body in a Message, and indexes manager components by their type argument. The
 * constructor calls the virtual InitFramework, so an override runs before the subclass's own
 * constructor body.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MagicFramework.Farmework.Core
{
    /// <summary>
    /// Base of the application facade: registers and sends commands through Controller, and keeps
    /// the managers, one per type, on the one GameObject it creates for them.
    /// </summary>
    public class Facade
    {
        private GameObject managerObject;
        private readonly Dictionary<Type, Component> managers = new Dictionary<Type, Component>();

        public Facade()
        {
            InitFramework();
        }

        protected virtual void InitFramework()
        {
        }

        public void RegisterCommand(string commandName, Type commandType)
        {
            Controller.Instance.RegisterCommand(commandName, commandType);
        }

        public void RemoveMultiCommand(string[] commandNames)
        {
            foreach (var commandName in commandNames)
            {
                Controller.Instance.RemoveCommand(commandName);
            }
        }

        public void SendMessageCommand(string name, object body)
        {
            Controller.Instance.ExecuteCommand(new Message(name, body));
        }

        public T AddManager<T>() where T : Component
        {
            if (managerObject == null)
            {
                // The object is made on the first AddManager. Unity's == also reports a destroyed
                // object as null, so a new one is made in that case too.
                managerObject = new GameObject("Managers");
            }
            var manager = managerObject.AddComponent<T>();
            // Adding the same T twice leaves both components on the object, but only the newer one
            // is kept in the dictionary.
            managers[typeof(T)] = manager;
            return manager;
        }

        public T GetManager<T>() where T : Component
        {
            Component manager;
            managers.TryGetValue(typeof(T), out manager);
            return (T)manager;
        }
    }
}
