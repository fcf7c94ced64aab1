/*
 * Extends a pou call with a resource name and a device name, each paired with an optional resolved
 * object that derived classes set through ResourceCore and DeviceCore. Assigning a name always
 * drops the matching resolved object, and the Core setters move the component subscription from
 * the old object to the new one. The public accessors lock SyncRoot.
 */
using System;

namespace ZalveLia.Acf.Control.Imperative
{
	public abstract class AcfDistributedPouCall : AcfPouCall, IAcfDistributedPouCall
	{		
		#region Members

		/// <summary>
		/// Never null, because the setter stores empty text in place of null.
		/// </summary>
		private string _resourceName;
		private IAcfResource _resource;

		private string _deviceName;
		private Network.IAcfDeviceNode _device;
		#endregion

		#region Construction

		public AcfDistributedPouCall()
		{
			_resourceName = string.Empty;
			_deviceName = string.Empty;
		}

		#endregion

		#region IAcfElement members

		/// <summary>
		/// The base check covers the called pou name and the instance name. This adds an ordinal,
		/// case-sensitive comparison of the resource and device names, and rejects objects that are
		/// not IAcfDistributedPouCall.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (base.Equals(obj))
			{
				var distributedPouCall = obj as IAcfDistributedPouCall;
				if (distributedPouCall == null)
				{
					return false;
				}
				if (!distributedPouCall.ResourceName.Equals(_resourceName))
				{
					return false;
				}
				if (!distributedPouCall.DeviceName.Equals(_deviceName))
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The two names are left out of the hash, so two calls that differ only in resource or
		/// device hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region IAcfDistributedPouCall members

		protected IAcfResource ResourceCore
		{
			get
			{
				return _resource;
			}
			set
			{
				// The old resource is unsubscribed before it is replaced so that its events stop
				// reaching this call. Assigning the same resource again unsubscribes and then
				// resubscribes it.
				if (_resource != null)
				{
					this.UnsubscribeFromComponent(_resource);
				}
				_resource = value;
				if (_resource != null)
				{
					this.SubscribeToComponent(_resource);
				}
			}
		}

		protected Network.IAcfDeviceNode DeviceCore
		{
			get
			{
				return _device;
			}
			set
			{
				if (_device != null)
				{
					this.UnsubscribeFromComponent(_device);
				}
				_device = value;
				if (_device != null)
				{
					this.SubscribeToComponent(_device);
				}
			}
		}

		#endregion

		#region IAcfDistributedPouCall

		public string ResourceName
		{
			get
			{
				lock (SyncRoot)
				{
					return _resourceName;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					// The resolved resource may not match the new name, so it is cleared before
					// the name changes.
					ResourceCore = null;
					_resourceName = value ?? string.Empty;
				}
			}
		}
		public IAcfResource Resource
		{
			get
			{
				lock (SyncRoot)
				{
					return ResourceCore;
				}
			}
		}

		public string DeviceName
		{
			get
			{
				lock (SyncRoot)
				{
					return _deviceName;
				}
			}
			set
			{
				lock (SyncRoot)
				{
					// The resolved device is cleared for the same reason, before the device name
					// is replaced.
					DeviceCore = null;
					_deviceName = value ?? string.Empty;
				}
			}
		}

		public Network.IAcfDeviceNode Device
		{
			get
			{
				lock (SyncRoot)
				{
					return DeviceCore;
				}
			}
		}

		#endregion
	}
}
