/*
 * Routes published events to subscribers by the closed ISubscriber<T> interfaces they implement,
 * holding them through weak references so the lists themselves never keep a subscriber alive.
 * Subscribe and Unsubscribe edit per-interface lists under one lock. Publish and
 * SynchronousPublish both go through MakeCalls, which takes a snapshot from GetSubscribers and
 * hands each subscriber's OnEvent to ThreadInvoker.Current outside the lock. Entries whose targets
 * were collected are pruned only when GetSubscribers runs, so a list can hold dead references
 * between publishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// Each Subscriber save a weak reference to the subscriber object.  EventAggregator
    /// will automatically remove subscriber when they are released.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        /// <summary>
        /// An object implementing several ISubscriber&lt;T&gt; interfaces gets one entry per
        /// interface, all sharing one WeakReference; one implementing none stores nothing.
        /// Subscribing the same object twice adds a second entry to each list, so it then receives
        /// each event twice. A null subscriber throws at GetType.
        /// </summary>
        public void Subscribe(object subscriber)
        {
            lock (m_lock)
            {
                // Store the weakreferencs to this type and all it's interfaces. 
                var closedGenericTypes = subscriber.GetType().GetInterfaces().Where(i => (i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(ISubscriber<>))));
                var weakRef = new WeakReference(subscriber);

                foreach (var i in closedGenericTypes)
                {
                    lock (m_lock)
                    {
                        List<WeakReference> typeList;

                        if (!m_eventSubscriberLists.TryGetValue(i, out typeList))
                        {
                            typeList = new List<WeakReference>();
                            m_eventSubscriberLists[i] = typeList;
                        }
                        typeList.Add(weakRef);
                    }
                }
                
                // Only clean up collection after Publish, not on every Subscribe.
            }
        }

        /// <summary>
        /// Removes at most one entry per interface list, matched by reference identity of the weak
        /// target, so an object subscribed twice needs two calls; an object never subscribed leaves
        /// the lists unchanged.
        /// </summary>
        public void Unsubscribe(object subscriber)
        {
            lock (m_lock)
            {
                // Remove all references to the specified subscriber object.
                var closedGenericTypes = subscriber.GetType().GetInterfaces().Where(i => (i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(ISubscriber<>))));

                foreach (var i in closedGenericTypes)
                {
                    List<WeakReference> typeList;
                    lock (m_lock)
                    {

                        if (m_eventSubscriberLists.TryGetValue(i, out typeList) == true)
                        {
                            var matchingIdx = typeList.IndexOf(x => x.Target == subscriber);
                            if (matchingIdx >= 0)
                            {
                                typeList.RemoveAt(matchingIdx);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converted to asynchronous method to avoid deadlock situations.
        /// </summary>
        public void Publish<TEvent>(TEvent eventToPublish)
        {
            MakeCalls<TEvent>(eventToPublish, false);
        }

        /// <summary>
        /// Makes synchronous calls and waits until all calls are completed (is asynchronousPublish == false).
        /// Deprecated. Please use Publish() instead.
        /// </summary>
        public void SynchronousPublish<TEvent>(TEvent eventToPublish)
        {
            MakeCalls<TEvent>(eventToPublish, true);
        }

        /// <summary>
        /// Looks up only the exact key ISubscriber&lt;TEvent&gt;, which follows the compile-time
        /// TEvent: Publish&lt;NameChangedArgs&gt; does not reach an object that implements just
        /// ISubscriber&lt;ScopedEventArgsBase&gt;. Returns a new list copied under the lock, empty
        /// when nobody subscribed.
        /// </summary>
        public List<ISubscriber<TEvent>> GetSubscribers<TEvent>()
        {
            List<ISubscriber<TEvent>> subscribers = new List<ISubscriber<TEvent>>();

            lock (m_lock)
            {
                List<WeakReference> typeList;

                if (m_eventSubscriberLists.TryGetValue(typeof(ISubscriber<TEvent>), out typeList))
                {
                    // Dead entries are gathered first and removed after the loop, since removing
                    // from typeList while enumerating it would throw.
                    var subscribersToRemove = new HashSet<WeakReference>();

                    // Remove all strong references
                    foreach (var subscriberReference in typeList)
                    {
                        var subscriber = subscriberReference.Target as ISubscriber<TEvent>;
                        if (subscriber.IsNotNull())
                        {
                            subscribers.Add(subscriber);
                        }
                        else
                        {
                            // Make list of subscribers to be removed later
                            subscribersToRemove.Add(subscriberReference);
                        }
                    }

                    if (subscribersToRemove.Count > 0)
                        typeList.RemoveAll(a => subscribersToRemove.Contains(a));
                }
            }

            return subscribers;
        }

        private void MakeCalls<TEvent>(TEvent theEvent, bool sendSych)
        {
            // Iterating this snapshot instead of the live list lets an OnEvent handler subscribe
            // or unsubscribe without disturbing the loop; subscribers are visited in subscription
            // order.
            var subscribers = GetSubscribers<TEvent>();

            foreach (var subscriber in subscribers)
            {
                var invoker = ThreadInvoker.Current;

                // The ten-second TimeSpan is passed once per subscriber, not once for the whole
                // publish; the asynchronous branch passes no limit.
                if (sendSych == true)
                    invoker.TryThreadInvoke(TimeSpan.FromSeconds(10), subscriber.OnEvent, theEvent);
                else
                    invoker.BeginThreadInvoke(subscriber.OnEvent, theEvent);
            }
        }

        /// <summary>
        /// Keyed by the closed ISubscriber&lt;T&gt; interface type; every read and change of these
        /// lists happens while m_lock is held.
        /// </summary>
        private readonly Dictionary<Type, List<WeakReference>> m_eventSubscriberLists = new Dictionary<Type, List<WeakReference>>();

        private readonly object m_lock = new object();
    }
}
