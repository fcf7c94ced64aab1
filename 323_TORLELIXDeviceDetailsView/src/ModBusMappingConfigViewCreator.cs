/*
 * Builds a new Modbus mapping view on each call and binds it to one view model, created lazily
 * from the active device configuration and metadata and reused until Clear.
 */
using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public class ModBusMappingConfigViewCreator : ViewCreatorBase
    {
        public override UserControl GetControl()
        {
            ModbusMappingConfigView view = new ModbusMappingConfigView();

            if (vm_ == null)
                vm_ = new ModbusMappingViewModel(this.DataMgr.ActiveDeviceConfiguration, this.DataMgr.ActiveDeviceMetaData);
            view.DataContext = vm_;
            return view;
        }
    }
}
