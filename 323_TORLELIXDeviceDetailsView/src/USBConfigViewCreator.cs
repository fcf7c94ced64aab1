/*
 * Builds a new USB view on each call and binds it to one lazily created view model, built from the
 * active device configuration and metadata and reused until Clear.
 */
using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public class USBConfigViewCreator : ViewCreatorBase
    {
        public override UserControl GetControl()
        {
            if (vm_ == null)
                vm_ = new USBConfigViewModel(this.DataMgr.ActiveDeviceConfiguration, this.DataMgr.ActiveDeviceMetaData);

            UserControl control = new USBConfigView();
            control.DataContext = vm_;
            return control;
        }
    }
}
