/*
 * Gates the IO Lock feature on the controller's mechanical switch. The feature's permission is
 * removed while the switch is in Run and fully granted in any other position. The constructor
 * resolves a feature matrix scoped to the project and device. The local matrix is built lazily
 * from that matrix under a fixed identifier. Refresh ignores its sender and event arguments and
 * rewrites that local matrix's access on every call.
 */
using System;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control.Network;
using SELDALOR.Micro800Controller;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.Micro800Feature
{
    public class IoLockFeature : Micro800Feature
    {
        public const string IoLockFeatureName = "IO_Lock";
        private static readonly Guid IOLockGuid = new Guid("29C85061-80BF-4886-8BBF-EF5CFB60169A");
        private readonly IAcfGlobalFeatureMatrix globalFeatureMatrixForProjectDevice;
        private IAcfLocalFeatureMatrix localFeatureMatrixForIOLock;

        public IoLockFeature(IAcfFeatureMatrix featureMatrix, IAcfCamProject project, IAcfDeviceInfo iacfDeviceInfo)
            : base(featureMatrix, IoLockFeatureName)
        {
            // Must be assigned before AddFeature, because AddFeature goes through the overridden
            // LocalFeatureMatrix, which stays null while this field is null.
            this.globalFeatureMatrixForProjectDevice = this.GetGlobalFeatureMatrixForDevice(project.Id, iacfDeviceInfo.Id);
            AddFeature(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "IO Lock");
        }

        override public void Refresh(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.LocalFeatureMatrix == null)
            {
                return;
            }

            if ( ConnectedController.Instance.ControllerState.CurrentMechSWPosition == MechSwitchPosition.Run )
            {
                this.LocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.NoAccess;
                return;
            }
            else
            {
                this.LocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.AllAccess;
                return;
            }
        }

        protected override IAcfLocalFeatureMatrix LocalFeatureMatrix
        {
            get
            {
                // A null result is not cached, so the next read tries again.
                if (this.localFeatureMatrixForIOLock == null && this.globalFeatureMatrixForProjectDevice != null)
                {
                    this.localFeatureMatrixForIOLock = this.globalFeatureMatrixForProjectDevice.GetLocalFeatureMatrix(this.GlobalFeatureMatrix.New(IOLockGuid));
                }
                return this.localFeatureMatrixForIOLock;
            }
        }
    }
}
