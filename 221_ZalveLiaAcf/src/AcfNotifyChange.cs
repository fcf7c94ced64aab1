using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Collections;
using System.ComponentModel;
#if !SILVERLIGHT
using System.ComponentModel.Design.Serialization;
#endif

namespace ZalveLia.Acf
{
	/// <summary>
	/// Is the base class of all persistence capable objects.
	/// The NotifyChange class supports the implementation of a change notification strategy.
	/// </summary>
	[Serializable]
	public abstract class AcfNotifyChange : AcfRetentiveEventInvocation, IAcfNotifyChange, INotificationSuspendOwner
	{
		#region event handling
		[NonSerialized]
		private ListChangedEventHandler _listChangedEventHandler;
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChangedEventHandler;
		[NonSerialized]
		private PropertyChangingEventHandler _propertyChangingEventHandler;

		#endregion event handling

		protected abstract void SetParentCore(IAcfElement newParent);
		public virtual bool RaiseRelayedEvents
		{
			get{ return true; }
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (EventSyncRoot)
				{
					_propertyChangingEventHandler = null;
					_propertyChangedEventHandler = null;
					_listChangedEventHandler = null;
					_notificationSuspendTokens = null;
					_changedProperties = null;
				}
			}
			base.Dispose(disposing);
		}
		#region Notify

		protected void NotifyPropertyChanging(string propertyName)
		{
			NotifyPropertyChangingCore(this, propertyName);
		}

