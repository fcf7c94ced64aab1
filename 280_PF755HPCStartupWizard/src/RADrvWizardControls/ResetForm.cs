/*
 * Runs a drive reset from a modal dialog in which the user picks one of three options. OK starts a
 * background worker: DriveReset runs on the worker thread, sends a one-byte reset command, then
 * polls a status parameter. ResetCompleted runs afterwards on the UI thread and reports success or
 * failure. The worker and the completion handler share only m_wasSuccessful; the worker writes it
 * and the handler reads it once the work has finished. The link label and the arrow picture both
 * call the same toggle, which shows or hides the option group and resizes the form to match.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Threading;

using ZenmeTro;

namespace RADrvWizardControls
{
    public partial class ResetForm : RADrvAPIForm
    {
        /// <summary>
        /// Written only by DriveReset and read by ResetCompleted after the worker has finished.
        /// </summary>
        private bool m_wasSuccessful = false;
        /// <summary>
        /// Holds -1 until the first run, then the code (5, 4 or 3) of the last option sent.
        /// </summary>
        private int m_resetType = -1;

        /// <summary>
        /// One worker per form, reused by every OK or Retry click; its handlers are attached once
        /// in each constructor.
        /// </summary>
        private BackgroundWorker m_bw = new System.ComponentModel.BackgroundWorker();


        #region Constructors
        public ResetForm() : base()
        {
            InitializeComponent();

            //Add Icon
            IconBox.Image = SystemIcons.Warning.ToBitmap();
            //Assigning events to the backgroundworker..
            m_bw.WorkerReportsProgress = false;
            // With no progress reporting or cancellation, the form's only feedback is the marquee
            // bar and the completion handler.
            m_bw.WorkerSupportsCancellation = false;
            m_bw.DoWork += new DoWorkEventHandler(this.DriveReset);
            m_bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ResetCompleted);
            LabelResetText.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, (float)10.0, System.Drawing.FontStyle.Regular);
        }

        public ResetForm(ZenmeTro.DeviceAccess da) : base(da)
        {
            InitializeComponent();

            //Add Icon 
            IconBox.Image = SystemIcons.Warning.ToBitmap();
            //Assigning events to the backgroundworker..
            m_bw.WorkerReportsProgress = false;
            m_bw.WorkerSupportsCancellation = false;
            // Fixes the order for every run: DriveReset does the work, then ResetCompleted updates
            // the UI.
            m_bw.DoWork += new DoWorkEventHandler(this.DriveReset);
            m_bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ResetCompleted);
            LabelResetText.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, (float)10.0, System.Drawing.FontStyle.Regular);
        }
        #endregion

        private void LabelMoreLess_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ExpandOrShrinkForm();
        }

        private void ExpandOrShrinkForm()
        {
            if (GroupOptions.Visible == true)
            {                
                // Shrinks by the group height plus 20 pixels and expands by the same amount, so
                // the form returns to its height; for example 300 with a 100-pixel group becomes
                // 180 and then 300 again.
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - GroupOptions.Size.Height - 20);
                GroupOptions.Visible = false;                
                LabelMoreLess.Text = My.Resources.PF755HPC_ResetForm.MoreText;                
            }
            else
            {                
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + GroupOptions.Size.Height + 20);
                GroupOptions.Visible = true;                
                LabelMoreLess.Text = My.Resources.PF755HPC_ResetForm.LessText;               
            }

            // Flips the arrow image in place on each toggle; assigning it back makes the picture
            // box show the flipped image.
            Image temp = ExpandPictureBox.Image;            
            temp.RotateFlip(RotateFlipType.Rotate180FlipX);
            ExpandPictureBox.Image = temp;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Disables the options before starting the worker so the radio buttons stay as they were
        /// when the reset was sent. A click while the worker is busy is ignored, since
        /// RunWorkerAsync would throw.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (m_bw.IsBusy)
                return;
            this.ProgressBarReset.Visible = true;
            this.ProgressBarReset.Style = ProgressBarStyle.Marquee;
            this.LabelResetText.Text = My.Resources.PF755HPC_ResetForm.ResettingProgressText;
            this.GroupOptions.Enabled = false;

            m_bw.RunWorkerAsync();
        }

        private void ResetCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // After a success the OK button is hidden and Cancel becomes the only way to close.
            // After a failure OK becomes Retry and the options are enabled again so a different
            // one can be picked.
            if (m_wasSuccessful)
            {
                ButtonOK.Visible = false;
                ButtonCancel.Text = My.Resources.PF755HPC_ResetForm.OKButtonText;
                LabelResetText.Text = My.Resources.PF755HPC_ResetForm.ResetSuccessText;                
            }
            else
            {                
                LabelResetText.Text = My.Resources.PF755HPC_ResetForm.ResetFailText;
                ButtonOK.Text = My.Resources.PF755HPC_ResetForm.RetryButtonText;
                ButtonCancel.Text = My.Resources.PF755HPC_ResetForm.CancelButtonText;
                GroupOptions.Enabled = true;
            }
            ProgressBarReset.Visible = false;
        }

        
        /// <summary>
        /// Runs on the worker thread, so the control reads here happen off the UI thread; the
        /// label write is posted to the UI thread.
        /// </summary>
        private void DriveReset(object sender, DoWorkEventArgs e)
        {
            // Starts false, so any path that does not reach the final fault clear is reported as a
            // failure.
            m_wasSuccessful = false;            
            //Find the selected option
            if (ButtonOption1.Checked)
                m_resetType = 5;
            else if (ButtonOption2.Checked)
                m_resetType = 4;
            else
                m_resetType = 3;

            try
            {
                
                byte[] dataToSend = new byte[1];
                dataToSend[0] = (byte)m_resetType;
                int length = 1;

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                
                // A fault or event is cleared before the command is sent, and again after the
                // status bit appears.
                deviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                int result = deviceAccessObj.SendGeneric(portNumber, 1, 3, 0, 2, ref dataToSend, ref length);
                // Any nonzero result counts as a failure; ResetCompleted then sets the same fail
                // text because m_wasSuccessful is still false.
                if (result!=0)
                {
                    this.BeginInvoke((MethodInvoker)delegate { this.LabelResetText.Text = My.Resources.PF755HPC_ResetForm.ResetFailText; });
                }
                else
                {
                    int readOnlyStatus = 0;
                    // Polls bit 0x80 of the status parameter every 500 ms, up to 20 reads, which
                    // is roughly 10 seconds before giving up.
                    int ResetStatus = 0x80;
                    int counter = 0;
                    //Wait up to 20 times for the reset status bit to be set.
                    while (((readOnlyStatus & ResetStatus) != ResetStatus) && (counter < 20))
                    {                        
                        counter++;
                        System.Threading.Thread.Sleep(500);
                        deviceAccessObj.GetParameterValue(new ParameterID(10, 354, ParameterType.RealParameter), out readOnlyStatus);
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    // Success requires the bit to be seen while the counter is still below 20, and
                    // the second fault clear to return 0.
                    if (counter < 20)
                    {
                        if (deviceAccessObj.ClearDeviceFaultOrEvent(portNumber) == 0)
                        {
                            m_wasSuccessful = true;
                        }
                    }
                    else
                    {
                        m_wasSuccessful = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the device calls is shown in a message box and the reset is
                // marked failed.
                RtlAwareMessageBox.Show(this, ex.ToString(), String.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, 0 /* options */);
                m_wasSuccessful = false;
            }   
        }
        private void ExpandPictureBox_Click(object sender, EventArgs e)
        {
            // Clicking the arrow toggles the form exactly as the link does.
            ExpandOrShrinkForm();
        }
    }
}
