/*
 * Builds the rows that show how a project DSI router's addressing differs from a configured one.
 * Each read of DataGridObjects runs GetAddressDifferences again. That method first copies the two
 * records into ProjectRouterData and TargetRouterData, then picks checks by the project module's
 * network type. EtherNet/IP gets IP, subnet, gateway and address source; DeviceNet and ControlNet
 * get single-byte address and address source; any other type gets no rows. Each check compares
 * configured values, and when both nodes are online it also starts reading actual values and
 * compares them in a separate row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.Router;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DSI
{
    class RouterViewModel : DsiBaseDifferenceSelection
    {
        public RouterViewModel()
            : base(typeof(Model.DSI.Router.IDsiRouterClass).GUID, DeviceSources.Device)
        {
        }

        public override bool GuiDisplayShowsEqual
        {
            // Count() runs the full difference build each time, including any reads of actual
            // values that it starts.
            get { return this.DataGridObjects.Count() <= 0; }
        }

        public override IEnumerable<DataGridDisplayObject> DataGridObjects
        {
            get { return GetAddressDifferences(); }
        }

        /// <summary>
        /// Set only by SetRouterProperties, so it stays null until DataGridObjects has been read
        /// once.
        /// </summary>
        public RouterLiveData ProjectRouterData { get; private set; }

        public RouterLiveData TargetRouterData { get; private set; }

        public override string PropertyHeader
        {
            get { return Properties.Resources.Compare_Property; }
        }

        public override bool DifferenceRequiresPowerCycle
        {
            get { return true; }
        }

        /// <summary>
        /// True only when the project's configured IP address is zero as a whole number. A null
        /// ProjectRouterData or ConfigIpAddress makes the lifted comparison false, so the result is
        /// false, never null.
        /// </summary>
        public override bool? ConfigIpAddressEmpty
        {
            get { return ProjectRouterData?.ConfigIpAddress?.FullAddress == 0 ? true : (bool?)false; }
        }

        IEnumerable<DataGridDisplayObject> GetAddressDifferences()
        {
            var datagridRows = new List<DataGridDisplayObject>();

            // Must run before any of the checks below, since they all read both router properties.
            SetRouterProperties();

            // Only the project module's network type decides which checks run.
            if (StdDriveAddress.GetNetworkType(ProjectModule) == NetworkType.EthernetIP)
            {
                GetIpAddressDifference(datagridRows);
                GetSubnetDifference(datagridRows);
                GetGatewayDifference(datagridRows);
                GetAddressSourceDifference(datagridRows);
            }

            if (StdDriveAddress.GetNetworkType(ProjectModule) == NetworkType.DeviceNet ||
                StdDriveAddress.GetNetworkType(ProjectModule) == NetworkType.ControlNet)
            {
                GetSingleByteAddressDifference(datagridRows);
                GetAddressSourceDifference(datagridRows);
            }

            return datagridRows;
        }

        private void SetRouterProperties()
        {
            ProjectRouterData = (RouterLiveData)ProjectRecord;
            TargetRouterData = (RouterLiveData)ConfiguredRecord;
        }

        /// <summary>
        /// Both connections must be online. If either one is offline, each check compares
        /// configured values alone.
        /// </summary>
        private bool AreNodesOnline()
        {
            return !ProjectModule.Node.Connection.IsOffline() && !ConfiguredModule.Node.Connection.IsOffline();
        }

        private void GetIpAddressDifference(List<DataGridDisplayObject> datagridRows)
        {
            var projectConfigValue = ProjectRouterData.ConfigIpAddress.ToString();
            var configuredConfigValue = TargetRouterData.ConfigIpAddress.ToString();
            if (AreNodesOnline())
            {
                // ReadActualIp is async void, so this method carries on before the reads complete.
                // The next lines read whatever ActualIpAddress holds at that moment.
                ReadActualIp();
                var projectActualValue = ProjectRouterData.ActualIpAddress.Value.ToString();
                var configuredActualValue = TargetRouterData.ActualIpAddress.Value.ToString();
                if (projectActualValue != configuredActualValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_IPActual,
                        projectActualValue, configuredActualValue));
                }
                if (projectConfigValue != configuredConfigValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_IPPending,
                        projectConfigValue, configuredConfigValue));
                }

            }
            else if (projectConfigValue != configuredConfigValue)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_IP, projectConfigValue,
                    configuredConfigValue));
            }
        }

        /// <summary>
        /// Reads the project side, then the configured side. The caller gets no task, so it cannot
        /// wait for the reads or catch their exceptions.
        /// </summary>
        private async void ReadActualIp()
        {
            await DataExtensions.ReadAsync(ProjectModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.IPAddressActual);
            await DataExtensions.ReadAsync(ConfiguredModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.IPAddressActual);
        }

        /// <summary>
        /// Follows the same online/offline pattern as the IP check, using the subnet mask and its
        /// own labels.
        /// </summary>
        private void GetSubnetDifference(List<DataGridDisplayObject> datagridRows)
        {
            var projectConfigValue = ProjectRouterData.ConfigSubnetMask.ToString();
            var configuredConfigValue = TargetRouterData.ConfigSubnetMask.ToString();
            if (AreNodesOnline())
            {
                ReadActualSubnet();
                var projectActualValue = ProjectRouterData.ActualSubnetMask.Value.ToString();
                var configuredActualValue = TargetRouterData.ActualSubnetMask.Value.ToString();
                if (projectActualValue != configuredActualValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SubnetActual,
                        projectActualValue, configuredActualValue));
                }
                if (projectConfigValue != configuredConfigValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SubnetPending,
                        projectConfigValue, configuredConfigValue));
                }

            }
            else if (projectConfigValue != configuredConfigValue)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_Subnet, projectConfigValue,
                    configuredConfigValue));
            }
        }

        private async void ReadActualSubnet()
        {
            await DataExtensions.ReadAsync(ProjectModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.SubnetMaskActual);
            await DataExtensions.ReadAsync(ConfiguredModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.SubnetMaskActual);
        }

        /// <summary>
        /// Follows the same online/offline pattern as the IP check, using the gateway address and
        /// its own labels.
        /// </summary>
        private void GetGatewayDifference(List<DataGridDisplayObject> datagridRows)
        {
            var projectConfigValue = ProjectRouterData.ConfigGatewayAddress.ToString();
            var configuredConfigValue = TargetRouterData.ConfigGatewayAddress.ToString();
            if (AreNodesOnline())
            {
                ReadGatewayAddress();
                var projectActualValue = ProjectRouterData.ActualGatewayAddress.Value.ToString();
                var configuredActualValue = TargetRouterData.ActualGatewayAddress.Value.ToString();
                if (projectActualValue != configuredActualValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_GatewayActual,
                        projectActualValue, configuredActualValue));
                }
                if (projectConfigValue != configuredConfigValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_GatewayPending,
                        projectConfigValue, configuredConfigValue));
                }

            }
            else if (projectConfigValue != configuredConfigValue)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_Gateway, projectConfigValue,
                    configuredConfigValue));
            }
        }

        private async void ReadGatewayAddress()
        {
            await DataExtensions.ReadAsync(ProjectModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.GatewayAddressActual);
            await DataExtensions.ReadAsync(ConfiguredModule.Data.GetValue<IStdDriveRouterClass>().Ipv4.GatewayAddressActual);
        }

        /// <summary>
        /// Both sides are formatted with the current culture before comparing; otherwise this
        /// follows the IP pattern.
        /// </summary>
        private void GetSingleByteAddressDifference(List<DataGridDisplayObject> datagridRows)
        {
            var projectConfigValue =
                ProjectRouterData.ConfigSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
            var configuredConfigValue =
                TargetRouterData.ConfigSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
            if (AreNodesOnline())
            {
                ReadSingleByteAddress();
                var projectActualValue =
                    ProjectRouterData.ActualSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
                var configuredActualValue =
                    TargetRouterData.ActualSingleByteAddress.Value.ToString(CultureInfo.CurrentCulture);
                if (projectActualValue != configuredActualValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SingleByteActual,
                        projectActualValue, configuredActualValue));
                }
                if (projectConfigValue != configuredConfigValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SingleBytePending,
                        projectConfigValue, configuredConfigValue));
                }

            }
            else if (projectConfigValue != configuredConfigValue)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_SingleByte, projectConfigValue,
                    configuredConfigValue));
            }
        }

        private async void ReadSingleByteAddress()
        {
            await DataExtensions.ReadAsync(ProjectModule.Data.GetValue<IStdDriveRouterClass>().SingleByte.SingleByteAddressActual);
            await DataExtensions.ReadAsync(ConfiguredModule.Data.GetValue<IStdDriveRouterClass>().SingleByte.SingleByteAddressActual);
        }

        /// <summary>
        /// Unlike the other checks, this uses one label for actual, pending and offline rows, so
        /// the online case can show two rows with the same name.
        /// </summary>
        private void GetAddressSourceDifference(List<DataGridDisplayObject> datagridRows)
        {
            var projectConfigValue = ProjectRouterData.ConfigAddressSource.ToString();
            var configuredConfigValue = TargetRouterData.ConfigAddressSource.ToString();
            if (AreNodesOnline())
            {
                ReadActualSource();
                var projectActualValue = ProjectRouterData.ActualAddressSource.Value.ToString();
                var configuredActualValue = TargetRouterData.ActualAddressSource.Value.ToString();
                if (projectActualValue != configuredActualValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_AddressSource,
                        projectActualValue, configuredActualValue));
                }
                if (projectConfigValue != configuredConfigValue)
                {
                    datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_AddressSource,
                        projectConfigValue, configuredConfigValue));
                }

            }
            else if (projectConfigValue != configuredConfigValue)
            {
                datagridRows.Add(new DataGridDisplayObject(Resources.Compare_Router_AddressSource, projectConfigValue,
                    configuredConfigValue));
            }
        }

        /// <summary>
        /// Like the other read helpers, this starts the reads and returns to the caller at the
        /// first await.
        /// </summary>
        private async void ReadActualSource()
        {
            await DataExtensions.ReadAsync(ProjectModule.Data.GetValue<IStdDriveRouterClass>().AddressSourceActual);
            await DataExtensions.ReadAsync(ConfiguredModule.Data.GetValue<IStdDriveRouterClass>().AddressSourceActual);
        }

    }
}
