/*
 * Resets the drive, then follows a flash update on a background thread and reports progress in a
 * modal dialog. The execute click disables itself, calls ResetDevice(0), starts FlashMonitorThread
 * and turns the cancel button into a Close button that returns OK. The thread runs a fixed
 * 10-second phase. It then polls parameter 156 on port 0 until bit 18 reads clear, MaxTime seconds
 * pass, or OnClosing sets stopThread. Every UI change from the thread goes through Invoke to the
 * small setter methods. A non-null flashMonitorThread is what makes OnClosing block the close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace PF700S_StartupWizard
{
    /// <summary>
    /// Summary description for PF700S2_MotorControlFlashUpdateForm.
    /// </summary>
    public class PF700S2_MotorControlFlashUpdateForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button flashExecuteButton;
        private System.Windows.Forms.Label flashUpdateLabel;

        /// <summary>
        /// These delegates let the monitor thread marshal calls to the private setters through
        /// Control.Invoke.
        /// </summary>
        private delegate void myIntegerDelegate(Int32 Value);
        private delegate void myStringDelegate(String Value);
        private delegate void myVoidDelegate();

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// The monitor thread resets Maximum for each phase (10, then MaxTime, then 10), so the
        /// designer value of 120 holds only until the thread starts.
        /// </summary>
        protected System.Windows.Forms.ProgressBar flashProgressBar;
        /// <summary>
        /// Must be assigned through DeviceAccessObj before the execute button is clicked, because
        /// the click handler and the monitor thread both use it directly.
        /// </summary>
        private ZenmeTro.DeviceAccess deviceAccessObj;
        /// <summary>
        /// Non-null from the click until the thread clears it, just before the thread's final UI
        /// call.
        /// </summary>
        private Thread flashMonitorThread = null;
        /// <summary>
        /// Written on the UI thread by OnClosing when the user confirms, and read by the polling
        /// loop on each pass.
        /// </summary>
        bool stopThread = false;
        /// <summary>
        /// Timeout for the second phase in seconds; it is also cast to int (180) as that phase's
        /// progress maximum.
        /// </summary>
        private double MaxTime = 180u; //seconds

        /// <summary>
        /// Constructor.
        /// </summary>
        public PF700S2_MotorControlFlashUpdateForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700S2_MotorControlFlashUpdateForm));
            this.flashExecuteButton = new System.Windows.Forms.Button();
            this.flashUpdateLabel = new System.Windows.Forms.Label();
            this.cancelButton = new System.Windows.Forms.Button();
            this.flashProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // flashExecuteButton
            // 
            this.flashExecuteButton.AccessibleDescription = null;
            this.flashExecuteButton.AccessibleName = null;
            resources.ApplyResources(this.flashExecuteButton, "flashExecuteButton");
            this.flashExecuteButton.BackgroundImage = null;
            this.flashExecuteButton.Font = null;
            this.flashExecuteButton.Name = "flashExecuteButton";
            this.flashExecuteButton.Click += new System.EventHandler(this.flashExecuteButton_Click);
            // 
            // flashUpdateLabel
            // 
            this.flashUpdateLabel.AccessibleDescription = null;
            this.flashUpdateLabel.AccessibleName = null;
            resources.ApplyResources(this.flashUpdateLabel, "flashUpdateLabel");
            this.flashUpdateLabel.Name = "flashUpdateLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Font = null;
            this.cancelButton.Name = "cancelButton";
            // 
            // flashProgressBar
            // 
            this.flashProgressBar.AccessibleDescription = null;
            this.flashProgressBar.AccessibleName = null;
            resources.ApplyResources(this.flashProgressBar, "flashProgressBar");
            this.flashProgressBar.BackgroundImage = null;
            this.flashProgressBar.Font = null;
            this.flashProgressBar.Maximum = 120;
            this.flashProgressBar.Name = "flashProgressBar";
            // 
            // PF700S2_MotorControlFlashUpdateForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.flashProgressBar);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.flashExecuteButton);
            this.Controls.Add(this.flashUpdateLabel);
            this.Font = null;
            this.Name = "PF700S2_MotorControlFlashUpdateForm";
            this.ResumeLayout(false);

        }
        #endregion

        private void flashExecuteButton_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            flashExecuteButton.Enabled = false;
            flashUpdateLabel.Text = PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.ResettingDrive;
            flashProgressBar.Value = 0;

            // Port 0 is reset before the thread starts, so the first phase counts from the moment
            // of the reset.
            DeviceAccessObj.ResetDevice(0); //reset drive
            //unlike the driveToolsControl version of the flashForm,
            //no need to reset object or close the form, conttrol is useless

            //start the monitor thread
            flashMonitorThread = new Thread(new ThreadStart(this.FlashMonitorThread));
            flashMonitorThread.Name = "Flash Monitor Thread";
            // As a background thread it does not keep the process alive if the application exits
            // while it is polling.
            flashMonitorThread.IsBackground = true;
            // The thread reads localized resource strings itself, so it takes the UI thread's
            // culture to get the same language.
            flashMonitorThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            flashMonitorThread.Start(); //start the thread

            // After this, both the Close button and a close that gets through OnClosing report OK,
            // so the caller treats the run as started even if the flash later fails.
            cancelButton.Text = PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.Close;
            cancelButton.DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// Gets or sets the deviceAccessObj property
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ZenmeTro.DeviceAccess DeviceAccessObj
        {
            get
            {
                return deviceAccessObj;
            }
            set
            {
                deviceAccessObj = value;
            }
        }


        private void FlashMonitorThread()
        {
            System.Int32 value;

            // Cleared at thread start so that a stop request from an earlier run cannot end this
            // one at once.
            stopThread = false;
            myIntegerDelegate myDelegate = new myIntegerDelegate(SetProgressBarPosition);
            myIntegerDelegate myMaximumDelegate = new myIntegerDelegate(SetProgressBarMaximum);

            //wait for drive to become unavailable
            DateTime WaitStartTime = DateTime.Now;
            TimeSpan ElapsedTime = DateTime.Now - WaitStartTime;

            //start the progress bar at the beginning
            this.Invoke(myMaximumDelegate, new object[] { 10 });


           
            // First phase: a fixed 10-second wait with the bar updated every half second; for
            // example, at 4.6 s elapsed the bar shows 4.
            while (ElapsedTime.TotalSeconds < 10)
            {
                ElapsedTime = DateTime.Now - WaitStartTime;
                this.Invoke(myDelegate, new object[] { (int)ElapsedTime.TotalSeconds });
                System.Threading.Thread.Sleep(500);
            }

            // Second phase: the label changes, and the bar now spans 0 to 180 seconds.
            this.Invoke(new myStringDelegate(SetFlashUpdateLabel), new object[] { PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.FlashInProgress });
            this.Invoke(myMaximumDelegate, new object[] { (int)MaxTime });
            int i = 0;

            //now wait for drive to become available again
            WaitStartTime = DateTime.Now;
            ElapsedTime = DateTime.Now - WaitStartTime;
            // There is no sleep in this loop, so it polls as fast as GetParameterValue and Invoke
            // return.
            while (!stopThread)
            {
                // Only a return of 0 counts as a good read; any other result just lets the loop
                // time out or continue.
                if (DeviceAccessObj.GetParameterValue(0, 156, out value) == 0)
                {
                    // 256 * 1024 is 262144, or 1 << 18, so the loop breaks when bit 18 of the
                    // value reads clear.
                    if ((value & 256 * 1024) == 0) //bit18 is not set
                        break;
                }
                i++;
                ElapsedTime = DateTime.Now - WaitStartTime;
                this.Invoke(myDelegate, new object[] { (int)ElapsedTime.TotalSeconds });

                // With MaxTime at 180, the loop gives up after the first check past 180 seconds.
                if (ElapsedTime.TotalSeconds > MaxTime)
                {
                    break;
                }
            }
            // Cleared before the final Invoke so that OnClosing no longer cancels the close that
            // follows.
            flashMonitorThread = null;
            // A stop request wins first, then the timeout; anything else means bit 18 cleared and
            // counts as success.
            if (stopThread)
            {
                this.Invoke(new myVoidDelegate(this.Close));
            }
            else if (ElapsedTime.TotalSeconds > MaxTime)
            {
                this.Invoke(new myVoidDelegate(this.FlashFailed));
            }
            else
            {
                // On success, a second fixed 10-second phase runs before the completed message is
                // shown.
                this.Invoke(new myStringDelegate(SetFlashUpdateLabel), new object[] { PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.FlashCompleted });
                this.Invoke(myMaximumDelegate, new object[] { 10 });
                WaitStartTime = DateTime.Now;
                ElapsedTime = DateTime.Now - WaitStartTime;
                while (ElapsedTime.TotalSeconds < 10)
                {
                    ElapsedTime = DateTime.Now - WaitStartTime;
                    this.Invoke(myDelegate, new object[] { (int)ElapsedTime.TotalSeconds });
                    System.Threading.Thread.Sleep(500);
                }

                this.Invoke(new myVoidDelegate(this.FlashCompleted));
            }
        }

        private void FlashCompleted()
        {
            flashUpdateLabel.Text = PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.FlashCompleteReset;
            flashProgressBar.Value = flashProgressBar.Maximum;
        }

        private void FlashFailed()
        {
            flashUpdateLabel.Text = PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.FlashFailed;
            flashProgressBar.Value = flashProgressBar.Maximum;
        }

        /// <summary>
        /// While the thread runs, the close is always cancelled; answering Yes only sets
        /// stopThread, and the thread then calls Close itself once it leaves the polling loop.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {

            if (flashMonitorThread != null)
            {
                e.Cancel = true;
                if (MessageBox.Show(PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.CloseFlashMessage,
                    PF700S_StartupWizard.My.Resources.PF700S2_MotorControlFlashUpdateForm2.CloseFlashTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    //thread needs to be closed
                    this.stopThread = true;
                }
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Values above Maximum are clamped; for example, 11 with Maximum 10 gives 10, because the
        /// ProgressBar Value setter throws when given a value above Maximum.
        /// </summary>
        private void SetProgressBarPosition(int positionValue)
        {
            if (positionValue <= flashProgressBar.Maximum)
                flashProgressBar.Value = positionValue;
            else
                flashProgressBar.Value = flashProgressBar.Maximum;
        }

        private void SetProgressBarMaximum(int maximumValue)
        {
            flashProgressBar.Maximum = maximumValue;
        }

        private void SetFlashUpdateLabel(string labelValue)
        {
            flashUpdateLabel.Text = labelValue;
        }
    }
}
