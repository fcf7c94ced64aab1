/*
 * Attaches string-keyed values to arbitrary reference objects and raises PropertyUpdated for each
 * value set or removed. Each source object maps to its own inner dictionary of key to value, held
 * in a WeakKeyDictionary whose SyncRoot guards every read and write. Each mutating method changes
 * the maps under that lock, builds the event arguments there, and raises the events only after the
 * lock is released. A source whose last key is removed is dropped from the outer map.
 * CopyAllProperties returns a CloneStrong copy of the whole map as an ordinary dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using log4net;

namespace LORLEVEX.Utilities
{
	public sealed class AttachedProperties<TSource, TValue>
		where TSource : class
	{
		/// <summary>
		/// Outer map from source object to its inner key-to-value dictionary; its SyncRoot is the
		/// single lock used by every method here.
		/// </summary>
		private WeakKeyDictionary<TSource, Dictionary<string, TValue>> m_objectAttachedProperties =
			new WeakKeyDictionary<TSource, Dictionary<string, TValue>>();

		/// <summary>
		/// Handlers registered through PropertyUpdated are stored here and invoked by
		/// OnPropertyUpdated.
		/// </summary>
		private WeakEvent<AttachedPropertyUpdatedEventArgs<TSource, TValue>> m_propertyUpdatedEvent =
			new WeakEvent<AttachedPropertyUpdatedEventArgs<TSource, TValue>>();

		public void RemoveProperty(TSource source, string propertyKey)
		{
			if (propertyKey.IsNullOrEmpty())
			{
				throw new ArgumentException("propertyKey must have a value");
			}
			if (source.IsNull())
			{
				return;
			}

			// The args are built inside the lock but raised after it, so handlers never run while
			// SyncRoot is held.
			AttachedPropertyUpdatedEventArgs<TSource, TValue> eventToRaise = null;
			lock (m_objectAttachedProperties.SyncRoot)
			{
				Dictionary<string, TValue> properties;
				if (m_objectAttachedProperties.TryGetValue(source, out properties))
				{
					TValue existingValue;
					if (properties.TryGetValue(propertyKey, out existingValue))
					{
						// Removal is reported as NewValue = default(TValue) and OldValue = the
						// removed value, and only when the key actually existed.
						eventToRaise = new AttachedPropertyUpdatedEventArgs<TSource, TValue>(
							source, propertyKey, default(TValue), existingValue);
					}
					properties.Remove(propertyKey);
					// Empty inner dictionaries are not kept, so a source stays in the outer map
					// only while it has at least one key.
					if (properties.Count == 0)
					{
						m_objectAttachedProperties.Remove(source);
					}
				}
			}
			if (eventToRaise.IsNotNull())
			{
				OnPropertyUpdated(eventToRaise);
			}
		}

		public void RemoveAllProperties(TSource source)
		{
			if (source.IsNull())
			{
				return;
			}

			Dictionary<string, TValue> currentProperties;
			lock (m_objectAttachedProperties.SyncRoot)
			{
				// When the source is absent, currentProperties stays null and no events follow.
				// The detached dictionary is enumerated after the lock is released, and later
				// calls for this source start a fresh dictionary.
				m_objectAttachedProperties.TryGetValue(source, out currentProperties);
				m_objectAttachedProperties.Remove(source);
			}

			if (currentProperties.IsNotNull())
			{
				foreach (var property in currentProperties)
				{
					OnPropertyUpdated(
						new AttachedPropertyUpdatedEventArgs<TSource, TValue>(
							source, property.Key, default(TValue), property.Value));
				}
			}
		}

		public void SetProperty(TSource source, string propertyKey, TValue propertyValue)
		{
			if (propertyKey.IsNullOrEmpty())
			{
				throw new ArgumentException("propertyKey must have a value");
			}
			if (source.IsNull())
			{
				return;
			}

			// OldValue in the event stays default(TValue) when the source or the key is new.
			TValue prvValue = default(TValue);

			lock (m_objectAttachedProperties.SyncRoot)
			{
				Dictionary<string, TValue> properties;
				if (!m_objectAttachedProperties.TryGetValue(source, out properties))
				{
					properties = new Dictionary<string, TValue>();
					m_objectAttachedProperties[source] = properties;
				}
				else
				{
					properties.TryGetValue(propertyKey, out prvValue);
				}

				properties[propertyKey] = propertyValue;
			}

			// The event fires on every call, even when the new value equals the old one.
			OnPropertyUpdated(
				new AttachedPropertyUpdatedEventArgs<TSource, TValue>(source, propertyKey, propertyValue, prvValue));
		}

		public void SetProperties(TSource source, IDictionary<string, TValue> properties)
		{
			if (source.IsNull())
			{
				return;
			}

			// Only the empty string is rejected here, and only after the null-source check, unlike
			// SetProperty.
			if (properties.Keys.Contains(string.Empty))
			{
				throw new ArgumentException("propertyKey must have a value");
			}

			var currentProperties = new Dictionary<string, TValue>();

			// Cache the current properties while updating the values with the passed properties
			lock (m_objectAttachedProperties.SyncRoot)
			{
				Dictionary<string, TValue> currentPropertiesForSource;
				if (!m_objectAttachedProperties.TryGetValue(source, out currentPropertiesForSource))
				{
					currentPropertiesForSource = new Dictionary<string, TValue>();
					m_objectAttachedProperties[source] = currentPropertiesForSource;
				}
				else
				{
					// The old values are snapshotted before being overwritten so the events can
					// report them. With {a:1} stored and {a:2, b:3} passed, the events are (a, new
					// 2, old 1) and (b, new 3, old default).
					currentProperties.AddRange(currentPropertiesForSource);
				}

				foreach (var property in properties)
				{
					currentPropertiesForSource[property.Key] = property.Value;
				}
			}

			// Issue the property updated events with the correct parameters
			foreach (var property in properties)
			{
				// A key that was absent before the call reports default(TValue) as its old value.
				TValue oldVal = default(TValue);
				currentProperties.TryGetValue(property.Key, out oldVal);

				var args = new AttachedPropertyUpdatedEventArgs<TSource, TValue>(
					source, property.Key, property.Value, oldVal);
				OnPropertyUpdated(args);
			}
		}

		public bool TryGetProperty(TSource source, string propertyKey, out TValue propertyValue)
		{
			// propertyValue is default(TValue) on every false return.
			propertyValue = default(TValue);

			if (propertyKey.IsNullOrEmpty())
			{
				throw new ArgumentException("propertyKey must have a value");
			}
			if (source.IsNull())
			{
				return false;
			}

			lock (m_objectAttachedProperties.SyncRoot)
			{
				Dictionary<string, TValue> pairs;
				if (!m_objectAttachedProperties.TryGetValue(source, out pairs))
				{
					return false;
				}

				if (pairs.TryGetValue(propertyKey, out propertyValue))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A missing key and a stored default(TValue) both return default here. Use the bool
		/// overload to tell them apart.
		/// </summary>
		public TValue TryGetProperty(TSource source, string propertyKey)
		{
			TValue prop;
			TryGetProperty(source, propertyKey, out prop);
			return prop;
		}

		public Dictionary<TSource, Dictionary<string, TValue>> CopyAllProperties()
		{
			return m_objectAttachedProperties.CloneStrong();
		}

		#region Events
		private void OnPropertyUpdated(AttachedPropertyUpdatedEventArgs<TSource, TValue> args)
		{
			m_propertyUpdatedEvent.Invoke(this, args);
		}

		/// <summary>
		///		Called when an attached property is set or removed
		/// </summary>
		public event EventHandler<AttachedPropertyUpdatedEventArgs<TSource, TValue>> PropertyUpdated
		{
			[DebuggerStepThrough]
			add { m_propertyUpdatedEvent.Add(value); }
			[DebuggerStepThrough]
			remove { m_propertyUpdatedEvent.Remove(value); }
		}
		#endregion
	}

	/// <summary>
	/// For a removal NewValue is default(TValue); for a first-time set OldValue is default(TValue).
	/// </summary>
	public class AttachedPropertyUpdatedEventArgs<TSource, TValue> : EventArgs
		where TSource : class
	{
		public TSource Source { get; private set; }
		public string PropertyKey { get; private set; }
		public TValue NewValue { get; private set; }
		public TValue OldValue { get; private set; }

		public AttachedPropertyUpdatedEventArgs(TSource source, string propertyKey, TValue newValue, TValue oldValue)
		{
			Source = source;
			PropertyKey = propertyKey;
			NewValue = newValue;
			OldValue = oldValue;
		}
	}
}
