/*
 * Builds the identity rows for comparing a project module with a configured module. If either
 * module is missing or the node reports them incompatible, it yields the type strings and, when
 * both exist, differing brand codes. Otherwise it yields only differing versions and config codes.
 * In that case it may also disable the device when no port replacement is available. Rows are
 * produced lazily, so each read of DataGridObjects or GuiDisplayShowsEqual reruns the comparison
 * and its side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Utilities;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DSI
{
    public class DsiIdentityViewModel : DsiBaseDifferenceSelection, IMultiPortApply
    {
        /// <summary>
        /// Equal means the comparison yields no rows; enumerating also runs the revision check in
        /// the compatible branch.
        /// </summary>
        public override bool GuiDisplayShowsEqual => !DataGridObjects.Any<DataGridDisplayObject>();

        public override IEnumerable<DataGridDisplayObject> DataGridObjects => this.GetIdentityDifferences();

        private IEnumerable<DataGridDisplayObject> GetIdentityDifferences()
        {
            if (this.IsIncompatibleChange)
            {
                // Both null checks guard the DraroVioId casts, so the brand row appears only when
                // both modules exist.
                if (this.ProjectModule.IsNotNull<IDsiModule>() && this.ConfiguredModule.IsNotNull<IDsiModule>() && ((DraroVioId)this.ProjectModule.ModuleId).BrandCode != ((DraroVioId)this.ConfiguredModule.ModuleId).BrandCode)
                    yield return new DataGridDisplayObject((string)Resources.Compare_Identity_Vendor, ((DraroVioId)this.ProjectModule.ModuleId).BrandCode.ToLocalString(), ((DraroVioId)this.ConfiguredModule.ModuleId).BrandCode.ToLocalString());

                string compareIdentityType = Resources.Compare_Identity_Type;
                // A null module makes the conditional access yield null and the empty-string
                // resource fills that column, so the type row is always yielded in this branch.
                string offlineValue = this.ProjectModule?.DeviceInfo.GetTypeString() ?? Resources.Compare_EmptyString;
                string onlineValue = this.ConfiguredModule?.DeviceInfo.GetTypeString() ?? Resources.Compare_EmptyString;
                yield return new DataGridDisplayObject(compareIdentityType, offlineValue, onlineValue);
            }
            else
            {
                // This branch is reached only when both modules are non-null and compatible, which
                // is why they are dereferenced without checks; a failed port-replacement result
                // disables the device during enumeration.
                if (!VerifyRevisionAvailable(this.ProjectModule.DeviceInfo, this.ConfiguredModule.DeviceInfo).IsSuccess())
                    this.DeviceEnabled = false;
                if (((ModuleId)this.ProjectModule.ModuleId).Version != ((ModuleId)this.ConfiguredModule.ModuleId).Version)
                    yield return new DataGridDisplayObject((string)Resources.Compare_Identity_Version, ((ModuleId)this.ProjectModule.ModuleId).Version.ToStdDriveString(), ((ModuleId)this.ConfiguredModule.ModuleId).Version.ToStdDriveString());
                if (((DraroVioId)this.ProjectModule.ModuleId).ConfigCode != ((DraroVioId)this.ConfiguredModule.ModuleId).ConfigCode)
                    yield return new DataGridDisplayObject((string)Resources.Compare_Identity_Rating, ((IStdDriveDeviceInfoClass)this.ProjectModule.DeviceInfo).ConfigText.ToString(), ((IStdDriveDeviceInfoClass)this.ConfiguredModule.DeviceInfo).ConfigText.ToString());
            }
        }

        public bool IsIncompatibleChange => this.IncompatibleChange();

        private bool IncompatibleChange()
        {
            return this.ProjectModule.IsNull<IDsiModule>() || this.ConfiguredModule.IsNull<IDsiModule>() || !this.ProjectModule.Node.AreModulesCompatible(this.ProjectModule, this.ConfiguredModule);
        }

        public DsiIdentityViewModel()
          : base(Guid.Empty, DeviceSources.Project, DeviceSources.Device)
        {
        }

        public override bool InitializeCompare(ModuleRecordInfo projectConfig, ModuleRecordInfo configuredConfig, IDsiModule projectModule, IDsiModule configuredModule)
        {
            // The base call runs before the equality check that reads the modules; IsEqual is
            // computed once here, while GuiDisplayShowsEqual recomputes on every read.
            base.InitializeCompare(projectConfig, configuredConfig, projectModule, configuredModule);
            this.Title = Resources.Compare_Identity;
            this.IsEqual = this.GuiDisplayShowsEqual;
            this.SetDisplayProperties();
            return true;
        }

        public override void ApplySelection(TaskToken token)
        {
            // Nothing is written; progress is reported as complete (1.0) at once.
            token.Progress.Report(1.0);
        }

        /// <summary>
        /// Falls back to the configured module's port when the project module is null.
        /// </summary>
        public byte PortNumber => ((IStdDriveModule)this.ProjectModule)?.PortNumber ?? ((IStdDriveModule)this.ConfiguredModule).PortNumber;

        public DraroVioId DesiredId => this.ConfiguredModule?.ModuleId;

        public static Result VerifyRevisionAvailable(IDsiDeviceInfoClass offlineDeviceInfo, IDsiDeviceInfoClass onlineDeviceInfo, TaskToken token = null)
        {
            // Asks the offline module's node port management whether the online module id can
            // replace the module on the offline module's port, and returns that Response's Result;
            // token is not used.
            return ((Response)((IStdDrivePortManagement)((IDsiModuleData)offlineDeviceInfo).Node.PortManagement).GetPortReplacement(((IStdDriveModuleData)offlineDeviceInfo).PortNumber, (DraroVioId)((IDsiModuleData)onlineDeviceInfo).Owner.ModuleId)).Result;
        }
    }
}
