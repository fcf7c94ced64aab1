/*
 * Describes how the node is reached and which communication modules it carries. The constructor
 * captures a direct-to-module path once: the saved connection's path if it has one, otherwise the
 * live connection path while online. The saved connection also gives the network address string
 * and can be reset to its default. GetCommModulesInfoList scans the node's ports for comm modules
 * and builds a summary of each one. As a side effect it recounts how many ControlNet, DeviceNet
 * and EthernetIP modules the node has and flags duplicates.
 */
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DpiPathConnection : IDeviceConnection
    {
        #region Variables
        private INode m_baseNode;
        private string m_directToModulePath;
        #endregion

        #region Constructors

        public DpiPathConnection(INode manager)
        {
            m_baseNode = manager;
            // Computed only here, so DirectToModulePath keeps this value even if the saved or live
            // connection changes later.
            m_directToModulePath = this.SetDirectToModuleConnectionPath();
        }


        #endregion

        #region Properties

        public bool CanRemoveConnection
        {
            get
            {
                return (m_baseNode.IsNull() || m_baseNode.Connection.IsOffline()) && m_baseNode.SavedConnection.Data.Value.IsNotNull();
            }
        }

        public string DirectToModulePath
        {
            get
            {
                return m_directToModulePath;
            }
        }

        public bool DuplicateCommTypes { get; set; } = false;

        public bool IsThereSavedConnection
        {
            get
            {
                // True only when GetNetworkAddress produces a non-empty string, that is, when the
                // saved connection holds a value.
                return !GetNetworkAddress().IsNullOrEmpty();
            }
        }

        /// <summary>
        /// These counts and DuplicateCommTypes are recomputed on each call to
        /// GetCommModulesInfoList.
        /// </summary>
        public int NumOfCNet { get; set; } = 0;

        public int NumOfDNet { get; set; } = 0;

        public int NumOfIP { get; set; } = 0;

        #endregion

        #region Public methods
        public string GetNetworkAddress()
        {
            if (this.m_baseNode.SavedConnection.Data.Value != null)
            {
                // Formats the saved connection value with StdDriveAddress; an unset saved
                // connection gives an empty string.
                return StdDriveAddress.AddressToString(this.m_baseNode.SavedConnection.Data.Value);
            }
            return string.Empty;
        }

        public void RemovePreviousConnection()
        {
            using(UpdatedDataSet updatedData = new UpdatedDataSet(m_baseNode))
            {
                // Resets the saved connection to its default, stamped with the current UTC time,
                // inside an UpdatedDataSet on the base node.
                this.m_baseNode.SavedConnection.ResetToDefault(System.DateTime.UtcNow, updatedData);
            }
        }

        public List<CommModuleInfo> GetCommModulesInfoList()
        {
            List<CommModuleInfo> modulesInfo = new List<CommModuleInfo>();
            foreach (IDpiModule module in this.GetCommModules())
            {
                string moduleAddress = StdDriveAddress.AddressToString(module);
                string moduleType = this.GetCommModuleType(module);
                var moduleDriveType = StdDriveAddress.GetNetworkType(module);

                // The last argument marks whether this module is the node's connected module,
                // tested with RefEquals.
                modulesInfo.Add(new CommModuleInfo(moduleAddress, moduleType, moduleDriveType, this.m_baseNode.ConnectedModule.RefEquals(module)));
            }

            return modulesInfo;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Casts the base node to IDpiNode and checks each port's default module. Comm modules of
        /// any network type are returned, but only the three listed types are counted.
        /// </summary>
        private List<IDpiModule> GetCommModules()
        {
            if (this.m_baseNode == null)
            {
                return null;
            }
            List<IDpiModule> modules = new List<IDpiModule>();
            NumOfCNet = 0;
            NumOfDNet = 0;
            NumOfIP = 0;
            DuplicateCommTypes = false;

            foreach (var port in ((IDpiNode)m_baseNode).Ports)
            {
                IDpiModule module = port.Value.DefaultModule;
                if(StdDriveAddress.IsCommModule(module))
                {
                    modules.Add(module);
                    switch (StdDriveAddress.GetNetworkType(module))
                    {
                        case NetworkType.ControlNet:
                            NumOfCNet++;
                            break;
                        case NetworkType.DeviceNet:
                            NumOfDNet++;
                            break;
                        case NetworkType.EthernetIP:
                            NumOfIP++;
                            break;
                    }
                }
                // A type count above one sets the flag, e.g. two EthernetIP modules give NumOfIP 2
                // and DuplicateCommTypes true. The flag never goes back to false within a scan.
                if (NumOfIP > 1 || NumOfCNet > 1 || NumOfDNet > 1)
                {
                    DuplicateCommTypes = true;
                }
            }

            return modules;
        }

        private string GetCommModuleType(IModule module)
        {
            // Uses the module's device info family text as the displayed module type.
            return module.Data.GetValue<IDpiDeviceInfoClass>().FamilyText;
        }
        
        private string SetDirectToModuleConnectionPath()
        {
            if (m_baseNode.SavedConnection.Data.Value.IsNotNull() && !m_baseNode.SavedConnection.Data.Value.ConnectionPath.IsNullOrEmpty())
            {
                return m_baseNode.SavedConnection.Data.Value.ConnectionPath;
            }

            // Without a saved path, an offline node gives an empty string and an online node gives
            // its current connection path.
            return !m_baseNode.Connection.IsOffline() ? m_baseNode.Connection.ConnectionPath : string.Empty;
        }
        #endregion
    }
}
