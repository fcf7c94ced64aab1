/*
 * Routes notification packets to delegates registered under a notification name. Handlers for one
 * name are combined into a single multicast delegate. Removal matches a delegate's Target object,
 * so all handlers belonging to one object can be dropped at once, and PostNotification invokes the
 * delegate named by the packet's notification entry.
 */
using System.Net.Sockets;
using System.Collections.Generic;


using TorvaZa.FactoryTalk.FTActivationBoost;

namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
    internal class BroadcastCenter
    {
        /// <summary>
        /// A key exists only while at least one handler remains under it, because RemoveObserver
        /// deletes a key once its delegate becomes null.
        /// </summary>
        private Dictionary<string, BroadcastHandler> notificationDictionary = new Dictionary<string, BroadcastHandler>();

        public void AddObserver(BroadcastHandler observer, string notificationName)
        {
            lock (notificationDictionary)
            {
                if (!notificationDictionary.ContainsKey(notificationName))
                {
                    notificationDictionary.Add(notificationName, observer);
                }
                else
                {
                    // Adding the same handler twice subscribes it twice, so it then runs twice per
                    // notification.
                    notificationDictionary[notificationName] += observer;
                }
            }
        }

        public void RemoveObserver(object target, string notificationName)
        {
            lock (notificationDictionary)
            {
                if (notificationDictionary.ContainsKey(notificationName))
                {
                    List<BroadcastHandler> deleteList = new List<BroadcastHandler>();
                    // Target is compared by reference, so passing null removes handlers bound to
                    // static methods.
                    foreach (BroadcastHandler subscribedHandler in notificationDictionary[notificationName].GetInvocationList())
                    {
                        if (subscribedHandler.Target == target)
                        {
                            deleteList.Add(subscribedHandler);
                        }
                    }

                    foreach (BroadcastHandler subscribedHandler in deleteList)
                    {
                        notificationDictionary[notificationName] -= subscribedHandler;
                    }

                    if (notificationDictionary[notificationName] == null)
                    {
                        notificationDictionary.Remove(notificationName);
                    }
                }
            }
        }

        public void RemoveObserver(object target)
        {
            lock (notificationDictionary)
            {
                List<string> keyList = new List<string>(notificationDictionary.Keys);
                foreach (string key in keyList)
                {
                    // The nested call takes the same lock again, which Monitor allows on the same
                    // thread. The keys are copied first because the nested call may remove
                    // entries.
                    RemoveObserver(target, key);
                }
            }
        }

        internal void PostNotification(object sender, Packet packet)
        {
            try
            {
                string notification = packet["notification"];

                if (string.IsNullOrEmpty(notification))
                {
                    return;
                }

                if (notificationDictionary.ContainsKey(notification))
                {
                    // Handlers run on the posting thread. An exception from any handler is caught
                    // by the empty catch below, which also stops the later handlers of the same
                    // delegate.
                    notificationDictionary[notification](sender, new BroadcastEventArgs(packet));
                }
            }
            catch {}
        }
    }
}
