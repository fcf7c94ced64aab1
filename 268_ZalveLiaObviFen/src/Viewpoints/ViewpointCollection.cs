using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Collections.Specialized;
using System.Threading;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Viewpoints
{
    /// <summary>
    /// View collection that listens to a source collection through weak events, so the source does
    /// not keep this collection alive.
    /// </summary>
    public class ViewpointCollection<T> : Isa5Collection<T>, IWeakEventListener
        where T : class, IAcfElement
    {
        private SyncEventHandlerGateway _syncEventHandler;

        private INotifyCollectionChanged _homologousCollection;

        public ViewpointCollection(Guid addFeature, Guid removeFeature)
            : base(addFeature, removeFeature)
        {
            this.Initialization();
        }

        public ViewpointCollection()
        {
            this.Initialization();
        }

        private void Initialization()
        {
            this.RaiseItemChangedEvents = true;
            this.RaiseRelayedEvents = false;
        }


        /// <summary>
        /// Drops the weak listener on finalization, unless the process is already shutting down.
        /// </summary>
        ~ViewpointCollection()
        {
            this.UnsubscribeFromHomologousCollection(this._homologousCollection);
        }

        /// <summary>
        /// Release resource of this object.
        /// </summary>
        /// <param name='disposing'>
        /// Determinate wether to release resource of all objects reference by this object
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this._syncEventHandler != null)
            {
                this._syncEventHandler.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void NotifyListChangedCore(object sender, ListChangedEventArgs args)
        {
            // Copies the event args so the property descriptor, or else the old index, is passed
            // on in a new instance.
            ListChangedEventArgs listChangedEventArgs = args.PropertyDescriptor != null
                                                                    ? new ListChangedEventArgs(args.ListChangedType, args.NewIndex, args.PropertyDescriptor)
                                                                    : new ListChangedEventArgs(args.ListChangedType, args.NewIndex, args.OldIndex);

            base.NotifyListChangedCore(sender, listChangedEventArgs);
        }

        /// <summary>
        /// Clean up something after the collection were changed and the homologous collection were reset.
        /// </summary>
        /// <remarks>Because the collection has been reset, so you there will not be any chance to dispose the element in the <see cref="NotifyCollectionChangedAction.Remove"/>
        /// while the <see cref="NotifyCollectionChangedAction.Reset"/> happen.
        /// </remarks>
        protected virtual void PostWeakEventResetCleanUp(T item)
        { 
        }

        /// <summary>
        /// Receive events from the centralized event manager.
        /// </summary>
        /// <param name='managerType'>The <see cref='System.Type'/> of the <see cref='System.Windows.WeakEventManager'/> calling this method.</param>
        /// <param name='sender'>Object that originated the event.</param>
        /// <param name='e'>Event data.</param>
        /// <returns>
        ///     <see langword="true"/> if the listener handled the event. It is considered an error by the <see cref='System.Windows.WeakEventManager'/> handling <b>in some way.</b>
        /// </returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (((managerType == typeof(CollectionChangedEventManager)) && (e is NotifyCollectionChangedEventArgs)))
            {
                NotifyCollectionChangedEventArgs args = ((NotifyCollectionChangedEventArgs)(e));
                
                ListChangedType listChangedType;

                NotifyCollectionChangedAction action = args.Action;
                
                // Only Replace from the source is acted on, and it is raised as a full Reset.
                // Other actions are reported as handled but otherwise ignored.
                if (action == NotifyCollectionChangedAction.Replace)
                {
                    listChangedType = ListChangedType.Reset;
                }
                else
                {
                    return true;
                }

                this.NotifyListChanged(new ListChangedEventArgs(listChangedType, null));

                if (listChangedType == ListChangedType.Reset)
                {
                    // After a Reset, item removals give no per-item notice, so cleanup runs here
                    // for the replaced position, and only if that index is still in range.
                    if (args.NewStartingIndex >= 0 && args.NewStartingIndex < this.Count)
                    {
                        this.PostWeakEventResetCleanUp(this[args.NewStartingIndex]);
                    }
                }
                
                return true;
            }
            
            // Returning false tells the weak event manager this event type was not handled.
            return false;
        }

        private void UnsubscribeFromHomologousCollection(INotifyCollectionChanged homologousCollection)
        {
            if (Environment.HasShutdownStarted || homologousCollection == null)
            {
                return;
            }
                
            CollectionChangedEventManager.RemoveListener(homologousCollection, this);
        }

        /// <summary>
        /// Null is ignored. Only the last source is stored, so only that one is unsubscribed on
        /// finalization.
        /// </summary>
        public void SubscribeToHomologousCollection(INotifyCollectionChanged homologousCollection)
        {
            if (homologousCollection == null)
            {
                return;
            }
            
            this._homologousCollection = homologousCollection;
            
            CollectionChangedEventManager.AddListener(this._homologousCollection, this);
        }

        /// <summary>
        /// Calls each handler on the synchronization context that was current when it was added.
        /// </summary>
        public class SyncEventHandlerGateway : AcfPart
        {
            private readonly Dictionary<Delegate, SynchronizationContext> _delegates;

            public SyncEventHandlerGateway()
            {
                this._delegates = new Dictionary<Delegate, SynchronizationContext>();
            }

            public void Add(Delegate handler)
            {
                // Adding the same handler twice throws, because the dictionary key must be unique.
                // The context is null when none is current.
                this._delegates.Add(handler, SynchronizationContext.Current);
            }

            public void Remove(Delegate handler)
            {
                this._delegates.Remove(handler);
            }

            public bool Any()
            {
                return this._delegates.Any();
            }

            /// <summary>
            ///  Release resource of this object.
            /// </summary>
            /// <param name="disposing">
            ///  Determinate wether to release resource of all objects reference by this object
            /// </param>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    this._delegates.Clear();
                }

                base.Dispose(disposing);
            }

            /// <summary>
            /// Marshalling is only needed when a context exists and the target does not already
            /// handle thread affinity itself.
            /// </summary>
            public static bool IsRequired(Delegate handler)
            {
                return SynchronizationContext.Current != null      // using synchronization context.
                    && !(handler.Target is ISynchronizeInvoke) && !(handler.Target is DispatcherObject); // not necessarily automatic thread affinity.
            }

            public void Invoke<TArgs>(object sender, TArgs args)
            {
                // Works on a snapshot so handlers may add or remove handlers while the loop runs.
                var delegates = this._delegates.ToList();

                foreach (var @delegate in delegates)
                {
                    var handler = @delegate.Key;
                    var synchtonizationContext = @delegate.Value;

                    // Send blocks until the handler finishes. A handler added with no context has
                    // a null value here, and the call then throws.
                    synchtonizationContext.Send(
                        (param) =>
                        {
                            try
                            {
                                // An exception thrown inside a handler comes back as
                                // TargetInvocationException and is swallowed, so the other
                                // handlers still run.
                                handler.DynamicInvoke(sender, args);
                            }
                            catch (System.Reflection.TargetInvocationException)
                            {
                            }
                        },
                        null);
                }
            }
        }
    }
}
