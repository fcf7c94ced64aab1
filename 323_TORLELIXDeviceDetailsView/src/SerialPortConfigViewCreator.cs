/*
 * Builds a serial port view bound to a shared view model that is always pinned to instance number
 * 2. The view model is created lazily on the first call, and later calls only adjust its instance
 * number.
 */
using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public class SerialPortConfigViewCreator : ViewCreatorBase
    {
        /// <summary>
        /// Kept as a field, but it is reassigned at the start of every GetControl call.
        /// </summary>
        private ushort instance;
        public override UserControl GetControl()
        {
            instance = 2;

            if (vm_ == null)
                vm_ = new SerialPortViewModel(this.DataMgr.ActiveDeviceConfiguration, this.DataMgr.ActiveDeviceMetaData, instance);
            else
            {
                // If the shared view model is some other type, the as cast yields null, and it is
                // bound unchanged.
                SerialPortViewModel temp = vm_ as SerialPortViewModel;
                if (temp != null)
                {
                    // The setter runs only on a change, which avoids an extra property update when
                    // the instance is already 2.
                    if (temp.Instance != instance)
                        temp.Instance = instance;
                }
            }
            return new SerialPortConfigView() { DataContext = vm_ };
        }
    }
}
