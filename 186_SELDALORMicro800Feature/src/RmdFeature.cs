/*
 * Controls the Online Change feature from run-mode-download status. Refresh denies all access when
 * the device lacks the run-mode-download capability or the edition is not the developer edition.
 * Otherwise it grants read-write only when online change is enabled on the connected controller
 * and the querier reports the run-mode-download state. Every other case gets read-only, including
 * when the shell utilities service is not available.
 */
using ZalveLia.Acf.Core.Rights;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.Micro800Controller;
using SELDALOR.RunModeDownload;

namespace SELDALOR.Micro800Feature
{
    public class RmdFeature : Micro800Feature
    {
        public const string RmdFeatureName = "Run_Mode_Download";
        private readonly IDeviceInfo deviceInfo;

        public RmdFeature(IDeviceInfo device, IAcfFeatureMatrix featureMatrix)
            : base(featureMatrix, RmdFeatureName)
        {
            AddFeature(FeatureDefinitionAcfVsx.guidAcfVsxPkg, "Online Change");
            this.deviceInfo = device;
        }

        override public void Refresh(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.LocalFeatureMatrix == null)
            {
                return;
            }

            if ( false == RmdFacade.IsRmdFeatureExistingInDevice(this.deviceInfo) || 
                false == RmdFacade.IsDeveloperEdition() )
            {
                LocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.NoAccess;
                return;
            }
            bool bIsOnlineChangeByAllowed = false;
            if ( CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) is ICCWShellUtilities )
            {
                // Because of the short-circuit, the status querier is consulted only when online
                // change is enabled.
                bIsOnlineChangeByAllowed = ConnectedController.Instance.EnableOnlineChange &&
                    true == RmdFacade.GetRmdStatusQuerier().IsInRmd();
            }
            if( bIsOnlineChangeByAllowed )
                LocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadWrite;
            else
                LocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.ReadOnly;
        }
    }
}
