/*
 * Provides a keyed publish/subscribe bus. Listeners register a MessageHandler per key, and
 * EventMessage keeps one multicast delegate for each key. Boardcast invokes every handler for the
 * event's key with an IEventData payload. The EventData classes carry the key plus one, two or
 * three typed values. The typed Boardcast overloads build that payload for the caller, so handlers
 * must cast the IEventData they receive to the EventData type with the same type arguments the
 * sender used.
 */
using System;
using System.Collections.Generic;

namespace Elvevex.Events
{
    /// <summary>
    /// Event payload with a single value.
    /// </summary>
    public class EventData<K, T> : IEventData<K>
    {
        private K _eventKey;
        public T Data;
        
        public EventData() { }
        public EventData(K name, T arg)
        {
            _eventKey = name;
            Data = arg;
        }

        public K EventKey
        {
            get { return _eventKey; }
            set { _eventKey = value; }
        }
    }

    public class EventData<K, T1, T2> : IEventData<K>
    {
        private K _eventKey;
        public T1 Data1;
        public T2 Data2;
        
        public EventData() { }
        public EventData(K name, T1 arg1, T2 arg2)
        {
            _eventKey = name;
            Data1 = arg1;
            Data2 = arg2;
        }
        public K EventKey
        {
            get { return _eventKey; }
            set { _eventKey = value; }
        }
    }

    public class EventData<K, T1, T2, T3> : IEventData<K>
    {
        private K _eventKey;
        public T1 Data1;
        public T2 Data2;
        public T3 Data3;
        
        public EventData() { }
        public EventData(K name, T1 arg1, T2 arg2, T3 arg3)
        {
            _eventKey = name;
            Data1 = arg1;
            Data2 = arg2;
            Data3 = arg3;
        }

        public K EventKey 
        {
            get { return _eventKey; }
            set { _eventKey = value; }
        }
    }

    /// <summary>
    /// Keys are matched by the dictionary's default equality for K.
    /// </summary>
    public class EventMessage<K>
    {
        public delegate void MessageHandler(IEventData<K> data);

        /// <summary>
        /// One combined delegate per key. A key is present only while at least one handler is
        /// attached, because RemoveListener deletes it once the delegate becomes null.
        /// </summary>
        private Dictionary<K, MessageHandler> _lstHandler;

        public EventMessage()
        {
            _lstHandler = new Dictionary<K, MessageHandler>();
        }

        public void AddListener(K eventKey, MessageHandler handler)
        {
            // The key is seeded with null so the indexer read below does not throw;
            // Delegate.Combine(null, handler) returns just handler.
            if (!_lstHandler.ContainsKey(eventKey))
                _lstHandler.Add(eventKey, null);
            // Adding the same handler twice makes it run twice per broadcast, and handlers run in
            // the order they were added.
            _lstHandler[eventKey] =(MessageHandler) Delegate.Combine(_lstHandler[eventKey], handler);
        }

        public void RemoveListener(K eventKey, MessageHandler handler)
        {
            if (_lstHandler.ContainsKey(eventKey))
            {
                // Delegate.Remove drops only the last matching occurrence of handler, so one of
                // two identical registrations survives a single removal.
                _lstHandler[eventKey] = (MessageHandler)Delegate.Remove(_lstHandler[eventKey], handler);
                if (_lstHandler[eventKey] == null)
                {
                    _lstHandler.Remove(eventKey);
                }
            }
        }

        /// <summary>
        /// Does nothing when no listener is registered for the key.
        /// </summary>
        public void Boardcast(IEventData<K> eventData)
        {
            if (_lstHandler.ContainsKey(eventData.EventKey))
            {
                _lstHandler[eventData.EventKey](eventData);
            }
        }

        public void Boardcast<T>(K eventKey, T data)
        {
            // For example, Boardcast(key, 5) sends an EventData<K, int>, and a handler must cast
            // to that type to read Data.
            Boardcast(new EventData<K, T>() { EventKey = eventKey, Data = data });
        }

        public void Boardcast<T1, T2>(K eventKey, T1 data1, T2 data2)
        {
            Boardcast(new EventData<K, T1, T2>() { EventKey = eventKey, Data1 = data1, Data2 = data2 });
        }

        public void Boardcast<T1, T2, T3>(K eventKey, T1 data1, T2 data2, T3 data3)
        {
            Boardcast(new EventData<K, T1, T2, T3>() { EventKey = eventKey, Data1 = data1, Data2 = data2, Data3 = data3 });
        }

        public void Boardcast(K eventKey)
        {
            // Sends an EventData<K, object> whose Data is null, so handlers still receive the key.
            Boardcast<object>(eventKey, null);
        }
    }
}
