using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.DeviceManagement
{
	/// <summary>
	/// Represents a connection between nodes. 
	/// </summary>
	public class AcfConnection : AcfSymbolicElement, IAcfConnection
	{
	    /// <summary>
	    /// Stays null until SetNameCore runs, so GetNameCore returns null for an unnamed
	    /// connection.
	    /// </summary>
	    private string name;

		/// <summary>
		/// The available information for the connection. 
		/// </summary>
		public IAcfConnectionInfo ConnectionInfo
		{
			get
			{
				// process synchronization
				lock (SyncRoot)
				{
					return GetConnectionInfoCore();
				}
			}
		}

		/// <summary>
		/// The device node on which the connection is established.
		/// </summary>
		public IAcfDeviceNode DeviceNode
		{
			get
			{
				// process synchronization
				lock (SyncRoot)
				{
					return GetDeviceNodeCore();
				}
			}
		}

		/// <summary>
		/// The network on which the connection is established.
		/// </summary>
		public IAcfNetwork Network
		{
			get
			{
				// process synchronization
				lock (SyncRoot)
				{
					return GetNetworkCore();
				}
			}

			// Checks EditConnection rights before taking the lock; a denied demand drops the
			// assignment silently without an exception.
			set
			{
                // operation feature checking
                if (!DemandFeature("SetName",
                        AcfFeatures.EditConnection, AcfFeatureArgs.Empty))
                {
                    // we simply ignore this one
                    return;
                }

				// process synchronization
				lock (SyncRoot)
				{
					// The default SetNetworkCore does nothing, so the base class ignores any
					// assignment even after the demand succeeds.
					SetNetworkCore(value);
				}
			}
		}




		/// <summary>
		/// Gets the connection information.
		/// </summary>
		/// <returns>The connection information; <see langword="null"/> by default.</returns>
		protected virtual IAcfConnectionInfo GetConnectionInfoCore()
		{
			return null;
		}

		/// <summary>
		/// Gets the device node where this connection is.
		/// </summary>
		/// <returns>The device node; <see langword="null"/> by default.</returns>
		protected virtual IAcfDeviceNode GetDeviceNodeCore()
		{
			return null;
		}

		/// <summary>
		/// Gets the network that contains this connection.
		/// </summary>
		/// <returns>The network; <see langword="null"/> by default.</returns>
		protected virtual IAcfNetwork GetNetworkCore()
		{
			return null;
		}

		/// <summary>
		/// Sets the connection network.
		/// </summary>
		/// <param name="network">Network.</param>
		/// <remarks>
		/// The default implementation does nothing.
		/// </remarks>
		protected virtual void SetNetworkCore(IAcfNetwork network)
		{
		}


        /// <summary>
        /// Gets the name of this connection.
        /// </summary>
        /// <returns>
        /// The name.
        /// </returns>
        protected override string GetNameCore()
        {
            return this.name;
        }

        /// <summary>
        /// Sets the new name for this connection.
        /// </summary>
        /// <param name="newName">
        /// The new name.
        /// </param>
        protected override void SetNameCore(string newName)
        {
            this.name = newName;
        }
	}
}
