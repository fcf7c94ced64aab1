/*
 * Restricts online-change editing while a run-mode-download change is in process. Refresh leaves
 * full access when the device lacks the capability or the edition is not the developer edition.
 * Otherwise it sets read-only during the change and full access outside it.
 */
using ZalveLia.Acf.Core.Rights;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using SELDALOR.RunModeDownload;

namespace SELDALOR.Micro800Feature
{
    public class RmdModeFeature : Micro800Feature
    {
        private const string RmdFeatureName = "Rmd_Mode";
        private readonly IDeviceInfo deviceInfo;

        /// <summary>
        /// Virtual, as is IsDeveloperEdition, so a subclass can replace these facade queries.
        /// </summary>
        protected virtual bool IsRmdChangeInProcess
        {
            get
            {
                return RmdFacade.GetRmdStatusQuerier().IsInRmd();
            }
        }
        public RmdModeFeature(IDeviceInfo device, IAcfFeatureMatrix featureMatrix)
            : base(featureMatrix, RmdFeatureName)
        {
            AddFeature(AcfFeatureOnlineChangeRestricted.GuidAcfOnlineChangeRestricted, "OnlineChangeEditRestricted");
            this.deviceInfo = device;
        }

        override public void Refresh(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.LocalFeatureMatrix == null)
            {
                return;
            }
            if (false == RmdFacade.IsRmdFeatureExistingInDevice(this.deviceInfo) ||
                false == this.IsDeveloperEdition())
            {
                // Unlike RmdFeature, an unsupported device leaves this permission fully open
                // rather than denied.
                LocalFeatureMatrix.FeaturePermissionAccess = AcfFeaturePermissionAccess.AllAccess;
                return;
            }
            LocalFeatureMatrix.FeaturePermissionAccess = this.IsRmdChangeInProcess ? AcfFeaturePermissionAccess.ReadOnly : AcfFeaturePermissionAccess.AllAccess;
        }

        virtual public bool IsDeveloperEdition()
        {
            return RmdFacade.IsDeveloperEdition();
        }
    }
}
