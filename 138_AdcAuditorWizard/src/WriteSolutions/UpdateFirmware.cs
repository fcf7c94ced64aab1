/*
 * Solution panel shown for a write failure that asks for a firmware update. Init finds the hosting
 * wizard form and page and takes the failed parameter's port. It then reads device info and the
 * offline and online product revisions for that port, and fills the label from them. A query that
 * returns nonzero shows a message box with that access object's last error, but Init keeps going.
 * The button opens a fixed support web address.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using PelreVo;
using ZenmeTro;
using ZenvoTo;

namespace AdcAuditorWizard.WriteSolutions
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class UpdateFirmware : UserControl, IAdcAuditorSolution
    {
        /// <summary>
        /// These four fields are null until Init sets them.
        /// </summary>
        private DeviceAccessAdcDt m_deviceAccess;
        private AdcAuditorForm m_form;
        private WizardPage m_page;
        private ParameterID m_parameter;
        
        public UpdateFirmware()
        {
            InitializeComponent();
            
            // Only at run time is the group title enlarged by two points and made bold, so the
            // designer keeps the base font.
            if (!DesignMode)
            {
                groupBox1.Font = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold);
            }
        }

        #region IAdcAuditorSolution Members

        public void Init(WriteFailureItem itemFailure)
        {
            RADrvAPIForm form;
            RADrvAPIForm.GetWizardAPIFormAndPage(this, out form, out m_page);
            m_parameter = itemFailure.Parameter;
            // Casting through object makes this a runtime cast; it throws InvalidCastException if
            // the host form is not an AdcAuditorForm.
            m_form = (AdcAuditorForm)(object)form;
            m_deviceAccess = (DeviceAccessAdcDt)(object)form.DeviceAccessObj;

            // get CD and firmware rev
            int majorRev = 0;
            int minorRev = 0;
            int lastFirmwareUpdate = 0;
            bool fenlevioFirmware = false;
            string catalogNumber = "";
            string series = "";
            int vendorID = 0;
            string description = "";
            // Of these outputs only description reaches the label; the revision numbers are read
            // but not shown.
            if (m_deviceAccess.OfflineDA.GetPortDeviceInfo(m_parameter.Port, out majorRev, out minorRev, out lastFirmwareUpdate, out fenlevioFirmware, out catalogNumber, out series, out vendorID, out description) != 0)
            {
                MessageBox.Show(Properties.Resources.Error_Add_Detail + m_deviceAccess.OfflineDA.LastError,
                                Properties.Resources.Err_Get_Port_Device_Info);
            }
            
            int offlinefirmwareMajor, offlineFirmwareMinor;
            string offlineFirmwareCategory;
            if (m_deviceAccess.OfflineDA.GetProductRev(m_parameter.Port, out offlinefirmwareMajor, out offlineFirmwareMinor, out offlineFirmwareCategory) != 0)
            {
                MessageBox.Show(Properties.Resources.Error_Add_Detail + m_deviceAccess.OfflineDA.LastError,
                                Properties.Resources.Err_Get_Prod_Rev);
            }

            int onlineFirmwareMajor, onlineFirmwareMinor;
            string onlineFirmwareCategory;
            if (m_deviceAccess.OnlineDA.GetProductRev(m_parameter.Port, out onlineFirmwareMajor, out onlineFirmwareMinor, out onlineFirmwareCategory) != 0)
            {
                MessageBox.Show(Properties.Resources.Error_Add_Detail + m_deviceAccess.OnlineDA.LastError,
                                Properties.Resources.Err_Get_Prod_Rev);
            }
            // Placeholders 0, 1 and 2 take the description, then the offline category, then the
            // online category.
            label23.Text = string.Format(Properties.Resources.Update_Firmware, description, offlineFirmwareCategory, onlineFirmwareCategory);
        }
        #endregion

        private void UpdateFirmwareButton_Click(object sender, EventArgs e)
        {
            // Process.Start hands the address to the shell, which opens it in the default browser.
            Process.Start("http://www.drive-support.example/support/drives/webupdate/index.html");
        }
    }
}
