using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;
using TORLELIX.DeviceDetailsView;

namespace TORLELIX.DeviceDetailsView {
    /// <summary>
    /// Creator to build the UI and ViewModel for General configuration.
    /// </summary>
    public class GeneralConfigViewCreator : ViewCreatorBase {

        /// <summary>
        /// Get specific user control
        /// </summary>
        /// <returns></returns>
        public override UserControl GetControl() {
            // The view model is built once and reused, while a new view is created on every call.
            if (vm_ == null)
                vm_ = new GeneralConfigViewModel(DataMgr.ActiveDeviceConfiguration,DataMgr.ActiveDeviceMetaData);
            
            UserControl ctrl = new GeneralConfigView() { DataContext = vm_ };
            return ctrl;
        }
    }
}
