using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// This class represents a connection information collection provider.
    /// </summary>
	public class AcfConnectionInfoCollectionProvider : AcfCollectionProvider, IAcfConnectionInfoCollectionProvider
	{
        #region Fields
        
        /// <summary>
        /// Created lazily on first read of ConnectionInfos and then kept.
        /// </summary>
        IAcfCollection<IAcfConnectionInfo> connectionInfos;
		
		#endregion Fields
		
        #region Methods

		/// <summary>
		/// Creates the connection information collection core.
		/// </summary>
		/// <returns></returns>
		/// <remarks>This should only be called after a lock.</remarks>
		protected virtual IAcfCollection<IAcfConnectionInfo> CreateConnectionInfosCore ()
		{
			// The base class supplies no collection, so ConnectionInfos stays null.
			return null;
		}

		IAcfCollection<IAcfConnectionInfo> InitializeConnectionInfos ()
		{
			connectionInfos = CreateConnectionInfosCore();
			return connectionInfos;
		}


		#endregion Methods

		#region IAcfConnectionInfoCollectionProvider properties

        /// <summary>
        /// Gets the connection info.
        /// </summary>
        /// <value>The connection info.</value>
		public IAcfCollection<IAcfConnectionInfo> ConnectionInfos
		{
			get 
			{
				IAcfCollection<IAcfConnectionInfo> result;
				lock ( SyncRoot ) {
					// A null from CreateConnectionInfosCore is not cached, so the factory runs
					// again on every read until it returns a collection.
					result = (connectionInfos != null) ? connectionInfos : InitializeConnectionInfos();
				}
				return result;
			}
		}

		#endregion IAcfConnectionInfoCollectionProvider properties
	}
}
