/*
 * Immutable message that carries a name, an optional body and an optional type string; Controller
 * dispatches on Name and passes Body to event handlers.
 */
using MagicFramework.Farmework.Interfaces;

namespace MagicFramework.Farmework.Core
{
    public class Message:IMessage
    {
        private string m_name;
        private string m_type;
        private object m_body;
        /// <summary>
        /// Leaves Type null.
        /// </summary>
        public Message(string name, object body) : this(name, body, null)
        {
        }

        public Message(string name, object body, string type)
        {
            m_name = name;
            m_body = body;
            m_type = type;
        }

        public override string ToString()
        {
            // A null Body or Type prints as the word null instead of throwing.
            string msg = "Notification Name: " + Name;
            msg += "\nBody:" + ((Body == null) ? "null" : Body.ToString());
            msg += "\nType:" + ((Type == null) ? "null" : Type);
            return msg;
        }

        public virtual string Name { get { return m_name; } }
        public virtual object Body { get { return m_body; } }
        public virtual string Type { get { return m_type; } }
    }
}
