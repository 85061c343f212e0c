// Stand-in for Unity's events (UnityEngine.Events): the callback delegates and the UnityEvents that UI controls raise.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// A list of parameterless listeners, called in the order they were added. A listener's exception
    /// goes to whoever invoked the event.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            // A copy, so a listener that adds listeners does not disturb this call.
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    /// <summary>
    /// A list of one-argument listeners, called in the order they were added.
    /// </summary>
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
