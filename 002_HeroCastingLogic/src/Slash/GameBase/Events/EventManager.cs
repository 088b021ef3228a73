/*
 * Listeners are kept as one multicast delegate per event type. QueueEvent only stores the event,
 * and nothing reaches a listener until ProcessEvents, which Game.Update calls.
 */
namespace Slash.GameBase.Events
{
    using System.Collections.Generic;

    /// <summary>
    /// Queues events and passes them to the listeners of their type, in the order they were
    /// queued.
    /// </summary>
    public class EventManager
    {
        #region Fields

        private readonly Queue<Event> events = new Queue<Event>();

        /// <summary>
        /// Keys use object equality, so boxed enum values of the same type and value find one
        /// entry, while equal values of different enum types do not.
        /// </summary>
        private readonly Dictionary<object, EventDelegate> listeners = new Dictionary<object, EventDelegate>();

        #endregion

        #region Delegates

        public delegate void EventDelegate(Event e);

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Passes every queued event on, including those queued by the listeners meanwhile.
        /// </summary>
        public void ProcessEvents()
        {
            while (this.events.Count > 0)
            {
                Event e = this.events.Dequeue();
                EventDelegate listener;
                // After RemoveListener takes away the last callback, the entry holds null; an
                // event with no listener is dropped.
                if (this.listeners.TryGetValue(e.EventType, out listener) && listener != null)
                {
                    // If a listener throws, the rest of the queue stays for the next call.
                    listener(e);
                }
            }
        }

        public void QueueEvent(object eventType, object eventData = null)
        {
            this.events.Enqueue(new Event(eventType, eventData));
        }

        public void RegisterListener(object eventType, EventDelegate callback)
        {
            EventDelegate listener;
            this.listeners.TryGetValue(eventType, out listener);
            this.listeners[eventType] = listener + callback;
        }

        public void RemoveListener(object eventType, EventDelegate callback)
        {
            EventDelegate listener;
            if (this.listeners.TryGetValue(eventType, out listener))
            {
                // Delegate subtraction removes the last matching occurrence, and a callback that
                // was never added leaves the entry as it was.
                this.listeners[eventType] = listener - callback;
            }
        }

        #endregion
    }
}
