using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RADrvWizardControls;
using Kinetix3_Setup_Wizard.My.Resources;

namespace Kinetix3_Setup_Wizard.Auto_Tuning_Page
{
    /// <summary>
    /// Last page: runs the drive's autotuning (task 1 written to the task command register, then
    /// the task status polled until the drive reports it done) and tells that the drive is set up.
    /// A faulted drive (bit 7 of the logic status) is offered a fault reset first.
    /// </summary>
    public class AutoTuningPage : WizardPage
    {
        private const int AutoTaskCmdAdr = 1002;
        private const int AutoTaskStatusAdr = 1003;
        private const int AutoTuningTask = 1;
        private const int TaskDone = 0;

        private readonly Label Title, StatusLabel, CompleteLabel;
        private readonly Button StartAutotuningBtn;

        public AutoTuningPage()
        {
            Title = new Label { Name = "Title", Location = new Point(8, 8), Size = new Size(500, 20), Font = new Font(Font, FontStyle.Bold) };
            StartAutotuningBtn = new Button { Name = "StartAutotuningBtn", Location = new Point(24, 40), Size = new Size(200, 26) };
            StatusLabel = new Label { Name = "StatusLabel", Location = new Point(24, 76), Size = new Size(480, 40) };
            CompleteLabel = new Label { Name = "CompleteLabel", Location = new Point(8, 130), Size = new Size(500, 60) };
            Controls.AddRange(new Control[] { Title, StartAutotuningBtn, StatusLabel, CompleteLabel });
            StartAutotuningBtn.Click += StartAutotuningBtn_Click;
            Load += (s, e) =>
            {
                Title.Text = Resources.AutoTuningTitle;
                StartAutotuningBtn.Text = Resources.AutotuningNow;
                CompleteLabel.Text = Resources.CompleteTitle + Environment.NewLine + Resources.ConfigureDriveParameters;
            };
        }

        private K3StartupWizard Wizard3
        {
            get { return (K3StartupWizard)ParentForm; }
        }

        private void StartAutotuningBtn_Click(object sender, EventArgs e)
        {
            if (!Wizard3.IsOnline)
            {
                MessageBox.Show(Resources.DriveOffline, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (DialogResult.Yes != MessageBox.Show(Resources.AutotuningWarn, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;
            int logicStatus, feedback;
            DeviceAccessObj.GetLogicStatusAndFeedBack(out logicStatus, out feedback);
            if (((byte)logicStatus >> 7) == 1)
            {
                if (DialogResult.Yes != MessageBox.Show(Resources.AutoTuningClearFault, Resources.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;
                DeviceAccessObj.ClearDeviceFaultOrEvent(0);
            }
            Cursor = Cursors.WaitCursor;
            bool done = RunAutoTuning();
            Cursor = Cursors.Default;
            StatusLabel.Text = done ? Resources.AutotuningSuccessfully : Resources.AutotuningFailed;
        }

        /// <summary>Starts the task and polls its status twice a second, for at most 30 s.</summary>
        private bool RunAutoTuning()
        {
            if (DeviceAccessObj.SetParameterValue(0, AutoTaskCmdAdr, AutoTuningTask) != 0) return false;
            for (int count = 0; count < 60; count++)
            {
                int status;
                if (DeviceAccessObj.GetParameterValue(0, AutoTaskStatusAdr, out status) == 0 && status == TaskDone)
                    return true;
                Thread.Sleep(500);
            }
            return false;
        }
    }
}
