// Stands in for Com.Viperstudio.Events.EventDispatcher (helper library of the DragonBones 2.x C#
// port): listeners by event type, called in the order added.
using System.Collections.Generic;

namespace Com.Viperstudio.Events
{
    public class EventDispatcher
    {
        public delegate void EventHandler(Event e);

        private readonly Dictionary<string, List<EventHandler>> listeners = new Dictionary<string, List<EventHandler>>();

        public void AddEventListener(string type, EventHandler listener)
        {
            List<EventHandler> list;
            if (!listeners.TryGetValue(type, out list))
            {
                list = new List<EventHandler>();
                listeners[type] = list;
            }
            list.Add(listener);
        }

        /// <summary>Calls the listeners of the event's type.</summary>
        public void DispatchEvent(Event e)
        {
            List<EventHandler> list;
            if (!listeners.TryGetValue(e.Type, out list))
            {
                return;
            }
            foreach (EventHandler listener in list.ToArray())
            {
                listener(e);
            }
        }
    }
}
