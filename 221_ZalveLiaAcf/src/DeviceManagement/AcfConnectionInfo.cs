using System;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents a connection information.
    /// </summary>
	public class AcfConnectionInfo : AcfSymbolicElement, IAcfConnectionInfo
	{
        #region Fields
		
		string name;
		
		#endregion Fields

        #region Methods

		/// <summary>
		/// Gets the core device information.
		/// </summary>
		/// <value>core device information.</value>
		/// <remarks>This should only be called after a lock.</remarks>
		protected virtual IAcfDeviceInfo GetDeviceInfoCore()
		{
			// The base class stores no device; derived classes override the get and set pair to
			// keep one.
			return null;
		}

		/// <summary>
		/// Called only under SyncRoot, from the DeviceInfo property.
		/// </summary>
		IAcfDeviceInfo GetDeviceInfo()
		{
			return GetDeviceInfoCore();
		}

		/// <summary>
		/// Sets the device information.
		/// </summary>
		/// <param name="value">The device information.</param>
		/// <remarks>This should only be called after a lock.</remarks>
		protected virtual void SetDeviceInfoCore(IAcfDeviceInfo value)
		{
		}

		void SetDeviceInfo(IAcfDeviceInfo value)
		{
			SetDeviceInfoCore(value);
		}

		/// <summary>
		/// Gets the core network information.
		/// </summary>
		/// <value>core network information.</value>
		/// <remarks>This should only be called after a lock.</remarks>
		protected virtual IAcfNetworkInfo GetNetworkInfoCore()
		{
			// The base class stores no network; derived classes override the get and set pair to
			// keep one.
			return null;
		}

		IAcfNetworkInfo GetNetworkInfo()
		{
			return GetNetworkInfoCore();
		}

		/// <summary>
		/// Sets the network information.
		/// </summary>
		/// <param name="value">The network information.</param>
		/// <remarks>This should only be called after a lock.</remarks>
		protected virtual void SetNetworkInfoCore(IAcfNetworkInfo value)
		{
		}

		void SetNetworkInfo(IAcfNetworkInfo value)
		{
			SetNetworkInfoCore(value);
		}

        #endregion Methods

        #region IAcfConnectionInfo properties

        /// <summary>
        /// Compliment of the device's information needed to identify a particular device.
        /// </summary>
        /// <value>The device's information.</value>
		public IAcfDeviceInfo DeviceInfo
		{
			get 
			{
				IAcfDeviceInfo device;
				// The virtual getter runs under SyncRoot, so overrides may read shared state
				// without locking again.
				lock ( SyncRoot ) {
					device = GetDeviceInfo();
				}
				return device;
			}
			set
			{
				// The virtual setter runs under SyncRoot; in the base class the value is
				// discarded.
				lock ( SyncRoot ) {
					SetDeviceInfo ( value );
				}
			}
		}

        /// <summary>
        /// Compliment of the network's information needed to identify a particular network.
        /// </summary>
        /// <value>The network's information.</value>
		public IAcfNetworkInfo NetworkInfo
		{
			get 
			{
				IAcfNetworkInfo network;
				lock ( SyncRoot ) {
					network = GetNetworkInfo();
				}
				return network;
			}
			set
			{
				lock ( SyncRoot ) {
					SetNetworkInfo ( value );
				}
			}
		}

        #endregion IAcfConnectionInfo properties

        #region Overrides for AcfSymbolicElement

		/// <summary>
		/// Gets the name of the element.
		/// </summary>
		/// <returns>The name of the element.</returns>
		/// <remarks>This should only be called after a lock.</remarks>
		protected override String GetNameCore ()
		{
			return name;
		}

		/// <summary>
		/// Sets the name of the element.
		/// </summary>
		/// <param name="newName">The new name of the element.</param>
		protected override void SetNameCore ( String newName )
		{
			name = newName;
		}

		#endregion Overrides for AcfSymbolicElement
	}
}
