/*
 * Provides static helpers that compare and reorder element collections, and a collection that
 * disposes owned items when cleared and removes ranges with a single notification. While an item
 * is moved or replaced, it is pushed on a stack so that ownership checks report it as not owned
 * during the base operation. The stack is popped in finally blocks, so it stays balanced even when
 * the base throws. RemoveRange turns off list-change events and suspends collection-change
 * notifications, then raises one Reset and one Remove.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Internal;

namespace ZalveLia.ObviFen.ComponentModel {
    public class Isa5Collection  {
        /// <summary>
        /// Two null references are equal through the reference check. Otherwise the counts must
        /// match, and elements are compared by position with Equals, from the last index down.
        /// </summary>
        public static bool ItemsEquals( IAcfCollection collectionA, IAcfCollection collectionB ) {
            if ( Object.ReferenceEquals( collectionA, collectionB ) ) {
                return true;
            }

            if ( collectionA == null || collectionB == null ) {
                return false;
            }

            if ( collectionA.BindingList.Count != collectionB.BindingList.Count ) {
                return false;
            }

            int i = collectionB.BindingList.Count;

            while ( i-- > 0 ) {
                if ( !collectionA.BindingList[i].Equals( collectionB.BindingList[i] ) ) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Items are moved into sortedList order one at a time. Items not in the collection are
        /// skipped without taking a slot, and items missing from sortedList stay after the sorted
        /// ones. Example: [a,b,c] with sortedList [c,x,a] moves c from 2 to 0, giving [c,a,b]. It
        /// then skips x, finds a already at 1, and ends as [c,a,b].
        /// </summary>
        public static void SortItems<T>( IAcfCollection<T> collectionA, IList<T> sortedList ) 
            where T : IAcfElement {
            int index = 0;

            foreach ( var item in sortedList ) {
                int oldIndex = collectionA.IndexOf( item );

                if ( oldIndex == -1 ) {
                    continue;
                }

                if ( oldIndex != index ) {
                    collectionA.Move( oldIndex, index );
                }

                index++;
            }
        }
    }

    public class Isa5Collection<T> : AcfCollection<T>, IIsa5RemoveRangeHelper where T : class, IAcfElement {
        /// <summary>
        /// Holds the items currently being moved or replaced. IsAggregatorOwnsItem searches it by
        /// reference.
        /// </summary>
        readonly Stack<T> _movingItems = new Stack<T>();

        public Isa5Collection() {
        }

        public Isa5Collection( Guid addFeature, Guid removeFeature )
            : base( addFeature, removeFeature ) {
        }

        public Isa5Collection( IEnumerable<T> initialCollection )
            : base( initialCollection ) {
        }

        public Isa5Collection( Guid addFeature, Guid removeFeature, IEnumerable<T> initialCollection )
            : base( addFeature, removeFeature, initialCollection ) {
        }

        public Isa5Collection( IList<T> list )
            : base( list ) {
        }

        protected override void ClearItemsCore() {
            // The snapshot is taken before clearing. Stack enumerates in list order, so Pop
            // disposes items from last to first, after they are already out of the collection.
            Stack<T> items = new Stack<T>( this );

            base.ClearItemsCore();

            while ( items.Any() ) {
                DisposeItem( items.Pop() );
            }
        }

        protected override void MoveItemCore( int oldIndex, int newIndex ) {
            if ( oldIndex < 0 || oldIndex >= Count 
                || newIndex < 0 || newIndex >= Count ) {
                throw new IndexOutOfRangeException();
            }

            _movingItems.Push( this[oldIndex] );
            try {
                base.MoveItemCore( oldIndex, newIndex );
            }
            finally {
                _movingItems.Pop();
            }
        }

        protected override void SetItemCore( int index, T item ) {
            // Setting the same reference returns early. An index at or past Count goes to the base
            // without marking anything as moving.
            if ( index < Count ) {
                T oldItem = this[index];

                if ( Object.ReferenceEquals( item, oldItem ) ) {
                    return;
                }

                _movingItems.Push( oldItem );
                try {
                    base.SetItemCore( index, item );
                }
                finally {
                    _movingItems.Pop();
                }
            }
            else {
                base.SetItemCore( index, item );
            }
        }

        protected override bool IsAggregatorOwnsItem( T item ) {
            // An item on the moving stack counts as not owned, whatever the base reports.
            return !_movingItems.Any( movingItem => Object.ReferenceEquals( item, movingItem ) ) && base.IsAggregatorOwnsItem( item );
        }
        
        private void DisposeItem( T item ) {
            // Dispose runs only for IDisposable items that the ownership check still reports as
            // owned.
            if ( IsAggregatorOwnsItem( item ) && item is IDisposable ) {
                ( (IDisposable)item ).Dispose();
            }
        }

        public virtual void RemoveRange( int startIndex, int count ) {
            if ( startIndex < 0 || startIndex + count > Count ) {
                throw new ArgumentOutOfRangeException();
            }

            List<IAcfElement> itemsToNotify = new List<IAcfElement>();

            bool listChangedEvent = RaiseListChangedEvents;
            try {
                RaiseListChangedEvents = false;

                using (_notifyCollectionChangeManager.CreateNotificationSuspendToken()) {
                    // Removing from the end keeps the lower indices valid, so itemsToNotify holds
                    // the items in reverse order. Example: startIndex 2 and count 3 remove indices
                    // 4, 3 and 2, and list them in that order.
                    for ( int i = startIndex + count - 1; i >= startIndex; i-- ) {
                        itemsToNotify.Add( this[i] );
                        RemoveAt( i );
                    }
                }
            }
            finally {
                // Because this is in finally, the flag is restored and both notifications are
                // raised even if a removal throws. The Remove event carries startIndex and all
                // removed items in one event.
                RaiseListChangedEvents = listChangedEvent;
                NotifyListChanged( new ListChangedEventArgs( ListChangedType.Reset, -1 ) );
                NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs = new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Remove, itemsToNotify, startIndex );
                _notifyCollectionChangeManager.NotifyCollectionChanged( this, notifyCollectionChangedEventArgs );
            }
        }
    }
}
