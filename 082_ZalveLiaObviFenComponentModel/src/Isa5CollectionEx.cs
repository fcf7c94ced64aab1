/*
 * Extends the collection with delay tokens that hold back list-change notifications for inserts
 * and replay them when a token is removed. Creating a token also takes a suspend token from the
 * change manager and appends it to a list. While any token exists, each insert queues an ItemAdded
 * notification on the most recently created token. Removing a token disposes its suspend token and
 * then replays its queue in arrival order through NotifyListChangedCore.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Internal;
using System;

namespace ZalveLia.ObviFen.ComponentModel {
    public class Isa5CollectionEx<T> : Isa5Collection<T>, INotificationSuspendOwner
            where T : class, IAcfElement {

        [NonSerialized]
        List<AcfNotificationDelayToken> _notificationDelayTokens;

        public Isa5CollectionEx() {
        }

        public Isa5CollectionEx( Guid addFeature, Guid removeFeature )
            : base( addFeature, removeFeature ) {
        }

        public Isa5CollectionEx( IEnumerable<T> initialCollection )
            : base( initialCollection ) {
        }

        public Isa5CollectionEx( Guid addFeature, Guid removeFeature, IEnumerable<T> initialCollection )
            : base( addFeature, removeFeature, initialCollection ) {
        }

        public Isa5CollectionEx( IList<T> list )
            : base( list ) {
        }

        protected override void InsertItemCore( int index, T item ) {
            // The notification is queued before the insert runs. When nothing is delayed, nothing
            // is queued and the insert proceeds the same way.
            if ( IsNotificationsDelayed( this, new ListChangedEventArgs( ListChangedType.ItemAdded, index ) ) ) {
                base.InsertItemCore( index, item );
            }
            else {
                base.InsertItemCore( index, item );
            }
        }

        public IDisposable CreateNotificationDelayToken() {
            if ( _notificationDelayTokens == null ) {
                _notificationDelayTokens = new List<AcfNotificationDelayToken>();
            }

            var token = new AcfNotificationDelayToken( this );
            token.NotificationSuspendToken = _notifyChangeManager.CreateNotificationSuspendToken();
            _notificationDelayTokens.Add( token );
            return token;
        }

        bool IsNotificationsDelayed( object sender, ListChangedEventArgs args ) {
            bool isNotificationsDelayed = IsNotificationsDelayed();

            if ( isNotificationsDelayed ) {
                // Only the newest token collects notifications. With nested tokens, an inner
                // token's queue replays when it is removed, even while outer tokens remain.
                var token = _notificationDelayTokens.Last();
                token.NotificationDelayed.Enqueue( new AcfNotificationDelay( sender, args ) );
            }

            return isNotificationsDelayed;
        }

        bool IsNotificationsDelayed() {
            return _notificationDelayTokens != null && _notificationDelayTokens.Count > 0;
        }

        /// <summary>
        /// Tokens of other types are ignored. Replay starts only after this token's suspend token
        /// has been disposed.
        /// </summary>
        public void RemoveNotificationSuspendToken( AcfNotificationSuspendToken token ) {
            var exToken = token as AcfNotificationDelayToken;

            if ( exToken != null ) {
                _notificationDelayTokens.Remove( exToken );
                exToken.NotificationSuspendToken.Dispose();

                while ( exToken.NotificationDelayed.Count > 0 ) {
                    var notificationDelay = exToken.NotificationDelayed.Dequeue();
                    NotifyListChangedCore( notificationDelay.Sender, notificationDelay.Args );
                }
            }
        }
    }

    class AcfNotificationDelay : IListChangedDelay {
        public AcfNotificationDelay( object sender, ListChangedEventArgs args ) {
            Sender = sender;
            Args = args;
        }

        public object Sender { get; private set; }

        public ListChangedEventArgs Args { get; private set; }
    }

    class AcfNotificationDelayToken : AcfNotificationSuspendToken {
        public AcfNotificationDelayToken( INotificationSuspendOwner owner )
            : base( owner ) {
            NotificationDelayed = new Queue<IListChangedDelay>();
        }

        public Queue<IListChangedDelay> NotificationDelayed { get; private set; }

        public IDisposable NotificationSuspendToken { get; set; }
    }
}
