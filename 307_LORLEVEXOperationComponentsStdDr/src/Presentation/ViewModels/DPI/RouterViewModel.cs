/*
 * Builds the compare-view rows for a drive's network router settings by setting the project's
 * router data against the configured module's. GetAddressDifferences first has SetRouterProperties
 * choose the real or virtual records, then picks which settings to compare from the project
 * default module's network type. Each Get...Difference helper appends rows to one shared list, and
 * only for values whose text differs. When both nodes are online, a helper starts reads of the
 * actual values on both drives and compares actual and pending values as separate rows; otherwise
 * it compares only the configured values. The list is rebuilt on every DataGridObjects access, and
 * GuiDisplayShowsEqual enumerates it again, so each evaluation reruns the whole comparison,
 * including the reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Router;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI
{
    /// <summary>
    /// Compare view model for router addressing. DifferenceRequiresPowerCycle is always true for
    /// this comparison. ConfigIpAddressEmpty returns true only when the project's configured IP
    /// address has a FullAddress of 0. In every other case it returns null rather than false,
    /// including when the project router data or its address is missing.
    /// </summary>
    public class RouterViewModel : DpiBaseDifferenceSelection
    {
        /// <inheritdoc />
        public override bool GuiDisplayShowsEqual => (DataGridObjects.Count() <= 0);

        /// <inheritdoc />
        public override IEnumerable<DataGridDisplayObject> DataGridObjects => GetAddressDifferences();

        /// <inheritdoc />
        public override string PropertyHeader => Resources.Compare_Property;

        /// <summary>
        ///     The router data of the project.
        /// </summary>
        public RouterLiveData ProjectRouterData { get; private set; }

        /// <summary>
        ///     The router data of the configured module.
        /// </summary>
        public RouterLiveData TargetRouterData { get; private set; }

        /// <summary>
        ///     Determines if we will be looking at real or virtual data.  Default is real.
        /// </summary>
        public bool IsVirtual { get; private set; }

        /// <inheritdoc />
        public override bool DifferenceRequiresPowerCycle => true;

        /// <inheritdoc />
        public override bool? ConfigIpAddressEmpty => (ProjectRouterData?.ConfigIpAddress?.FullAddress == 0) ? (bool?)true : null;

        /// <summary>
        ///     Constructor
        /// </summary>
        public RouterViewModel() : base(typeof(IDpiRouterClass).GUID, DeviceSources.Project, DeviceSources.Device) { }

        /// <summary>
        ///     Gets the Ip Address and Subnet mask difference objects.
        /// </summary>
        private IEnumerable<DataGridDisplayObject> GetAddressDifferences()
        {
            // The helpers fill this list in place. If the network type is none of EtherNet/IP,
            // DeviceNet or ControlNet, it comes back empty, and GuiDisplayShowsEqual then reports
            // the two sides as equal.
            var datagridRows = new List<DataGridDisplayObject>();
            // This must run before any helper, because every helper dereferences ProjectRouterData
            // and TargetRouterData, and those are only assigned here, anew on each call.
            SetRouterProperties();
            // Only the project default module's network type is checked; the configured module's
            // type is not consulted when choosing rows.
            if (StdDriveAddress.GetNetworkType(ProjectModule.PortInfo.DefaultModule) == NetworkType.EthernetIP)
            {
                // The order of these calls sets the order of the rows in the grid: IP, subnet,
                // gateway, then address source.
                GetIpAddressDifference(datagridRows);
                GetSubnetDifference(datagridRows);
                GetGatewayDifference(datagridRows);
                GetAddressSourceDifference(datagridRows);
            }
            // This is a separate test rather than an else. The address-source row is added in both
            // branches, so every supported network type gets it.
            if (StdDriveAddress.GetNetworkType(ProjectModule.PortInfo.DefaultModule) == NetworkType.DeviceNet ||
                StdDriveAddress.GetNetworkType(ProjectModule.PortInfo.DefaultModule) == NetworkType.ControlNet)
            {
                // DeviceNet and ControlNet use a single-byte node address instead of the IPv4
                // settings.
                GetSingleByteAddressDifference(datagridRows);
                GetAddressSourceDifference(datagridRows);
            }
            return datagridRows;
        }

        /// <summary>
        ///     Store wether the <see cref="IDpiRouterClass" /> is real or virtual.
        /// </summary>
        private void SetRouterProperties()
        {
            // Real versus virtual is decided from the project default module alone. The configured
            // side then uses the same kind of record, so like is compared with like.
            IsVirtual = ProjectModule.PortInfo.DefaultModule.IsVirtualDevice;
            if (IsVirtual)
            {
                ProjectRouterData = (RouterLiveData)ProjectVirtualRecord;
                TargetRouterData = (RouterLiveData)ConfiguredVirtualRecord;
            }
            else
            {
                ProjectRouterData = (RouterLiveData)ProjectRealRecord;
                TargetRouterData = (RouterLiveData)ConfiguredRealRecord;
            }
        }

        /// <summary>
        ///     Checks if both nodes are online.
        /// </summary>
        private bool AreNodesOnline()
        {
            // Both connections must be online. If either is offline, every helper falls back to
            // comparing only the configured values, under the plain, unqualified label.
            return !ProjectModule.PortInfo.DefaultModule.Node.Connection.IsOffline() && 
                    !ConfiguredModule.PortInfo.DefaultModule.Node.Connection.IsOffline();
        }

        /// <summary>
        ///     Gets the data grid rows for Ip address differences.
        /// </summary>
        /// <param name="datagridRows"></param>
        private void GetIpAddressDifference(List<DataGridDisplayObject> datagridRows)
        {
            // Configured values come from the records chosen in SetRouterProperties. They are
            // compared as text with an ordinal string comparison, so two values count as equal
            // exactly when their ToString output matches.
            string projectIp = ProjectRouterData.ConfigIpAddress.ToString();
            string configuredIp = TargetRouterData.ConfigIpAddress.ToString();
            if (AreNodesOnline())
            {
                // This requests the actual IP address from both drives. The comparison below uses
                // the ActualIpAddress values held in the router records.
                ReadActualIp();
                string projectActualIp = ProjectRouterData.ActualIpAddress.Value.ToString();
                string configuredActualIp = TargetRouterData.ActualIpAddress.Value.ToString();
                // When online, the actual address and the pending configured address are checked
                // independently. Zero, one or two rows can result, labelled Actual and Pending
                // respectively.
                if (projectActualIp != configuredActualIp)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_IPActual, projectActualIp, configuredActualIp));
                }
                if (projectIp != configuredIp)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_IPPending, projectIp, configuredIp));
                }
            }
            else if (projectIp != configuredIp)
            {
                // Offline, only the configured addresses are compared. For example, if the two
                // ConfigIpAddress texts differ, exactly one row is added under Compare_Router_IP.
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_IP, projectIp, configuredIp));
            }
        }

        /// <summary>
        ///     Reads the actual Ip Address from the drive.
        /// </summary>
        private async void ReadActualIp()
        {
            // This reads the IPAddressActual item of each module's router class, the project
            // module first and then the configured module.
            await DataExtensions.ReadAsync(ProjectModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.IPAddressActual);
            await DataExtensions.ReadAsync(ConfiguredModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.IPAddressActual);
        }

        /// <summary>
        ///     Gets the data grid rows for Subnet Mask differences.
        /// </summary>
        /// <param name="datagridRows"></param>
        private void GetSubnetDifference(List<DataGridDisplayObject> datagridRows)
        {
            // This follows the same pattern as the IP comparison, using the subnet mask and its
            // Actual, Pending and plain labels.
            string projectSubnet = ProjectRouterData.ConfigSubnetMask.ToString();
            string configuredSubnet = TargetRouterData.ConfigSubnetMask.ToString();
            if (AreNodesOnline())
            {
                ReadActualSubnet();
                string projectSubnetActual = ProjectRouterData.ActualSubnetMask.Value.ToString();
                string configuredSubnetActual = TargetRouterData.ActualSubnetMask.Value.ToString();
                if (projectSubnetActual != configuredSubnetActual)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SubnetActual, projectSubnetActual, configuredSubnetActual));
                }
                if (projectSubnet != configuredSubnet)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SubnetPending, projectSubnet, configuredSubnet));
                }
            }
            else if (projectSubnet != configuredSubnet)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_Subnet, projectSubnet, configuredSubnet));
            }
        }

        /// <summary>
        ///     Reads the actual Subnet Mask from the drive.
        /// </summary>
        private async void ReadActualSubnet()
        { 
            // This reads the SubnetMaskActual item of each module's IPv4 router data, project
            // first and then configured.
            await DataExtensions.ReadAsync(ProjectModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.SubnetMaskActual);
            await DataExtensions.ReadAsync(ConfiguredModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.SubnetMaskActual);
        }

        /// <summary>
        ///     Gets the data grid rows for Gateway Address differences.
        /// </summary>
        /// <param name="datagridRows"></param>
        private void GetGatewayDifference(List<DataGridDisplayObject> datagridRows)
        {
            // This follows the same pattern as the IP comparison, using the gateway address.
            string projectGateway = ProjectRouterData.ConfigGatewayAddress.ToString();
            string configuredGateway = TargetRouterData.ConfigGatewayAddress.ToString();
            if (AreNodesOnline())
            {
                ReadGatewayAddress();
                string projectGatewayActual = ProjectRouterData.ActualGatewayAddress.Value.ToString();
                string configuredGatewayActual = TargetRouterData.ActualGatewayAddress.Value.ToString();
                if (projectGatewayActual != configuredGatewayActual)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_GatewayActual, projectGatewayActual, configuredGatewayActual));
                }
                if (projectGateway != configuredGateway)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_GatewayPending, projectGateway, configuredGateway));
                }
            }
            else if (projectGateway != configuredGateway)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_Gateway, projectGateway, configuredGateway));
            }
        }

        /// <summary>
        ///     Reads the actual Gateway Address from the drive.
        /// </summary>
        private async void ReadGatewayAddress()
        {
            // This reads the GatewayAddressActual item of each module's IPv4 router data, project
            // first and then configured.
            await DataExtensions.ReadAsync(ProjectModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.GatewayAddressActual);
            await DataExtensions.ReadAsync(ConfiguredModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.GatewayAddressActual);
        }

        /// <summary>
        ///     Gets the data grid rows for Single Byte Address differences.
        /// </summary>
        /// <param name="datagridRows"></param>
        private void GetSingleByteAddressDifference(List<DataGridDisplayObject> datagridRows)
        {
            // The configured single-byte address is nullable and its Value is taken directly. Both
            // sides are formatted with the current culture, so they format alike. For example,
            // configured addresses 5 and 7 yield one row when the nodes are offline.
            string projectSingleByte = ProjectRouterData.ConfigSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
            string configuredSingleByte = TargetRouterData.ConfigSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
            if (AreNodesOnline())
            {
                // This requests the actual single-byte address from both drives before the
                // ActualSingleByteAddress values are formatted.
                ReadSingleByteAddress();
                string projectSingleByteActual = ProjectRouterData.ActualSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
                string configuredSingleByteActual = TargetRouterData.ActualSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
                if (projectSingleByteActual != configuredSingleByteActual)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SingleByteActual, projectSingleByteActual, configuredSingleByteActual));
                }
                if (projectSingleByte != configuredSingleByte)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SingleBytePending, projectSingleByte, configuredSingleByte));
                }
            }
            else if (projectSingleByte != configuredSingleByte)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SingleByte, projectSingleByte, configuredSingleByte));
            }
        }

        /// <summary>
        ///     Reads the actual Single Byte Address from the drive.
        /// </summary>
        private async void ReadSingleByteAddress()
        {
            // This reads SingleByteAddressActual from the SingleByte group of each module's router
            // class, not from the IPv4 group.
            await DataExtensions.ReadAsync(ProjectModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().SingleByte.SingleByteAddressActual);
            await DataExtensions.ReadAsync(ConfiguredModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().SingleByte.SingleByteAddressActual);
        }

        /// <summary>
        ///     Gets the data grid rows for Address Source differences.
        /// </summary>
        /// <param name="datagridRows"></param>
        private void GetAddressSourceDifference(List<DataGridDisplayObject> datagridRows)
        {
            // The address source is compared for every supported network type. Its rows are built
            // in the same way as the IP rows.
            string projectSource = ProjectRouterData.ConfigAddressSource.ToString();
            string configuredSource = TargetRouterData.ConfigAddressSource.ToString();
            if (AreNodesOnline()) 
            {
                ReadActualSource();
                string projectSourceActual = ProjectRouterData.ActualAddressSource.Value.ToString();
                string configuredSourceActual = TargetRouterData.ActualAddressSource.Value.ToString();
                if (projectSourceActual != configuredSourceActual)
                {
                    // The actual and the configured address-source rows both use the
                    // Compare_Router_AddressSource label, so when online the grid can show two
                    // rows with the same name.
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_AddressSource, projectSourceActual, configuredSourceActual));
                }
                if (projectSource != configuredSource)
                {
                   datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_AddressSource, projectSource, configuredSource));
                }
            }
            else if (projectSource != configuredSource)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_AddressSource, projectSource, configuredSource));
            }
        }

        /// <summary>
        ///     Reads the actual Address Source from the drive.
        /// </summary>
        private async void ReadActualSource()
        {
            // AddressSourceActual sits directly on the router class rather than inside the IPv4 or
            // SingleByte group.
            await DataExtensions.ReadAsync(ProjectModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().AddressSourceActual);
            await DataExtensions.ReadAsync(ConfiguredModule.PortInfo.DefaultModule.Data.GetValue<IStdDriveRouterClass>().AddressSourceActual);
        }
    }
}
