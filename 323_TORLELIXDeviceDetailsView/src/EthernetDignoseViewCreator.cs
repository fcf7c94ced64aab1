using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Creator to build the UI and ViewModel for Ethernet Diagnose.
    /// </summary>
    public class EthernetDignoseViewCreator : ViewCreatorBase
    {
        /// <summary>
        /// Get specific user control
        /// </summary>
        /// <returns></returns>
        public override UserControl GetControl()
        {
            UserControl ctrl = new EthernetDiagnoseView();
            // The view model is created once and survives across views, so the diagnostic state
            // persists while new views are built.
            if (vm_ == null)
                vm_ = new EthernetDiagnosticViewModel(DataMgr.ActiveDeviceConfiguration, DataMgr.ActiveDeviceMetaData);
            ctrl.DataContext = vm_;
            return ctrl;
        }
    }
}
