/*
 * Keeps a registry of named events, each mapped to one combined delegate, so derived managers can
 * publish names, attach or detach typed handlers and raise them. A name must be published before
 * any handler can be attached or the event fired; publishing stores a null delegate as the empty
 * slot. Every read and write of the dictionary goes through one lock object. Firing takes a
 * snapshot of the delegate under that lock but invokes it outside. A repeated publish, an unknown
 * name or a mismatched argument type on subscribe is logged and reported as false rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using SELDALOR.Logger;
using System.Reflection;
using System.Diagnostics;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload.EventMgrCore
{
    internal abstract class EventManagerBase
    {
        /// <summary>
        /// Maps each published name to its current multicast handler; a null value means the name
        /// is published but has no subscribers.
        /// </summary>
        private readonly Dictionary<string, Delegate> _delegatesDict = new Dictionary<string, Delegate>();

        private readonly object _syncLock = new object();

        private static ICCWLogger _logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static ICCWLogger Logger
        {
            // Created on first access; GetCurrentMethod here is the getter itself, so the logger
            // is named after EventManagerBase even when a derived class is the one logging.
            get { return _logger ?? (_logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); }
        }

        protected bool Publish(string eventName)
        {
            lock (_syncLock)
            {
                // IsContainedKey takes the same lock again on the same thread, which C# locks
                // allow, so the check and the Add stay one atomic step.
                if (!IsContainedKey(eventName))
                {
                    _delegatesDict.Add(eventName, null);
                    return true;
                }

                RmdLogUtilities.ErrorFormat(Logger, "The Event {0} has been published.", eventName);
                return false;
            }
        }

        /// <summary>
        /// Each name is published on its own: a duplicate only logs an error, and the loop goes on
        /// with the remaining names.
        /// </summary>
        protected void Publish(IList<string> eventNames)
        {
            foreach (var eventName in eventNames)
            {
                Publish(eventName);
            }
        }

        protected bool IsContainedKey(string eventName)
        {
            lock (_syncLock)
            {
                return _delegatesDict.ContainsKey(eventName);
            }
        }

        protected bool InnerSubscribe<A>(string keyName, EventHandler<A> eventHandler)
            where A : EventArgs
        {
            lock (_syncLock)
            {
                if (IsContainedKey(keyName))
                {
                    var temp = _delegatesDict[keyName];
                    if (temp == null)
                    {
                        _delegatesDict[keyName] = eventHandler;
                        return true;
                    }

                    // Removing before combining keeps a handler from being listed twice:
                    // subscribing the same handler again moves it to the end instead of making it
                    // run twice per fire.
                    if (temp is EventHandler<A>)
                    {
                        temp = EventHandler<A>.Remove((EventHandler<A>)temp, eventHandler);
                        _delegatesDict[keyName] = EventHandler<A>.Combine((EventHandler<A>)temp, eventHandler);
                        return true;
                    }
                    else
                    {
                        RmdLogUtilities.ErrorFormat(Logger, "Subscribe fail when register a handler which key is {0} because of the type of eventarg are mismatch", keyName);
                        return false;
                    }
                }
                RmdLogUtilities.ErrorFormat(Logger, "{0} of key name is not exist when calls InnerSubscribe method", keyName);
                return false;
            }
        }

        protected bool InnerUnsubscribe<A>(string keyName, EventHandler<A> eventHandler)
            where A : EventArgs
        {
            lock (_syncLock)
            {
                if (IsContainedKey(keyName))
                {
                    var temp = (EventHandler<A>)_delegatesDict[keyName];
                    temp = (EventHandler<A>)EventHandler<A>.Remove((EventHandler<A>)temp, eventHandler);
                    _delegatesDict[keyName] = temp;
                    return true;
                }
                RmdLogUtilities.ErrorFormat(Logger, "{0} of key name is not exist when calls InnerUnsubscribe method", keyName);
                return false;
            }
        }

        protected bool InnerFire<A>(string keyName, object sender, A args, bool asyncCall)
            where A : EventArgs
        {
            Delegate invokerDelegate = null;

            lock (_syncLock)
            {
                if (!IsContainedKey(keyName))
                {
                    RmdLogUtilities.ErrorFormat(Logger, "{0} of keyname is not exist when call the InnerFire method.", keyName);
                    return false;
                }

                // Delegates are immutable, so this reference is a fixed snapshot; invoking it
                // after the lock is released lets handlers subscribe or unsubscribe without
                // blocking on this lock.
                invokerDelegate = _delegatesDict[keyName];
                if (invokerDelegate == null)
                {
                    // A published event with no subscribers counts as a successful fire.
                    return true;
                }
            }

            if (asyncCall)
            {
                EventHelper.FireAsync(invokerDelegate, sender, args);

            }
            else
            {
                EventHelper.FireSync(invokerDelegate, sender, args);
            }

            return true;
        }
    }
}
