using System;
using System.Collections.Generic;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// Named values that travel with a notification.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// A value not set reads as null.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object value;
                return this.values.TryGetValue(key, out value) ? value : null;
            }
            set
            {
                this.values[key] = value;
            }
        }
    }

    /// <summary>
    /// Lets the presenter and the pages tell each other of events by name. Observers are called on
    /// the posting thread, in the order they were added.
    /// </summary>
    internal static class NotificationCenter
    {
        private static readonly object observersLock = new object();
        private static readonly List<KeyValuePair<string, NotificationHandler>> observers = new List<KeyValuePair<string, NotificationHandler>>();

        public static void AddObserver(NotificationHandler handler, string notificationName)
        {
            lock (observersLock)
            {
                observers.Add(new KeyValuePair<string, NotificationHandler>(notificationName, handler));
            }
        }

        /// <summary>
        /// Removes every handler of the given object.
        /// </summary>
        public static void RemoveObserver(object observer)
        {
            lock (observersLock)
            {
                observers.RemoveAll(o => ReferenceEquals(o.Value.Target, observer));
            }
        }

        public static void PostNotification(object sender, string notificationName)
        {
            PostNotification(sender, notificationName, new NotificationEventArgs());
        }

        public static void PostNotification(object sender, string notificationName, NotificationEventArgs eventArgs)
        {
            List<NotificationHandler> handlers;
            lock (observersLock)
            {
                handlers = observers.FindAll(o => o.Key == notificationName).ConvertAll(o => o.Value);
            }
            foreach (NotificationHandler handler in handlers)
            {
                handler(sender, eventArgs);
            }
        }
    }
}
