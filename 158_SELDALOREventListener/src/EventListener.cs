/*
 * Relays property changes from many objects through one shared listener: each registered
 * INotifyPropertyChanged source has NotifyPropertyChanged attached to its PropertyChanged event.
 * That handler re-raises the event on this listener with the source's own sender and arguments.
 * Register and Unregister keep the source list and the subscriptions in step, and Dispose detaches
 * from every listed source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SELDALOR.EventListener
{
    /// <summary>
    ///     Event listener to register bindings to objects that need updatess
    ///     Property changes of every registered object are forwarded through PropertyChanged.
    /// </summary>
    public class EventListener : IEventListener, IDisposable
    {
        /// <summary>
        ///     List of the objects who really change someting
        ///     So the list are the sources of top invoke something
        /// </summary>
        private List<INotifyPropertyChanged> _eventSources;

        private bool _disposed;

        /// <summary>
        /// The static constructor fills this once, and because the constructor is private, it is
        /// the only instance the class creates.
        /// </summary>
        public static IEventListener Instance { get; private set; }

        static EventListener()
        {
            Instance = new EventListener();
        }

        private EventListener()
        {
            _eventSources = new List<INotifyPropertyChanged>();
        }

        #region IEventListener implementation

        public bool Register(INotifyPropertyChanged eventOwner)
        {
            if (eventOwner == null)
            {
                return false;
            }
            // A source already in the list returns true without subscribing again, so its events
            // are forwarded once, not once per Register call.
            if (_eventSources.Contains(eventOwner))
            {
                return true;
            }

            eventOwner.PropertyChanged += NotifyPropertyChanged;
            _eventSources.Add(eventOwner);

            return true;
        }

        public bool Unregister(INotifyPropertyChanged eventOwner)
        {
            if (eventOwner == null)
            {
                return false;
            }
            // An unknown source counts as success; only null returns false.
            if (!_eventSources.Contains(eventOwner))
            {
                return true;
            }

            eventOwner.PropertyChanged -= NotifyPropertyChanged;
            _eventSources.Remove(eventOwner);

            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Event listeners

        protected void NotifyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copying the delegate first keeps a subscriber removed between the check and the call
            // from turning it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion

        #region IDisposeable

        protected bool IsDisposed
        {
            get
            {
                lock (this)
                {
                    return _disposed;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Handlers are detached only when the first call passes true; any later call does
            // nothing beyond setting the flag again.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Free any other managed objects here.
                    foreach (var eventSource in _eventSources.Where(e=>e != null))
                    {
                        // Dispose managed ressurces by removing the event subscription
                        eventSource.PropertyChanged -= NotifyPropertyChanged;
                    }
                }
            }
            _disposed = true;
        }
        #endregion
    }
}
