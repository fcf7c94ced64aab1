using System;
using System.Linq;
using System.Windows.Controls;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.Comm;
using NORSAREX.Device.Services;

namespace NORSAREX.DeviceDiagnosticView
{
    /// <summary>
    /// The diagnostic window's content: the system status that the device's online session
    /// reports and the values of the light curtain object that its scan tasks read.
    /// </summary>
    public class DeviceDiagnosticCtrl : UserControl
    {
        private readonly IOnlineSession session_;
        private readonly TextBlock status_ = new TextBlock();
        private readonly ListBox values_ = new ListBox();

        public DeviceDiagnosticCtrl(int deviceId)
        {
            var panel = new DockPanel();
            DockPanel.SetDock(status_, Dock.Top);
            panel.Children.Add(status_);
            panel.Children.Add(values_);
            Content = panel;

            session_ = DeviceServices.DevicesDataMgr.GetOnlineSession(deviceId);
            if (session_ == null) return;
            session_.SystemStatusChanged += Session_SystemStatusChanged;
            session_.LightCurtainObjectChanged += Session_LightCurtainObjectChanged;
        }

        private void Session_SystemStatusChanged(object sender, SystemStatusChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => status_.Text = e.CurrentSystemStatus.ToString()));
        }

        private void Session_LightCurtainObjectChanged(object sender, ConfigObjectChangedEventArgs e)
        {
            IConfigObject lcObject = e.ConfigObject;
            var lines = lcObject.DataTypeFullNames.Select(n => n + " = " + lcObject.GetValue(n)).ToList();
            Dispatcher.BeginInvoke(new Action(() => values_.ItemsSource = lines));
        }

        public void Cleanup()
        {
            if (session_ == null) return;
            session_.SystemStatusChanged -= Session_SystemStatusChanged;
            session_.LightCurtainObjectChanged -= Session_LightCurtainObjectChanged;
        }
    }
}
