using TORLELIX.ModelInterface.CIP;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Main;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.Module;
using TORLELIX.Utility;
using TORLELIX.ModelInterface.Entry;
using TORLELIX.DeviceConfiguration;
using OnlineOfflineAction = TORLELIX.ModelInterface.Common.OnlineOfflineAction;

namespace TORLELIX.ModelInterface
{   
    /// <summary>
    /// Interface between GSR components and network browser
    /// </summary>
    public interface IGSRController
    {
        #region Member Variables
        /// <summary>
        /// Gets or sets the GSR context.
        /// </summary>
        /// <value>The GSR context.</value>
        GSRContext GsrContext
        {
            get;
        }

        /// <summary>
        /// Gets or sets the offline I/O mapping manager.
        /// </summary>
        /// <value>The offline I/O mapping manager.</value>
        IOOfflineMappingManager OfflineIOMappingManager
        {
            get;
        }

        /// <summary>
        /// Gets the I/O mapping utility.
        /// </summary>
        /// <value>The I/O mapping utility.</value>
        InputOutputMappingManager IOMappingManager
        {
            get;
        }

        /// <summary>
        /// Gets or sets Verify Handler.
        /// </summary>
        /// <value>VerifyHandler.</value>
        VerifyHandler VerifyHandle
        {
            get;
        }

        /// <summary>
        /// Gets the operation theater.
        /// </summary>
        /// <value>The operation theater.</value>
        DeviceAdapterOperationTheater OperationTheater
        {
            get;
        }
        #endregion

        #region Method

        /// <summary>
        /// Register the action in the parent key
        /// </summary>
        /// <param name="parentKey">The parent key.</param>
        /// <param name="action">The action.</param>
        void RegisterNetworkAction(string parentKey, OnlineOfflineAction action);

        /// <summary>
        /// Regists the action to commit edit.
        /// </summary>
        /// <param name="action">The action.</param>
        void RegistActionToCommitEdit(OnlineOfflineAction action);

        /// <summary>
        /// Unregists the action to commit edit.
        /// </summary>
        /// <param name="action">The action.</param>
        void UnregistActionFromCommitEdit(OnlineOfflineAction action);
        
        /// <summary>
        /// Method to restart the whole GSR component environment - The following actions will be triggered
        /// <list type="number">
        /// <item>
        /// <description>Logout from current connection node if connection service is running, or terminate device connection service</description>
        /// </item>
        /// <item>
        /// <description>Clear the Multiple device manager, to unregist all the driver instance, especially serial port</description>
        /// </item>
        /// <item>
        /// <description>Reinitialize the network browser communcation service</description>
        /// </item>
        /// <item>
        /// <description>Reregist all the devices in current context root node.</description>
        /// </item>
        /// </list>
        /// </summary>
        void RestartGSRServiceComponent();

        /// <summary>
        /// Is communication service has valid comm service
        /// </summary>
        bool HasCommServiceInterface(CommunicationServiceType commSvcType, int? specificCommIndex = null);

        /// <summary>
        /// Gets the comm service interface.
        /// </summary>
        /// <param name="commSvcType">The comm service type.</param>
        ICommunicationService GetCommServiceInterface(CommunicationServiceType commSvcType, int? specificCommIndex = null);

        #region Device Module Related

        /// <summary>
        /// Allocate new plugin module instance
        /// </summary>
        IConfigObject AllocateNewPluginModuleInstance();

        /// <summary>
        /// Append new plugin module configuration at current context
        /// </summary>
        void AppendPluginModuleConfig(int slot, IConfigObject module);

        /// <summary>
        /// Replace the old plugin configuration with a new one
        /// </summary>
        void ReplacePluginModuleConfig(int slot, ConfigObject oldObj, ConfigObject curObj);

        /// <summary>
        /// Remove plugin module configuration with old reference
        /// </summary>
        void RemovePluginModuleConfig(int slot, ConfigObject curObj);

        #endregion
        #endregion
    }
}
