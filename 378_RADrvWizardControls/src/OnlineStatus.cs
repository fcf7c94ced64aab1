using System;
using System.Drawing;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>Shows whether the wizard's drive is online, checked each second.</summary>
    public class OnlineStatus : Label
    {
        private readonly Timer timer = new Timer { Interval = 1000 };

        public OnlineStatus()
        {
            AutoSize = true;
            timer.Tick += (s, e) => UpdateStatus();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateStatus();
            timer.Start();
        }

        private void UpdateStatus()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            bool online;
            if (form == null || form.DeviceAccessObj == null || form.DeviceAccessObj.IsDeviceOnline(out online) != 0) return;
            Text = online ? "Online" : "Offline";
            ForeColor = online ? Color.Green : Color.Red;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
