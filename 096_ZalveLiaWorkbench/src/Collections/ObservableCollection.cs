/*
 * Keeps a collection of base-typed items in step with an inner collection of a derived type, so an
 * edit on either side is repeated on the other. The base constructor copies the inner items once.
 * After that, changes raised by Inner are replayed here in Inner_CollectionChanged, and changes
 * made here are replayed onto Inner in OnCollectionChanged. Two flags are raised only for the
 * length of one replay, so the echo from the other side is ignored instead of bouncing back
 * forever.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;

namespace ZalveLia.Workbench.Collections
{
    [Serializable]
    public class ObservableCollection<TBase, TActual> : ObservableCollection<TBase> where TBase : class where TActual : class, TBase
    {
        public ObservableCollection(ObservableCollection<TActual> inner)
            : base(inner)
        {
            this._inner = inner;
            this.Inner.CollectionChanged += new NotifyCollectionChangedEventHandler(Inner_CollectionChanged);
        }

        /// <summary>
        /// _isFromBase is true while a change made here is being pushed into Inner; _isFromInner is
        /// true while a change from Inner is being applied here.
        /// </summary>
        bool _isFromBase, _isFromInner;
        /// <summary>
        /// Each event is applied as a single-item change at the event's own index, so both lists
        /// must hold the same items in the same order.
        /// </summary>
        void Inner_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_isFromBase == true)
                return;

            try
            {
                _isFromInner = true;

                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        this.Insert(e.NewStartingIndex, (TBase)e.NewItems[0]);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        this.RemoveAt(e.OldStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        this[e.OldStartingIndex] = (TBase)e.NewItems[0];
                        break;
                    case NotifyCollectionChangedAction.Move:
                        this.Move(e.OldStartingIndex, e.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        // A Reset from Inner clears this collection; the items left in Inner are
                        // not copied back.
                        this.Clear();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            finally
            {
                // The flag is cleared in finally, so a replay that throws does not leave every
                // later change from the other side ignored.
                _isFromInner = false;
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Listeners here are notified in both directions; the flag check below only stops a
            // change that came from Inner being sent back to it.
            base.OnCollectionChanged(e);
            if (_isFromInner == true)
                return;

            try
            {
                _isFromBase = true;

                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // The cast means any item added or set here must actually be a TActual; a
                        // plain TBase throws InvalidCastException.
                        this.Inner.Insert(e.NewStartingIndex, (TActual)e.NewItems[0]);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        this.Inner.RemoveAt(e.OldStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        this.Inner[e.OldStartingIndex] = (TActual)e.NewItems[0];
                        break;
                    case NotifyCollectionChangedAction.Move:
                        this.Inner.Move(e.OldStartingIndex, e.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        this.Inner.Clear();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            finally
            {
                _isFromBase = false;
            }
        }

        public ObservableCollection<TActual> Inner { get { return _inner; } }
        readonly ObservableCollection<TActual> _inner;
    }
}
