/*
 * Builds a new fault log view on every call and binds it to one lazily created view model, built
 * from the active device configuration and metadata.
 */
using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public class FaultLogConfigViewCreator : ViewCreatorBase
    {
        public override UserControl GetControl()
        {
            FaultLogConfigView view = new FaultLogConfigView();
            if (vm_ == null)
                vm_ = new FaultLogConfigViewModel(this.DataMgr.ActiveDeviceConfiguration, this.DataMgr.ActiveDeviceMetaData);
            view.DataContext = vm_;
            return view;
        }
    }
}
