/*
 * Shows identifying details of the connected drive on an intro wizard page and offers a reset
 * dialog. On load, outside design mode, it fills the picture box and labels from the device access
 * object: the revision comes from index 0, while name, rating and series come from the port value
 * it reads first. Each time the page is shown, the reset button is made visible only while the
 * device reports itself online. Clicking that button opens ResetForm modally over this page,
 * passing in the same device access object.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Resources;

using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755HPC_StartupWizard
{
    public partial class IntroPage : WizardPageHPC
    {
        public IntroPage()
        {
            InitializeComponent();
        }

        public IntroPage(TreeWizardFormHPC t)
            : base(t)
        {
            InitializeComponent();
        }

        #region overrides
        protected override void OnLoad(EventArgs e)
        {
            // In the designer there is no device to query, so only the base load runs.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            //Get Product Code
            // Try and get an image
            this.PictureBoxDriveImage.Image = this.DeviceAccessObj.GetImage(0);

            int pc, vend;
            string fw1,fw2;
            // Only the firmware string fw1 reaches the UI; the other outputs are read but not
            // displayed.
            DeviceAccessObj.GetProductRev(0, out vend, out pc, out fw1);
            this.LabelRevision.Text = fw1;                 

            //Get Drive name based on product code and manf name
            int port;

            // The port read here feeds both the device info call and the series lookup below.
            this.DeviceAccessObj.GetPortValue(out port);
            string name;
            int manf, life, voltage;
            string current;
            int serial;
            bool canHaveHPC;

            this.DeviceAccessObj.GetPortDeviceInfo(port, out manf, out life, out voltage, out canHaveHPC, out name, out fw2, out serial, out current);

            int ser;
            DeviceAccessObj.GetProductSeries(port, out ser);
            
            this.LabelDriveName.Text = name;

            

            //Get Drive Information
            this.LabelRating.Text = String.Format(CultureInfo.CurrentCulture, PF755HPC_StartupWizard.Resources.PF755HPC_IntroPage.RatingText, current);
            // The series number maps to a letter counted from 'A': ser 1 gives 'A' and ser 3 gives
            // 'C'.
            this.LabelSeries.Text = String.Format(CultureInfo.CurrentCulture, PF755HPC_StartupWizard.Resources.PF755HPC_IntroPage.SeriesText, (Char)('A' + ser - 1));

            base.OnLoad(e);
        }

        public override void OnPageShow()
        {
            //Check if reset button can be enabled.
            bool online;
            this.DeviceAccessObj.IsDeviceOnline(out online);
            // Re-checked on every show, so the button tracks the device's current online state
            // rather than its state at load.
            this.ButtonReset.Visible = online;
        }
        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
        }

        public override String HelpInfo()
        {
            return Properties.Resources.IntroRTF;
        }

        #region UI Functions
        private void Reset_button_Click(object sender, EventArgs e)
        {
            //Bring up a Reset form and call ShowDialog
            ResetForm resetForm = new ResetForm(this.DeviceAccessObj);
            // Blocks until the reset dialog closes; the page does not read any result from it.
            resetForm.ShowDialog(this);
        }
        #endregion
        #endregion
    }
}
