/*
 * Creates header controls bound to a view model built from the active device configuration. The
 * model is created on the first call and reused for later controls while vm_ stays non-null.
 */
using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public class GSRDeviceHeaderViewCreator : ViewCreatorBase
    {
        public override UserControl GetControl()
        {
            if (null == vm_)
            {
                vm_ = new GSRDeviceHeaderViewModel(DataMgr.ActiveDeviceConfiguration);
            }
            UserControl ctrl = new GSRDeviceHeader();
            ctrl.DataContext = vm_;
            return ctrl;
        }
    }
}
