using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    /// <summary>
    /// Compares the identity (vendor, type, version, rating) of a project port and a configured
    /// port of a DPI drive; the DPI counterpart of the DSI identity compare.
    /// </summary>
    public class DpiIdentityViewModel : DpiBaseDifferenceSelection, IMultiPortApply
    {
        public DpiIdentityViewModel()
            : base(Guid.Empty, DeviceSources.Project, DeviceSources.Device)
        {
        }

        public override bool GuiDisplayShowsEqual => !DataGridObjects.Any();

        public override IEnumerable<DataGridDisplayObject> DataGridObjects => GetIdentityDifferences();

        private IDpiModule ProjectPortModule => ProjectModule?.PortInfo?.DefaultModule;

        private IDpiModule ConfiguredPortModule => ConfiguredModule?.PortInfo?.DefaultModule;

        private IEnumerable<DataGridDisplayObject> GetIdentityDifferences()
        {
            var project = ProjectPortModule;
            var configured = ConfiguredPortModule;
            if (IsIncompatibleChange)
            {
                if (project.IsNotNull() && configured.IsNotNull() && project.ModuleId.BrandCode != configured.ModuleId.BrandCode)
                    yield return new DataGridDisplayObject(Resources.Compare_Identity_Vendor, project.ModuleId.BrandCode.ToLocalString(), configured.ModuleId.BrandCode.ToLocalString());

                yield return new DataGridDisplayObject(Resources.Compare_Identity_Type,
                    project?.DeviceInfo.GetTypeString() ?? Resources.Compare_EmptyString,
                    configured?.DeviceInfo.GetTypeString() ?? Resources.Compare_EmptyString);
            }
            else
            {
                if (!VerifyRevisionAvailable(project.DeviceInfo, configured.DeviceInfo).IsSuccess())
                    DeviceEnabled = false;
                if (project.ModuleId.Version != configured.ModuleId.Version)
                    yield return new DataGridDisplayObject(Resources.Compare_Identity_Version, project.ModuleId.Version.ToStdDriveString(), configured.ModuleId.Version.ToStdDriveString());
                if (project.ModuleId.ConfigCode != configured.ModuleId.ConfigCode)
                    yield return new DataGridDisplayObject(Resources.Compare_Identity_Rating, ((IStdDriveDeviceInfoClass)project.DeviceInfo).ConfigText.ToString(), ((IStdDriveDeviceInfoClass)configured.DeviceInfo).ConfigText.ToString());
            }
        }

        public bool IsIncompatibleChange =>
            ProjectPortModule.IsNull() || ConfiguredPortModule.IsNull() ||
            !ProjectPortModule.Node.AreModulesCompatible(ProjectPortModule, ConfiguredPortModule);

        public override bool InitializeCompare(DpiCompareInfo baseCompareInfo, DpiCompareInfo configuredCompareInfo)
        {
            base.InitializeCompare(baseCompareInfo, configuredCompareInfo);
            Title = Resources.Compare_Identity;
            IsEqual = GuiDisplayShowsEqual;
            SetDisplayProperties();
            return true;
        }

        /// <summary>
        /// Identity has nothing to write; a chosen device identity is applied by the port arrangement.
        /// </summary>
        public override void ApplySelection(TaskToken token)
        {
            token.Progress.Report(1.0);
        }

        public byte PortNumber => ProjectModule?.PortInfo.Number ?? ConfiguredModule.PortInfo.Number;

        public DraroVioId DesiredId => ConfiguredPortModule?.ModuleId;

        /// <summary>
        /// Asks the offline node's port management whether the online module id can replace the
        /// device on the offline port.
        /// </summary>
        public static Result VerifyRevisionAvailable(IDpiDeviceInfoClass offlineDeviceInfo, IDpiDeviceInfoClass onlineDeviceInfo, TaskToken token = null)
        {
            var offline = (IStdDriveModuleData)offlineDeviceInfo;
            return ((IStdDrivePortManagement)((IDpiModuleData)offlineDeviceInfo).Node.PortManagement)
                .GetPortReplacement(offline.PortNumber, ((IDpiModuleData)onlineDeviceInfo).Owner.ModuleId).Result;
        }
    }
}
