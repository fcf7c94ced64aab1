using LORLEVEX.Model;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Class that implements the logic for the connection element of the product page
    /// </summary>
    public class DsiPathConnection : IDeviceConnection
    {
        /// <summary>
        /// Internal DSI node
        /// </summary>
        private INode m_baseNode;

        /// <summary>
        /// Internal variable that stores the connection path to a non-embedded DSI module device
        /// </summary>
        private string m_directToModulePath;

        /// <summary>
        /// DSI module connection constructor.
        /// </summary>
        /// <param name="manager">The DSI node associated to the module (module device)</param>
        public DsiPathConnection(INode manager)
        {
            m_baseNode = manager;
            // The path is fixed here once, so a saved connection or link state that changes later
            // is not reflected in DirectToModulePath.
            m_directToModulePath = SetDirectToModuleConnectionPath();
        }

        /// <inheritdoc/>
        public bool CanRemoveConnection
        {
            get
            {
                // Can remove connection if the node is null or we are offline with this node
                return (m_baseNode.IsNull() || m_baseNode.Connection.IsOffline())
                       && ((IChangingData<ConnectionInfo>)m_baseNode.SavedConnection).Data.Value.IsNotNull();
            }
        }

        /// <summary>
        /// Gets the connection path to a non-embedded DSI module device
        /// </summary>
        public string DirectToModulePath
        {
            get
            {
                return m_directToModulePath;
            }
        }

        /// <inheritdoc/>
        public bool DuplicateCommTypes { get; set; }

        /// <inheritdoc />
        public bool IsThereSavedConnection
        {
            get
            {
                return !GetNetworkAddress().IsNullOrEmpty();
            }
        }

        /// <summary>
        /// Number of communication modules connected to the device
        /// </summary>
        public int NumOfCNet { get; set; }

        /// <summary>
        /// Number of communication modules connected to the device
        /// </summary>
        public int NumOfDNet { get; set; }

        /// <summary>
        /// Number of communication modules connected to the device
        /// </summary>
        public int NumOfIP { get; set; }

        /// <summary>
        /// Gets the list of communication modules of the DSI node
        /// </summary>
        public List<CommModuleInfo> GetCommModulesInfoList()
        {
            var commModulesInfoList = new List<CommModuleInfo>();

            // Each call enumerates the ports again and recounts the NumOf counters and
            // DuplicateCommTypes from zero.
            foreach (var module in GetCommModules())
            {
                string networkAddress = StdDriveAddress.AddressToString(module);
                string commModuleType = GetCommModuleType(module);
                NetworkType networkType = StdDriveAddress.GetNetworkType(module);
                // The module is in use only if it is the same instance as the node's connected
                // module, not merely an equal one.
                bool inUse = m_baseNode.ConnectedModule.RefEquals(module);

                commModulesInfoList.Add(new CommModuleInfo(networkAddress, commModuleType, networkType, inUse));
            }

            return commModulesInfoList;
        }

        /// <summary>
        /// Gets the network address from the ConnectedPath (stored in SavedConnection)
        /// </summary>
        public string GetNetworkAddress()
        {
            // With no saved connection this returns an empty string, which makes
            // IsThereSavedConnection false.
            if (((IChangingData<ConnectionInfo>)m_baseNode.SavedConnection).Data.Value != null)
            {
                return StdDriveAddress.AddressToString(((IChangingData<ConnectionInfo>)m_baseNode.SavedConnection).Data.Value);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes previously stored saved connection
        /// </summary>
        public void RemovePreviousConnection()
        {
            using (var updates = new UpdatedDataSet(m_baseNode))
            {
                ((IChangingData<ConnectionInfo>)m_baseNode.SavedConnection).ResetToDefault<ConnectionInfo>(DateTime.UtcNow, updates);
            }
        }

        /// <summary>
        /// Gets the modules which can act as comm module
        /// </summary>
        private List<IDsiModule> GetCommModules()
        {
            var modules = new List<IDsiModule>();

            NumOfIP = 0;
            NumOfDNet = 0;
            NumOfCNet = 0;
            DuplicateCommTypes = false;

            foreach (var moduleToPortBinding in ((DsiNode)m_baseNode).Ports)
            {
                var module = moduleToPortBinding.Value;

                if (StdDriveAddress.IsCommModule(module))
                {
                    modules.Add(module);

                    var networkType = StdDriveAddress.GetNetworkType(module);

                    // Network types not listed here are still returned as comm modules but are not
                    // counted, so they never mark a duplicate.
                    switch (networkType)
                    {
                        case NetworkType.EthernetIP:
                            NumOfIP += 1;
                            break;
                        case NetworkType.DeviceNet:
                            NumOfDNet += 1;
                            break;
                        case NetworkType.ControlNet:
                            NumOfCNet += 1;
                            break;
                    }
                }

                // This check runs once per port, including ports without a comm module, and it
                // only ever sets the flag to true. Once a second module of one network type is
                // seen, the flag stays set.
                if (NumOfIP > 1 || NumOfCNet > 1 || NumOfDNet > 1)
                {
                    // Duplicate types of communication modules found in module list
                    DuplicateCommTypes = true;
                }
            }

            return modules;
        }

        /// <summary>
        /// Gets the comm module type as a string
        /// </summary>
        /// <param name="module">The module to check</param>
        private string GetCommModuleType(IModule module)
        {
            return module.Data.GetValue<IDsiDeviceInfoClass>().FamilyText;
        }

        /// <summary>
        /// Sets the connection path of a non-embedded DSI module device
        /// </summary>
        private string SetDirectToModuleConnectionPath()
        {
            // A non-empty saved path takes precedence over the live connection. An empty path
            // falls back to the live connection path, or to an empty string when offline.
            if (((IChangingData<ConnectionInfo>)m_baseNode.SavedConnection).Data.Value.IsNotNull()
                && !((IChangingData<ConnectionInfo>)m_baseNode.SavedConnection).Data.Value.ConnectionPath.IsNullOrEmpty())
            {
                return ((IChangingData<ConnectionInfo>)m_baseNode.SavedConnection).Data.Value.ConnectionPath;
            }
            else
            {
                if (!m_baseNode.Connection.IsOffline())
                {
                    return m_baseNode.Connection.ConnectionPath;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
    }
}
