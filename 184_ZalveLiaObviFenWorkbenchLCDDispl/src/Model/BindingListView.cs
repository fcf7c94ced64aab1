/*
 * Keeps a filtered live view of a source list, in source order. It subscribes to the source's
 * change events and holds only the items the predicate does not reject. A parallel list of State
 * records, one per source index, records which items are visible, so that insertions can find
 * their visible neighbour and removals stay aligned. All updates run under one lock. The source
 * must implement INotifyCollectionChanged, or the setter's cast fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Model{
    public class BindingListView<T> : BindingList<T>
        where T : class{
        #region private fields
        private readonly object _collectionLock = new object();

        private IList<T> _sourceCollection;
        private Collection<State> _collectionStates;
        /// <summary>
        /// The predicate returns true to hide an item, and visibility is stored as its negation.
        /// </summary>
        private readonly Predicate<T> _filter;
        #endregion

        #region constructors
        #pragma warning disable 1591
        public BindingListView(Predicate<T> filter){
            _filter = filter;
        }
        #endregion


        #region public properties
        public IList<T> SourceCollection{
            get{ return _sourceCollection; }
            // Swapping the source empties the view, detaches from the old list and drops its
            // states. It then attaches to the new list and replays a Reset to rebuild states and
            // view. Setting null leaves an empty view and no states.
            set{
                Clear();
                if (_sourceCollection != null){
                    ((INotifyCollectionChanged) _sourceCollection).CollectionChanged -=
                        SourceCollection_CollectionChanged;
                    _collectionStates = null;
                }

                _sourceCollection = value;

                if (_sourceCollection != null){
                    ((INotifyCollectionChanged) _sourceCollection).CollectionChanged +=
                        SourceCollection_CollectionChanged;
                    SourceCollection_CollectionChanged(_sourceCollection,
                                                       new NotifyCollectionChangedEventArgs(
                                                           NotifyCollectionChangedAction.Reset));
                }
            }
        }

        public Predicate<T> Filter{
            get{ return _filter; }
        }
        #endregion

        #region private and protected methods
        private void SourceCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e){
            lock (_collectionLock){
                // Move is handled as a removal at OldStartingIndex followed by an insertion at
                // NewStartingIndex.
                switch (e.Action){
                    case NotifyCollectionChangedAction.Add:
                        OnAdd(e);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        OnRemove(e);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        OnReplace(e);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        OnRemove(e);
                        OnAdd(e);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        OnReset();
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Re-runs the filter on an item already in the source, for example after one of its
        /// properties changes. With the same object as old and new, DoReplace only adds it to the
        /// view or removes it.
        /// </summary>
        public void UpdateItem(T item){
            int index;
            lock (_collectionLock){
                index = _sourceCollection.IndexOf(item);
                DoReplace(item, item, index);
            }
        }

        public void UpdateItem(int index){
            lock (_collectionLock){
                T item = _sourceCollection[index];
                DoReplace(item, item, index);
            }
        }

        /// <summary>
        /// Rebuilds states and view from the whole source, which is needed when the predicate's
        /// answer may have changed for many items at once.
        /// </summary>
        public void CallReset(){
            lock (_collectionLock){
                OnReset();
            }
        }

        private void OnAdd(NotifyCollectionChangedEventArgs e){
            for (int i = 0; i < e.NewItems.Count; i++){
                T item = (T) e.NewItems[i];
                var state = new State();
                state.Visible = (!Filter(item));
                // The state is inserted at the item's source index, so states stay index-aligned
                // with the source.
                _collectionStates.Insert(i + e.NewStartingIndex, state);

                if (state.Visible){
                    // Example: states [visible, hidden, visible] and a new visible item at index
                    // 3. The scan finds index 2 visible, so the item goes right after source[2] in
                    // the view. With no earlier visible item it goes to the front.
                    T previous = FindPreviousVisible(i + e.NewStartingIndex);
                    if (previous == null){
                        Insert(0, item);
                    }
                    else{
                        int index = IndexOf(previous);
                        Insert(index + 1, item);
                    }
                }
            }
        }

        private void OnRemove(NotifyCollectionChangedEventArgs e){
            for (int i = 0; i < e.OldItems.Count; i++){
                T item = (T) e.OldItems[i];
                // Each removed item sits at OldStartingIndex in turn, because removing a state
                // shifts the next one down into that slot.
                _collectionStates.RemoveAt(e.OldStartingIndex);
                Remove(item);
            }
        }

        private void OnReplace(NotifyCollectionChangedEventArgs e){
            for (int i = 0; i < e.NewItems.Count; i++){
                T oldItem = (T) e.OldItems[i];
                T newItem = (T) e.NewItems[i];
                DoReplace(oldItem, newItem, i + e.NewStartingIndex);
            }
        }

        /// <summary>
        /// Four cases. Visible to visible swaps the object in place if it changed. Visible to
        /// hidden removes it from the view. Hidden to visible inserts it after the previous visible
        /// source item. Hidden to hidden does nothing. The state is updated last because
        /// FindPreviousVisible must not see the item's own state.
        /// </summary>
        private void DoReplace(T oldItem, T newItem, int index){
            State state = _collectionStates[index];
            bool isVisible = !Filter(newItem);
            if (state.Visible){
                if (isVisible){
                    if (!ReferenceEquals(oldItem, newItem)){
                        int indexlist = IndexOf(oldItem);
                        this[indexlist] = newItem;
                    }
                }
                else{
                    int index2 = IndexOf(oldItem);
                    RemoveAt(index2);
                }
            }
            else if (isVisible){
                T previous = FindPreviousVisible(index);
                if (previous == null){
                    Insert(0, newItem);
                }else{
                    int index2 = IndexOf(previous);
                    Insert(index2 + 1, newItem);
                }
            }

            state.Visible = isVisible;
        }

        private void OnReset(){
            // The states are replaced rather than cleared, so they are rebuilt in lockstep with
            // the source indices below.
            _collectionStates = new Collection<State>();
            Clear();

            for (int i = 0; i < _sourceCollection.Count; i++){
                T item = _sourceCollection[i];
                var state = new State();
                _collectionStates.Add(state);
                state.Visible = (!Filter(item));

                if (state.Visible){
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Scans backwards from index minus one and returns the nearest visible source item. It
        /// returns null when none exists, including for index 0.
        /// </summary>
        private T FindPreviousVisible(int index){
            index--;

            for (; index >= 0; index--){
                if (_collectionStates[index].Visible){
                    return _sourceCollection[index];
                }
            }

            return null;
        }
        #endregion

        #region private class
        private class State{
            public bool Visible { get; set; }
        }
        #endregion

        /// <summary>
        /// Returns the hidden items, those the predicate rejected, in source order, as a new list.
        /// </summary>
        public IList<T> GetFilteredItems(){
            var filteredItems = new List<T>();
            lock (_collectionLock){
                for (int i = 0; i < _collectionStates.Count; i++){
                    if (!_collectionStates[i].Visible){
                     filteredItems.Add(_sourceCollection[i]);   
                    }
                }
            }
            return filteredItems;
        }
    }
}
