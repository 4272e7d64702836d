using System;
using System.Collections.Generic;
using SyvaRex.Server.Common.Core.Collections;

namespace SyvaRex.Client.Common.Controllers
{
    /// <summary>
    /// Passes named events between widgets and forms that do not know each other: an editor
    /// publishes, for example, "CustomerEntityTextChanged" with its new text, and the table of
    /// that entity, which subscribed under the same name, filters itself.
    /// </summary>
    public class EventAggregator
    {
        private static EventAggregator _Instance;

        private readonly DictionaryMap<string, List<Action<object>>> _Subscribers =
            new DictionaryMap<string, List<Action<object>>>();

        protected EventAggregator()
        {
        }

        public static EventAggregator GetInstance()
        {
            return _Instance ?? (_Instance = new EventAggregator());
        }

        public void Subscribe(string eventName, Action<object> handler)
        {
            List<Action<object>> handlers = _Subscribers[eventName];
            if (handlers == null)
            {
                handlers = new List<Action<object>>();
                _Subscribers.Put(eventName, handlers);
            }
            handlers.Add(handler);
        }

        /// <summary>
        /// Calls every handler subscribed under the name, in the order of subscription.
        /// </summary>
        public void Publish(string eventName, object payload)
        {
            List<Action<object>> handlers = _Subscribers[eventName];
            if (handlers == null)
            {
                return;
            }
            foreach (Action<object> handler in handlers.ToArray())
            {
                handler(payload);
            }
        }
    }
}