		protected virtual void NotifyPropertyChangingCore(object sender, string propertyName)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				throw new System.ArgumentNullException("propertyName");
			}
			NotifyPropertyChangingCore(sender, new PropertyChangingEventArgs(propertyName));
		}

		protected void NotifyPropertyChangingCore(object sender, PropertyChangingEventArgs args)
		{
			if (_propertyChangingEventHandler != null && !IsNotificationsSuspended())
			{
				base.InvokeEventHandlerNonRecursive(_propertyChangingEventHandler, sender, args);
			}
		}
		public void SimulateNotifyPropertyChanging(string propertyName)
		{
			NotifyPropertyChangingCore(this, propertyName);
		}
		public void SimulateNotifyPropertyChanged(string propertyName)
		{
			NotifyPropertyChangedCore(this, propertyName);
		}

		protected void NotifyPropertyChanged(string propertyName)
		{
			NotifyPropertyChangedCore(this, propertyName);
		}

		protected virtual void NotifyPropertyChangedCore(object sender, string propertyName)
		{
			if (string.IsNullOrEmpty(propertyName))
			{
				throw new System.ArgumentNullException("propertyName");
			}
			NotifyPropertyChangedCore(sender, new PropertyChangedEventArgs(propertyName));
		}

		protected void NotifyPropertyChangedCore(object sender, PropertyChangedEventArgs args)
		{
			if (_propertyChangedEventHandler != null && !IsNotificationsSuspended())
			{
				InvokeEventHandlerNonRecursive(_propertyChangedEventHandler, sender, args);
			}
		}

		[Conditional("DEBUG")]
		private void CheckPropertyName(string propertyName)
		{
			// Verify that the property name matches a real, public, instance property on this class.
			PropertyDescriptor propertyDescriptor = TypeDescriptor.GetProperties(this)[propertyName];

			if (propertyDescriptor == null)
			{
				// The property with the propertyName doesn't exist.
 				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The property with the propertyName '{0}' doesn't exist.", propertyName));
			}
		}

		#endregion Notify

		#region Defer

		protected void DeferPropertyChanged(string propertyName)
		{
			lock (EventSyncRoot)
			{
				if (_changedProperties != null && _changedProperties.Contains(propertyName))
				{
					return;
				}
				if (_changedProperties == null)
				{
					_changedProperties = new System.Collections.Generic.Queue<string>();
				}
				_changedProperties.Enqueue(propertyName);
			}
		}

		/// <summary>
		/// notifies deferred properties.
		/// </summary>
		protected void NotifyPropertiesChanged()
		{
			string propertyName;
			while (SafeTryDequeueDeferredPropertyChangedName(out propertyName))
			{
				NotifyPropertyChanged(propertyName);
			}
		}

		private bool SafeTryDequeueDeferredPropertyChangedName(out string propertyName)
		{
			lock (EventSyncRoot)
			{
				if (_changedProperties == null || !_changedProperties.Any())
				{
					propertyName = null;
					return false;
				}
				propertyName = _changedProperties.Dequeue();
				return true;
			}
		}

		#endregion

		#region ListChanged

		protected void NotifyListChangedCore(object sender, ListChangedEventArgs args)
		{
			if (_listChangedEventHandler != null && !IsNotificationsSuspended())
			{
				InvokeEventHandlerNonRecursive(_listChangedEventHandler, sender, args);
			}
		}

		public virtual event ListChangedEventHandler ListChanged
		{
			add
			{
				_listChangedEventHandler += value;
			}
			remove
			{
				_listChangedEventHandler -= value;
			}
		}

		#endregion ListChanged

		#region PostInit

		/// <summary>
		/// Acquires relayed events.
		/// </summary>
		/// <param name="owner">The new owner.</param>
		/// <param name="onPropertyChanging">Relayed event.</param>
		/// <param name="onPropertyChanged">Relayed event.</param>
		/// <param name="onListChanged">Relayed event.</param>
		public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
		{
			lock (SyncRoot)
			{
				SetParentCore(owner);
			}
			if (RaiseRelayedEvents)
			{
				lock (EventSyncRoot)
				{
					if (onPropertyChanging != null)
					{
						_propertyChangingEventHandler += onPropertyChanging;
					}
					if (onPropertyChanged != null)
					{
						_propertyChangedEventHandler += onPropertyChanged;
					}
					if (onListChanged != null)
					{
						_listChangedEventHandler += onListChanged;
					}
				}
			}
		}

		#endregion PostInit

		#region interface INotifyPropertyChanging

		public virtual event PropertyChangingEventHandler PropertyChanging
		{
			add
			{
				_propertyChangingEventHandler += value;
			}
			remove
			{
				_propertyChangingEventHandler -= value;
			}
		}

		#endregion interface INotifyPropertyChanging

		#region interface INotifyPropertyChanged

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				_propertyChangedEventHandler += value;
			}
			remove
			{
				_propertyChangedEventHandler -= value;
			}
		}

		#endregion interface INotifyPropertyChanged
		
		#region Notification Suspend Tokens
		
		/// <summary>
		/// Creates a notification suspend token that causes the notifications being suspended until it is disposed.
		/// </summary>
		/// <returns>An object that represents the current notification supend token. Dispose it explicitly to resume notifications.</returns>
		public IDisposable CreateNotificationSuspendToken()
		{
			lock (EventSyncRoot)
			{
				if (_notificationSuspendTokens == null)
				{
					_notificationSuspendTokens = new List<AcfNotificationSuspendToken>();
				}
				AcfNotificationSuspendToken suspendToken = new AcfNotificationSuspendToken(this);
				_notificationSuspendTokens.Add(suspendToken);
				return suspendToken;
			}
		}

		/// <summary>
		/// Removes the notification suspend token.
		/// </summary>
		/// <param name="suspendToken">The token to be removed.</param>
		public void RemoveNotificationSuspendToken(AcfNotificationSuspendToken suspendToken)
		{
			lock (EventSyncRoot)
			{
				_notificationSuspendTokens.Remove(suspendToken);
			}
		}

		private bool IsNotificationsSuspended()
		{
			return _notificationSuspendTokens != null && _notificationSuspendTokens.Count > 0;
		}
		
		#endregion Notification Suspend Tokens

		#region Member variables

		[NonSerialized]
		private List<AcfNotificationSuspendToken> _notificationSuspendTokens;
		[NonSerialized]
		private System.Collections.Generic.Queue<string> _changedProperties;

		#endregion Member variables
	}

	public class AcfNotifyChangeManager: AcfNotifyChange
	{
		public IAcfElement Parent
		{ get; private set; }

		protected override void SetParentCore(IAcfElement newParent)
		{
			Parent = newParent;
		}

		public void NotifyListChanged(object sender, ListChangedEventArgs args)
		{
			NotifyListChangedCore(sender, args);
		}

		public void NotifyPropertyChanging(object sender, PropertyChangingEventArgs args)
		{
			NotifyPropertyChangingCore(sender, args);
		}

		public void NotifyPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			NotifyPropertyChangedCore(sender, args);
		}
	}
    /// <summary>
    /// The NotifyCollectionChange class is the base class of all collections, which support the notity features.
    /// </summary>
    public class AcfNotifyCollectionChange : AcfRetentiveEventInvocation, System.Collections.Specialized.INotifyCollectionChanged, INotificationSuspendOwner
    {
        #region event handling

        [NonSerialized]
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler _collectionChangedEventHandler;

        #endregion event handling

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _collectionChangedEventHandler = null; // INotifyCollectionChanged
            }
            base.Dispose(disposing);
        }
   
        #region Notify

        protected void NotifyCollectionChangedCore(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            if (_collectionChangedEventHandler != null && !IsNotificationsSuspended())
            {
                base.InvokeEventHandlerNonRecursive(_collectionChangedEventHandler, sender, args);
            }
        }

        #endregion Notify

        #region Notification Suspend Tokens

        [NonSerialized]
        private List<AcfNotificationSuspendToken> _notificationSuspendTokens;

        /// <summary>
        /// Creates a token that suspends the collection change notifications until it is disposed
        /// (as AcfNotifyChange does for property changes).
        /// </summary>
        public IDisposable CreateNotificationSuspendToken()
        {
            lock (EventSyncRoot)
            {
                if (_notificationSuspendTokens == null)
                {
                    _notificationSuspendTokens = new List<AcfNotificationSuspendToken>();
                }
                AcfNotificationSuspendToken suspendToken = new AcfNotificationSuspendToken(this);
                _notificationSuspendTokens.Add(suspendToken);
                return suspendToken;
            }
        }

        public void RemoveNotificationSuspendToken(AcfNotificationSuspendToken suspendToken)
        {
            lock (EventSyncRoot)
            {
                _notificationSuspendTokens.Remove(suspendToken);
            }
        }

        private bool IsNotificationsSuspended()
        {
            return _notificationSuspendTokens != null && _notificationSuspendTokens.Count > 0;
        }

        #endregion Notification Suspend Tokens

        #region notify interface member traps

        /// <summary>
        /// Notifies about changes in the collection like ADD, REMOVE or REPLACE.
        /// </summary>
        public virtual event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                _collectionChangedEventHandler += value;
            }
            remove
            {
                _collectionChangedEventHandler -= value;
            }
        }
        #endregion notify interface member traps
   }
    public class AcfNotifyCollectionChangeManager: AcfNotifyCollectionChange
    {
        public void NotifyCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            NotifyCollectionChangedCore(sender, args);
        }

    }
}
