/*
 * Builds a new LED configuration view on each call and binds it to a view model that is created
 * once from the active device data and then reused.
 */
using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public class LEDConfigViewCreator : ViewCreatorBase
    {
        public override UserControl GetControl()
        {
            LEDConfigView view = new LEDConfigView();
            if (vm_ == null)
                vm_ = new LEDConfigViewModel(this.DataMgr.ActiveDeviceConfiguration, this.DataMgr.ActiveDeviceMetaData);
            view.DataContext = vm_;
            return view;
        }
    }
}
