/*
 * Resets the connected drive to defaults from a button click, and on load decides whether that
 * button is usable. The click handler sends one generic request and waits. It then polls parameter
 * 1 until the device answers, clears device faults and makes the wizard re-read its pages. OnLoad
 * disables the reset controls when the device is offline, or when DriveExecutive or an undefined
 * client reads a product major revision below 4.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using PF700S_StartupWizard.My;
using RADrvWizardControls;
using ZenmeTro;
namespace PF700S_StartupWizard;

public partial class PF700S2_ResetDefaultsPage : WizardPage
{

    private void defaultsButton_Click(object sender, EventArgs e)
    {
        var buff = new byte[] { 3 };
        int buffUBnd = 1;


        completedLabel.Text = My.Resources.PF700S2_ResetDefaultsPage2.ResetInProgress;
        completedPicture.Visible = false;
        Cursor.Current = Cursors.WaitCursor;

        // This runs on the UI thread, so the page cannot respond during this call and the sleeps
        // below; the wait cursor set above is the only feedback.
        var reset = DeviceAccessObj.SendGeneric(portNumber, 1, 3, 0, 2, ref buff, ref buffUBnd);

        // A nonzero result only shows a message; the polling and completion steps below still run.
        if (reset != 0)
        {
            MessageBox.Show(My.Resources.PF700S2_ResetDefaultsPage2.CannotResetDefaults);
        }

        Thread.Sleep(5000);

        {
            int pValue;

            var attempt = 0;
            // After the 5 s pause, tries up to four more reads of parameter 1, 1 s apart, stopping
            // at the first status 0; if all four fail, completion is still shown.
            do
            {

                if (DeviceAccessObj.GetParameterValue(portNumber, 1, out pValue) == 0)
                {
                    break;
                }
                attempt++;
                Thread.Sleep(1000);

            }
            while (attempt < 4);
            completedLabel.Text = My.Resources.PF700S2_ResetDefaultsPage2.ResetDefaultsComplete;
            completedPicture.Visible = true;
            DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
            Wizard.RefreshPages();
            Wizard.ResetPagesShownState(2);
            Cursor.Current = Cursors.Default;
        }
    }

    protected override void OnLoad(EventArgs e)
    {
        bool onlineStatus = false;

        base.OnLoad(e);

        DeviceAccessObj.IsDeviceOnline(out onlineStatus);

        if (!onlineStatus)
        {

            completedLabel.Enabled = false;
            completedPicture.Enabled = false;
            defaultsButton.Enabled = false;
            descriptionLabel.Enabled = false;
            Label3.Enabled = false;
            explanationLabel.Text = My.Resources.PF700S2_ResetDefaultsPage2.OfflineExplanation;
            return;
        }
        else if ((DeviceAccessObj.ClientAppType == eClientApp.DriveExecutive || DeviceAccessObj.ClientAppType == eClientApp.Undefined))
        {

            {
                int maj;
                int min;
                string build;
                var withBlock = DeviceAccessObj;
                withBlock.GetProductRev(0, out maj, out min, out build);
                // Only a major revision below 4 disables the page; other client types, and
                // revision 4 or later, keep every control enabled.
                if (maj < 4)
                {
                    completedLabel.Enabled = false;
                    completedPicture.Enabled = false;
                    defaultsButton.Enabled = false;
                    descriptionLabel.Enabled = false;
                    Label3.Enabled = false;
                    if ((DeviceAccessObj.ClientAppType == eClientApp.DriveExecutive))
                    {
                        explanationLabel.Text = My.Resources.PF700S2_ResetDefaultsPage2.DTExplanation;
                    }
                    else
                    {
                        explanationLabel.Text = My.Resources.PF700S2_ResetDefaultsPage2.IDPExplanation;
                    }
                }
            }
        }
    }
}
