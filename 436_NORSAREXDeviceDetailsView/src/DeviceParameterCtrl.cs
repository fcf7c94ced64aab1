using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Services;

namespace NORSAREX.DeviceParamaterList.View
{
    /// <summary>
    /// The parameter window's content: every value of the device's configuration objects, by full
    /// name, as the configuration holds it when the window opens.
    /// </summary>
    public class DeviceParameterCtrl : UserControl
    {
        private readonly ListBox parameters_ = new ListBox();

        public DeviceParameterCtrl(int deviceId)
        {
            Content = parameters_;
            var configuration = DeviceServices.DevicesDataMgr.GetDeviceConfiguration(deviceId);
            if (configuration == null) return;
            var lines = new List<string>();
            foreach (IConfigObject configObject in configuration)
            {
                lines.AddRange(configObject.DataTypeFullNames.Select(n => n + " = " + configObject.GetValue(n)));
            }
            parameters_.ItemsSource = lines;
        }

        public void Cleanup()
        {
            parameters_.ItemsSource = null;
        }
    }
}
