/*
 * Runs a current-regulator self-tune on a drive from a wizard page. When the page is shown and the
 * drive is ready, it starts drive control and a background thread. The tune button stops the drive
 * and sets the first step. The thread then advances a step sequence each time a status message
 * from driveControl sets m_WaitForUpdate, or after a 2-second timeout. The steps write the tuning
 * parameter, start the drive, wait for the parameter to return to 0 or for a fault, wait for the
 * drive to stop, then refresh the two parameter boxes and record summary lines. Cancel, hiding the
 * page and Dispose clear the run flag and set the event so the thread wakes and ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using System.Windows.Forms;
using System.Threading;
using RADrvWizardControls;
using ZenmeTro;

namespace PFDCStartupWizard.PFDC_CurrentRegTune_Page
{
    using PFDC_CurrentRegTune_Page2 = My.Resources.PFDC_CurrentRegTune_Page2;

    public class PFDC_CurrentRegTune_Page : PFDC_WizardPage
    {
        #region IVT VARIABLES
        /// <summary>
        /// Loop condition of UpdateTuneStatus_Thread; cleared by cancel, StopThread and Dispose,
        /// and set again by StartThread.
        /// </summary>
        protected bool m_bKeepThreadRunning = true;                //signal for Thread to run continuously
        /// <summary>
        /// Set by every status message and by each shutdown path so the worker wakes. The worker
        /// resets it at the end of each pass, and EnableDriveControl resets it before control
        /// starts, so each wait blocks until fresh input arrives.
        /// </summary>
        protected ManualResetEvent m_WaitForUpdate = new ManualResetEvent(false);
        #endregion

        #region VARIABLES
        /// <summary>
        /// Parameter written to 1 to begin tuning and to 0 when tuning ends, is aborted or the page
        /// is hidden. OnLoad also puts its enum text for value 0 into TuneEndText.
        /// </summary>
        private const int TuningParam = 452;          
        /// <summary>
        /// Recomputed by UpdateAbleToRun; it gates the tune button and whether StartPrepForTune
        /// starts drive control and the worker.
        /// </summary>
        private bool m_bAbleToTune = false;                        //Signal that the drive is ready to tune
        /// <summary>
        /// Never cleared once set by the tune button, so GetAppliedChanges keeps adding tuning
        /// lines from then on.
        /// </summary>
        private bool m_bTuningStarted = false;                     //Signal that tuning has been started
        protected Thread m_Thread = null;                          //Thread that handles getting Drive Control Info
        /// <summary>
        /// Written by both the UI thread (button, error handler) and the worker. While it is
        /// NoTuning the worker only idles and timeouts are not counted.
        /// </summary>
        protected TuningSteps CurrentStepInTuning = TuningSteps.NoTuning;   //Keeps track of which step is being performed
        protected TuningResults TuneResult = TuningResults.TuningSuccess;    //Result of Tuning Operation, applied to user after success/failure 
        //remembers changes that will be applied after the wizard is finished if the page is applied, used for building the summary
        Dictionary<int, String> AppliedChangesDict = new Dictionary<int,string>();   
        /// <summary>
        /// The negative keys keep these entries apart from the parameter entries, which use the
        /// parameter number times ten plus an offset. For example, 453 fills keys 4530 to 4539.
        /// </summary>
        protected enum AppliedChangesEnum { TuneResult = -1, PagesWroteValues = -2 };
        /// <summary>
        /// A first timeout only increments this; a second one in a row while tuning ends the tune
        /// as ControlError. A pass that is woken and not cancelled sets it back to 0.
        /// </summary>
        int m_nWaitsFailed = 0;         //keeps track how many stopped updates thread has waited for while not stopping
        /// <summary>
        /// Step passed to ProgressMarquee.Increment on each pass. It becomes -1 at Maximum and 1 at
        /// Minimum, so the bar runs back and forth.
        /// </summary>
        int ProgressMove = 1;
        /// <summary>
        /// Dialog shown while tuning. The worker polls its CancelRequested and changes its controls
        /// through EditControlMember.
        /// </summary>
        protected CancelWaitDialog StopTuneDlg;
        /// <summary>
        /// These four controls are created inside StopTuneDlg through out parameters in
        /// SetupStopTuneDlg, so they stay null until OnLoad has run.
        /// </summary>
        protected ProgressBar ProgressMarquee;
        protected Label TuningStepLabel;
        protected TextBox StatusTextBox;
        protected TextBox SpeedTextBox;
        /// <summary>
        /// Prevents driveControl_ReceivedErrorMessage from running again while its message box is
        /// open.
        /// </summary>
        bool m_bShowingError = false;
        private System.ComponentModel.IContainer components = null;
        #endregion
        
        #region Enums
        /// <summary>
        /// Bit flags ORed into DriveLogicCommand. For example, Start|Forward is 0x12 and
        /// Stop|ClearFault is 0x09.
        /// </summary>
        protected enum LogicCommands
        {
            ClearCommand = 0x00,
            Stop = 0x01,
            Start = 0x02,
            Jog = 0x04,
            ClearFault = 0x08,
            Forward = 0x10,
            Reverse = 0x20,
        };

        /// <summary>
        /// Bits tested against DriveLogicStatus; this page checks only Active and Faulted.
        /// </summary>
        protected enum StatusResults
        {
            Ready = 0x01,
            Active = 0x02,
            CommandedDir = 0x04,
            ActualDir = 0x08,
            Accelerating = 0x10,
            Decelerating = 0x20,
            Alarm = 0x40,
            Faulted = 0x80,
            AtSpeed = 0x100,
        }

        /// <summary>
        /// Set during tuning and read in the last step to choose the completion text and the
        /// summary line.
        /// </summary>
        protected enum TuningResults
        {
            TuningSuccess,
            UserCancel,
            DriveFault,
            ControlError
        }

        /// <summary>
        /// FirstStep and _1_StopDrive share the value 1, so case FirstStep handles step one. The
        /// values rise in the order the worker runs them, and AfterLastStep marks the end.
        /// </summary>
        protected enum TuningSteps
        {
            NoTuning = 0,
            FirstStep = 1,
            _1_StopDrive = 1,
            _2_SetTuneParams_StartDrive,
            _3_WaitForTuneParamReset,
            _4_EnsureDriveIsStopped,
            _5_UpdateAllInfo,
            AfterLastStep
        };
        #endregion


        public PFDC_CurrentRegTune_Page()
        {
            InitializeComponent();
        }

        /// <summary>
        /// In the designer only the base load runs. At run time this builds the stop dialog, fills
        /// TuneEndText and the button caption, subscribes to wizard events and sets the parameter
        /// tooltips.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;

            SetupStopTuneDlg();

            string value;
            // GetEnumText's return status is not checked here, and value is trimmed before it is
            // formatted into the text.
            DeviceAccessObj.GetEnumText(portNumber, TuningParam, 0, out value);
            TuneEndText.Text = String.Format(PFDC_CurrentRegTune_Page2.TuneEndText, value.Trim());
            
            SelfTuneButton.Text = PFDC_CurrentRegTune_Page2.Go;

            Wizard.WizardPageWasUpdated += new WizardPageEventHandler(Wizard_WizardPageWasUpdated);

            int pNum = ArmInductanceTextBox.ParameterNumber;
            // The tooltip reads "[P454 - name]", where the name comes from the cached parameter on
            // port 0.
            Wizard.WizardToolTip.SetToolTip(ArmInductanceLabel, "[P" + pNum.ToString() + " - " + Wizard.GetCachedParameter(0, pNum).pi.strName + "]");
            pNum = ArmResistanceTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(ArmResistanceLabel, "[P" + pNum.ToString() + " - " + Wizard.GetCachedParameter(0, pNum).pi.strName + "]");

            // Readiness depends on pending cached writes, so a change to them triggers a new
            // check.
            Wizard.CPWritesPendingChanged += new EventHandler(Wizard_CPWritesPendingChanged);
        }

        /// <summary>
        /// Runs only while the page is visible and idle. StartThread stops and replaces any
        /// existing worker, so calling it mid-tune would drop the running sequence.
        /// </summary>
        void Wizard_CPWritesPendingChanged(object sender, EventArgs e)
        {
            if (Visible && CurrentStepInTuning == TuningSteps.NoTuning)
            {
                UpdateAbleToRun();
                StartPrepForTune();
            }
        }

        /// <summary>
        /// Ready means online, not read-only, no pending cached writes and parameter 1403 equal to
        /// 0, all four at once. A negative online status throws with LastError. When not ready,
        /// infoLabel shows the first failed check, in that order.
        /// </summary>
        private void UpdateAbleToRun()
        {
            bool isOnline;
            if (DeviceAccessObj.IsDeviceOnline(out isOnline) < 0)
                throw new Exception(DeviceAccessObj.LastError);
            m_bAbleToTune = isOnline;
            m_bAbleToTune &= !(DeviceAccessObj.ReadOnlyMode);
            m_bAbleToTune &= !(Wizard.CachedParameterWritesPending);

            bool startInhibitsExist = false;
            if (m_bAbleToTune)
            {
                // Read only when the earlier checks pass, and refreshed from the drive rather than
                // taken from the cache. Any nonzero value counts as an inhibit.
                int value = Wizard.RefreshAndGetCachedParameter(portNumber, 1403).InternalValue;
                startInhibitsExist |= value != 0;
            }

            m_bAbleToTune &= !(startInhibitsExist);

            infoLabel.Visible = !m_bAbleToTune;
            checkPanel.Visible = m_bAbleToTune;
            SelfTuneButton.Enabled = m_bAbleToTune;

            // Tab 1 holds the start-inhibit list and tab 0 the resistance and inductance boxes.
            ResultsTabControl.SelectedIndex = startInhibitsExist ? 1 : 0;

            if (m_bAbleToTune)
                return;
            infoLabel.BringToFront();
            if (!isOnline)
                infoLabel.Text = PFDC_CurrentRegTune_Page2.DriveOffline;
            else if (DeviceAccessObj.ReadOnlyMode)
                infoLabel.Text = PFDC_CurrentRegTune_Page2.ReadOnlyMode;
            else if (Wizard.CachedParameterWritesPending)
                infoLabel.Text = PFDC_CurrentRegTune_Page2.ApplyChangesNeeded;
            else
            {
                infoLabel.Text = PFDC_CurrentRegTune_Page2.StartInhibits;
                // Items are removed from last to first so RemoveAt does not shift items not yet
                // visited. Only checked items remain.
                StartInhibitsListView.LoadItems();
                for (int i = StartInhibitsListView.Items.Count - 1; i >= 0; i--)
                    if(!StartInhibitsListView.Items[i].Checked)
                        StartInhibitsListView.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Handles a cancel aimed at this page. Setting the event ends the worker's current wait
        /// early, so StopThread's join usually succeeds within its second.
        /// </summary>
        void Wizard_WizardPageWasUpdated(object sender, WizardPageEventArgs e)
        {
            if (e.Page == this && e.Change == PageChange.Cancel)
            {
                this.m_bKeepThreadRunning = false;
                m_WaitForUpdate.Set();
                StopThread();
            }
        }

        /// <summary>
        /// Adds the dialog rows in display order: info label, progress bar, step label, status box
        /// and speed box. The bar width is the widest step text plus 5 pixels.
        /// </summary>
        private void SetupStopTuneDlg()
        {
            StopTuneDlg = new CancelWaitDialog(PFDC_CurrentRegTune_Page2.TuningText, PFDC_CurrentRegTune_Page2.Cancel, PFDC_CurrentRegTune_Page2.CancelEtc, false);
            Label label;
            StopTuneDlg.AddLabel(PFDC_CurrentRegTune_Page2.TuningInfo, out label);

            StopTuneDlg.AddControl<ProgressBar>(out ProgressMarquee);
            StopTuneDlg.AddLabel(PFDC_CurrentRegTune_Page2.Progress_StopDrive, out TuningStepLabel);
            StopTuneDlg.AddLabel_Control<TextBox>(PFDC_CurrentRegTune_Page2.Status, out label, out StatusTextBox);
            StopTuneDlg.AddLabel_Control<TextBox>(PFDC_CurrentRegTune_Page2.Speed, out label, out SpeedTextBox);
            StatusTextBox.ReadOnly = true;
            SpeedTextBox.ReadOnly = true;
            
            // With RightToLeftLayout on, switching RightToLeft mirrors the bar's fill side, which
            // the worker uses to reverse it.
            ProgressMarquee.RightToLeftLayout = true;
            int newWidth = 0;
            newWidth = Math.Max(newWidth, TextRenderer.MeasureText(PFDC_CurrentRegTune_Page2.Progress_StopDrive, this.Font).Width);
            newWidth = Math.Max(newWidth, TextRenderer.MeasureText(PFDC_CurrentRegTune_Page2.Progress_StartDrive, this.Font).Width);
            newWidth = Math.Max(newWidth, TextRenderer.MeasureText(PFDC_CurrentRegTune_Page2.Progress_WaitForTune, this.Font).Width);
            newWidth = Math.Max(newWidth, TextRenderer.MeasureText(PFDC_CurrentRegTune_Page2.Progress_Stop2_Success, this.Font).Width);
            newWidth = Math.Max(newWidth, TextRenderer.MeasureText(PFDC_CurrentRegTune_Page2.Progress_Stop2_Fault, this.Font).Width);
            newWidth = Math.Max(newWidth, TextRenderer.MeasureText(PFDC_CurrentRegTune_Page2.Progress_UpdateInfo, this.Font).Width);
            newWidth = Math.Max(newWidth, TextRenderer.MeasureText(PFDC_CurrentRegTune_Page2.TuningInfo, this.Font).Width);
            newWidth += 5;
            ProgressMarquee.Width = newWidth;
        }

        #region   Wizard Page Overrides

        /// <summary>
        /// Adds lines only after a tune was started. NoChangesMade is added when the dictionary is
        /// empty or holds only the result line, meaning no parameter lines were gathered.
        /// </summary>
        public override System.Collections.ArrayList GetAppliedChanges()
        {
            System.Collections.ArrayList changes = base.GetAppliedChanges();
            if (m_bTuningStarted)
            {
                foreach (String line in AppliedChangesDict.Values)
                    changes.Add(line);

                if (AppliedChangesDict.Count == 0 || (AppliedChangesDict.Count == 1 && AppliedChangesDict.ContainsKey((int)AppliedChangesEnum.TuneResult)))
                    changes.Add(PFDC_CurrentRegTune_Page2.NoChangesMade);
            }
            return changes;
        }

        /// <summary>
        /// Order matters: stop the loop, wake the worker, send Stop with reference 0 through
        /// DisableDriveControl, then join the thread.
        /// </summary>
        public override void OnWizardCancel()
        {
            base.OnWizardCancel();
            this.m_bKeepThreadRunning = false;                   //tell the thread to shutdown
            m_WaitForUpdate.Set();
            DisableDriveControl();
            StopThread();
        }

        /// <summary>
        /// With SizeMode Fixed, an ItemSize of (0,1) shrinks the tab headers to one pixel, so only
        /// code selects the tab.
        /// </summary>
        public override void OnPageShow()
        {
             base.OnPageShow();

             if (!DesignMode)
                ResultsTabControl.ItemSize = new Size(0, 1);

             UpdateAbleToRun();
             StartPrepForTune();
        }

        /// <summary>
        /// Drive control and the worker start only when ready. NoPowerText shows when cached
        /// parameter 469 equals 2, whether or not the drive is ready.
        /// </summary>
        private void StartPrepForTune()
        {
            if (!DesignMode)
            {
                if (m_bAbleToTune)
                {
                    EnableDriveControl();
                    StartThread();
                }
            }

            if (Wizard.GetCachedParameter(0, 469).InternalValue == 2)
                NoPowerText.Visible = true;
            else
                NoPowerText.Visible = false;
        }
       
        /// <summary>
        /// Returns early when the control thread is already running, so repeated show or write
        /// events do not restart it. The event is reset first so the worker waits for a new status.
        /// </summary>
        private void EnableDriveControl()
        {
            if (driveControl.ControlThreadIsRunning)
                return;
            m_WaitForUpdate.Reset();

            StructReferenceOrFeedBackInfo refFeedBackInfo;
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out refFeedBackInfo);
            driveControl.SetReferenceAndFeedbackInfo(refFeedBackInfo);
            driveControl.SetDriveReferenceText("5");
            driveControl.StartDriveControl(this.DeviceAccessObj, 5);
        }

        /// <summary>
        /// Stops drive control and writes 0 to the tuning parameter. It then sets the event so the
        /// worker wakes, finds the page no longer visible and leaves its loop.
        /// </summary>
        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
            DisableDriveControl();
            DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);
            m_WaitForUpdate.Set();
        }

        /// <summary>
        /// Does nothing unless the control thread runs. Otherwise it sends Stop and reference 0
        /// before ending control, and shows a wait cursor meanwhile.
        /// </summary>
        private void DisableDriveControl()
        {
            if (!driveControl.ControlThreadIsRunning)
                return;
            
            Cursor.Current = Cursors.WaitCursor;
            driveControl.DriveLogicCommand = (short)LogicCommands.Stop;
            driveControl.DriveReference = 0;
            driveControl.StopDriveControl();

            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region StopTune Form and Thread Handling

        /// <summary>
        /// Resets the bar to fill left to right from 0 before the dialog appears.
        /// </summary>
        private void ShowStopForm()
        {
            ProgressMarquee.RightToLeft = RightToLeft.No;
            ProgressMarquee.Value = 0;
            StopTuneDlg.ShowForm(this);
        }

        private void CloseStopForm()
        {
            StopTuneDlg.CloseForm();
        }

        /// <summary>
        /// Replaces any existing worker. The UI culture is copied so resource strings the worker
        /// puts in the dialog use the same language.
        /// </summary>
        protected void StartThread()
        {
            if (m_Thread != null)
                StopThread();
            m_bKeepThreadRunning = true;
            m_Thread = new Thread(new ThreadStart(this.UpdateTuneStatus_Thread));
            m_Thread.Name = "Current_Reg_Tune";
            m_Thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            m_Thread.Start();
        }

        /// <summary>
        /// Waits up to 1000 ms for the worker, then aborts it. Any exception from the join or abort
        /// is caught and ignored, and m_Thread is then left as it was.
        /// </summary>
        protected void StopThread()
        {
            if (m_Thread == null)
                return;

            m_bKeepThreadRunning = false;

            try
            {
                if (m_Thread.IsAlive && !m_Thread.Join(1000))
                    m_Thread.Abort();
                m_Thread = null;
            }
            catch 
            {
            
            }
        }

        #endregion 

        #region Tuning Code
        /// <summary>
        /// After the user confirms, disables the boxes and button, marks tuning started and resets
        /// the result. It sends a stop, sets step one and shows the dialog, and the worker carries
        /// on from there.
        /// </summary>
        private void SelfTuneButton_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(PFDC_CurrentRegTune_Page2.StartSelfTune, PFDC_CurrentRegTune_Page2.StartSelfTuneCaption, MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;
            ArmInductanceTextBox.Enabled = false;
            ArmResistanceTextBox.Enabled = false;
            m_bTuningStarted = true;
            this.SelfTuneButton.Enabled = false;
            SelfTuneButton.Text = PFDC_CurrentRegTune_Page2.PleaseWait;
            TuningStepLabel.Text = PFDC_CurrentRegTune_Page2.Progress_StopDrive;
            TuneResult = TuningResults.TuningSuccess;
            // The stop is sent before the step is set, so when the worker runs step one it waits
            // for Active to clear after this command.
            StopDrive();
            CurrentStepInTuning = TuningSteps.FirstStep;
            ShowStopForm();
        }

        /// <summary>
        /// Writes the bits and then 0, so the Start and Forward bits are not left set in
        /// DriveLogicCommand.
        /// </summary>
        private void StartDrive()
        {
            driveControl.DriveLogicCommand = (short)(LogicCommands.Start | LogicCommands.Forward);
            driveControl.DriveLogicCommand = 0;
        }

        private void StopDrive()
        {
            driveControl.DriveLogicCommand = (short)(LogicCommands.Stop | LogicCommands.ClearFault);
            driveControl.DriveLogicCommand = 0;
        }

        /// <summary>
        /// On lost control, this sets ControlError, jumps to the final step and wakes the worker by
        /// calling the status handler. It then closes the dialog, disables the button and drive
        /// control, and shows an error.
        /// </summary>
        private void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            if (m_bShowingError)
                return;

            m_bShowingError = true;
            try
            {

                TuneResult = TuningResults.ControlError;
                CurrentStepInTuning = TuningSteps._5_UpdateAllInfo;
                driveControl_ReceivedStatusMessage(null, null);   //Update Status Now
                    
                CloseStopForm();
                SelfTuneButton.Enabled = false;
                DisableDriveControl();
                MessageBox.Show(PFDC_CurrentRegTune_Page2.ControlErrorMessage,
                    PFDC_CurrentRegTune_Page2.ControlError,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
            }
            finally
            {
                m_bShowingError = false;
            }
        }

        /// <summary>
        /// Every status message wakes the worker, so the message rate sets the pace of the tuning
        /// steps.
        /// </summary>
        private void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
        {
            m_WaitForUpdate.Set();
        }

        /// <summary>
        /// Each pass waits up to 2000 ms, handles a counted timeout or a cancel, runs the current
        /// step, then updates status, speed and the bar. It exits when the page is disposed or
        /// hidden, or when the run flag is cleared.
        /// </summary>
        private void UpdateTuneStatus_Thread()
        {
            m_nWaitsFailed = 0;

            while (this != null && !IsDisposed && Visible && m_bKeepThreadRunning)
            {
                bool waitSuccess;
                // A timeout counts only while a tune is under way. Idle timeouts fall through to
                // the cancel check and the switch.
                if (!(waitSuccess = m_WaitForUpdate.WaitOne(2000, false)) && CurrentStepInTuning != TuningSteps.NoTuning)
                {
                    // One timeout is tolerated. A second in a row zeroes the tuning parameter,
                    // sends Stop|ClearFault and jumps to the final step.
                    if (m_nWaitsFailed > 0)
                    {
                        TuneResult = TuningResults.ControlError;
                        CurrentStepInTuning = TuningSteps._5_UpdateAllInfo;
                        DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);
                        driveControl.DriveLogicCommand = (short)(LogicCommands.Stop | LogicCommands.ClearFault);
                        driveControl.DriveLogicCommand = 0;

                        StopTuneDlg.EditControlMember(TuningStepLabel, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Progress_UpdateInfo);
                    }
                    m_nWaitsFailed++;
                }
                else if (StopTuneDlg.CancelRequested)
                {
                    // A cancel takes the same abort path as a repeated timeout but records
                    // UserCancel.
                    TuneResult = TuningResults.UserCancel;
                    CurrentStepInTuning = TuningSteps._5_UpdateAllInfo;
                    DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);
                    driveControl.DriveLogicCommand = (short)(LogicCommands.Stop | LogicCommands.ClearFault);
                    driveControl.DriveLogicCommand = 0;
                    StopTuneDlg.EditControlMember(TuningStepLabel, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Progress_UpdateInfo);
                }
                else
                    m_nWaitsFailed = 0;

                switch (CurrentStepInTuning)
                {
                    case TuningSteps.FirstStep:
                        // Step one waits until the Active bit clears, then moves to starting the
                        // tune.
                        if ((driveControl.DriveLogicStatus & (int)StatusResults.Active) == 0)
                        {
                            CurrentStepInTuning = TuningSteps._2_SetTuneParams_StartDrive;
                            StopTuneDlg.EditControlMember(TuningStepLabel, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Progress_StartDrive);
                        }
                        break;

                    case TuningSteps._2_SetTuneParams_StartDrive:
                        // Runs once, since the step always advances. It writes 1 to the tuning
                        // parameter, then sends Start|Forward.
                        DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 1);
                        StartDrive();
                        CurrentStepInTuning = TuningSteps._3_WaitForTuneParamReset;
                        StopTuneDlg.EditControlMember(TuningStepLabel, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Progress_WaitForTune);
                        break;
                    case TuningSteps._3_WaitForTuneParamReset:
                        int tuningValue = 0;
                        // Success needs a read with status 0 and a value of 0. A failed read
                        // leaves the step unchanged for the next pass.
                        if (DeviceAccessObj.GetParameterValue(portNumber, TuningParam, out tuningValue) == 0 && tuningValue == 0)
                        {
                            TuneResult = TuningResults.TuningSuccess;
                            StopDrive();
                            CurrentStepInTuning = TuningSteps._4_EnsureDriveIsStopped;
                            StopTuneDlg.EditControlMember(TuningStepLabel, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Progress_Stop2_Success);
                        }
                        // The fault check runs after the success check, so if both hold in one
                        // pass the result ends as DriveFault.
                        if ((driveControl.DriveLogicStatus & (int)StatusResults.Faulted) != 0)
                        {
                            TuneResult = TuningResults.DriveFault;
                            StopDrive();
                            CurrentStepInTuning = TuningSteps._4_EnsureDriveIsStopped;
                            StopTuneDlg.EditControlMember(TuningStepLabel, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Progress_Stop2_Fault);
                        }

                        // On every step-three pass, resistance and inductance are read from port 0
                        // and written to both the cached and drive values, so the boxes track the
                        // values during tuning.
                        int newValue = 0;
                        DeviceAccessObj.GetParameterValue(0, ArmResistanceTextBox.ParameterNumber, out newValue);
                        CachedParameter armRes = Wizard.GetCachedParameter(0, ArmResistanceTextBox.ParameterNumber);
                        armRes.SetInternalValue(newValue);
                        armRes.DriveInternalValue = newValue;
                        // Yields the rest of this thread's time slice between the two reads.
                        Thread.Sleep(0);
                        DeviceAccessObj.GetParameterValue(0, ArmInductanceTextBox.ParameterNumber, out newValue);
                        CachedParameter armInd = Wizard.GetCachedParameter(0, ArmInductanceTextBox.ParameterNumber);
                        armInd.SetInternalValue(newValue);
                        armInd.DriveInternalValue = newValue;
                        break;

                    // Moves on only once the Active bit clears; until then the step repeats on
                    // each wake.
                    case TuningSteps._4_EnsureDriveIsStopped:
                        //wait for drive to stop first.
                        if ((driveControl.DriveLogicStatus & (int)StatusResults.Active) == 0)
                        {
                            CurrentStepInTuning = TuningSteps._5_UpdateAllInfo;
                            StopTuneDlg.EditControlMember(TuningStepLabel, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Progress_UpdateInfo);
                        }
                        break;

                    // The final step picks the result text and summary line, shows the check
                    // picture only on success and writes 0 to the tuning parameter. It refreshes
                    // both boxes and copies their change lines, resets to NoTuning, restores the
                    // button and checks readiness again.
                    case TuningSteps._5_UpdateAllInfo:
                        ParameterTextBox ptb = null;
                        bool tuneSuccess = false;
                        string stopText = "";
                        int refreshedInternal;
                        switch (TuneResult)
                        {
                            case TuningResults.TuningSuccess:
                                tuneSuccess = true;
                                stopText = PFDC_CurrentRegTune_Page2.TestCompleteYes;
                                AppliedChangesDict[(int)AppliedChangesEnum.TuneResult] = PFDC_CurrentRegTune_Page2.Result_Success;
                                break;
                            case TuningResults.DriveFault:
                                tuneSuccess = false;
                                stopText = PFDC_CurrentRegTune_Page2.TestCompleteFault;
                                AppliedChangesDict[(int)AppliedChangesEnum.TuneResult] = PFDC_CurrentRegTune_Page2.Result_Fault;
                                break;
                            case TuningResults.UserCancel:
                                tuneSuccess = false;
                                stopText = PFDC_CurrentRegTune_Page2.TestCompleteCancel;
                                AppliedChangesDict[(int)AppliedChangesEnum.TuneResult] = PFDC_CurrentRegTune_Page2.Result_Cancel;
                                break;
                            // Any result not listed is reported as a control error.
                            default:
                            case TuningResults.ControlError:
                                tuneSuccess = false;
                                stopText = PFDC_CurrentRegTune_Page2.TestCompleteError;
                                AppliedChangesDict[(int)AppliedChangesEnum.TuneResult] = PFDC_CurrentRegTune_Page2.Result_Error;
                                break;
                        }
                        StopTuneDlg.EditControlMember(staticcompletedPicture, "Visible", System.Reflection.BindingFlags.SetProperty, tuneSuccess);
                        StopTuneDlg.EditControlMember(staticcompletedLabel, "Text", System.Reflection.BindingFlags.SetProperty, stopText);
                        DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);
                        foreach (Control ctrl in new ParameterTextBox[2] { ArmInductanceTextBox, ArmResistanceTextBox })
                        {
                            if (ctrl is ParameterTextBox)
                            {
                                ptb = ctrl as ParameterTextBox;
                                if (DeviceAccessObj.GetParameterValue(ptb.PortNumber, ptb.ParameterNumber, out refreshedInternal) == 0)
                                {
                                    Wizard.GetCachedParameter(ptb.PortNumber, ptb.ParameterNumber).Refresh();
                                    System.Collections.ArrayList list = Wizard.GetAppliedChangesForParameter(ptb.ParameterNumber, ptb.PortNumber);
                                    // Up to ten lines per parameter are stored. For 454 the keys
                                    // are 4540 to 4549, so a later tune overwrites the same keys.
                                    int arrayIndex = ptb.ParameterNumber * 10;
                                    for (int i = 0; i < list.Count && i < 10; i++)
                                    {
                                        AppliedChangesDict[arrayIndex] = list[i] as String;
                                        arrayIndex++;
                                    }
                                }
                                // Invoke runs the change on the UI thread. Each box is enabled
                                // again even if its read failed.
                                Invoke(new noArgDel(delegate { ptb.Enabled = true; }));
                            }
                        }
                        
                        //now that's done
                        CurrentStepInTuning = TuningSteps.NoTuning;
                        StopTuneDlg.EditControlMember(SelfTuneButton, "Text", System.Reflection.BindingFlags.SetProperty, PFDC_CurrentRegTune_Page2.Go);
                        Invoke(new noArgDel(delegate { SelfTuneButton.Enabled = true; }));
                        CloseStopForm();
                        // UpdateAbleToRun changes controls, so it runs through Invoke on the UI
                        // thread.
                        Invoke(new noArgDel(UpdateAbleToRun));
                        break;
                    case TuningSteps.NoTuning:
                    default:
                        break;
                }

                //Also update the derive status if we aren't finished
                if (CurrentStepInTuning != TuningSteps.NoTuning)
                {
                    String devStatus;
                    // The status text changes only when the query returns 0; the speed box is
                    // always updated.
                    if (DeviceAccessObj.GetDeviceStatusText(portNumber, out devStatus) == 0)
                        StopTuneDlg.EditControlMember(StatusTextBox, "Text", System.Reflection.BindingFlags.SetProperty, devStatus);
                    StopTuneDlg.EditControlMember(SpeedTextBox, "Text", System.Reflection.BindingFlags.SetProperty, driveControl.DriveFeedbackText);

                    // With a Maximum of 100, the value climbs by 1 per pass to 100. The fill side
                    // then flips and the step becomes -1 until the value is back at the minimum.
                    if (ProgressMarquee.Value == ProgressMarquee.Maximum)
                    {
                        RightToLeft newR2L = RightToLeft.Yes;
                        ProgressMove = -1;
                        if(ProgressMarquee.RightToLeft == RightToLeft.Yes)
                            newR2L = RightToLeft.No;
                        StopTuneDlg.EditControlMember(ProgressMarquee, "RightToLeft", System.Reflection.BindingFlags.SetProperty, newR2L);
                       
                    }
                    else if (ProgressMarquee.Value == ProgressMarquee.Minimum)
                        ProgressMove = 1;
                    StopTuneDlg.EditControlMember(ProgressMarquee, "Increment", System.Reflection.BindingFlags.InvokeMethod, ProgressMove);
                }
                // Reset after each pass so the next WaitOne blocks until a new status message or a
                // shutdown.
                m_WaitForUpdate.Reset();

            }
        }
        #endregion

        /// <summary>
        /// After disposing components, the base and the dialog, this stops the worker as StopThread
        /// does. It skips the join when the thread was never started.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
            if (StopTuneDlg != null)
                StopTuneDlg.Dispose();
            if (m_Thread != null)
            {
                this.m_bKeepThreadRunning = false;                   //tell the thread to shutdown
                m_WaitForUpdate.Set();

                if (m_Thread.ThreadState != ThreadState.Unstarted && !m_Thread.Join(1000))
                    m_Thread.Abort();
                m_Thread = null;
            }

        }

        /// <summary>
        /// Used with Invoke to run parameterless UI updates from the worker.
        /// </summary>
        private delegate void noArgDel();
        /// <summary>
        /// Sets up the layout from resources. ArmResistanceTextBox is bound to port 0 parameter
        /// 453, ArmInductanceTextBox to 454, and the read-only inhibit list to 1403. The
        /// driveControl status and error events are wired to this page's handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_CurrentRegTune_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.NoRotateText = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.NoPowerText = new System.Windows.Forms.RichTextBox();
            this.SelfTuneButton = new System.Windows.Forms.Button();
            this.SelfTuneLabel = new System.Windows.Forms.Label();
            this.TuneEndText = new System.Windows.Forms.RichTextBox();
            this.ArmResistanceTextBox = new RADrvWizardControls.ParameterTextBox();
            this.ArmResistanceLabel = new System.Windows.Forms.Label();
            this.ArmInductanceLabel = new System.Windows.Forms.Label();
            this.ArmInductanceTextBox = new RADrvWizardControls.ParameterTextBox();
            this.infoLabel = new System.Windows.Forms.Label();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.checkPanel = new System.Windows.Forms.Panel();
            this.staticcompletedLabel = new System.Windows.Forms.Label();
            this.staticcompletedPicture = new System.Windows.Forms.PictureBox();
            this.ResultsTabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.StartInhibitsListView = new RADrvWizardControls.ParameterListView();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).BeginInit();
            this.ResultsTabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // NoRotateText
            // 
            resources.ApplyResources(this.NoRotateText, "NoRotateText");
            this.NoRotateText.BackColor = System.Drawing.SystemColors.Control;
            this.NoRotateText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NoRotateText.Name = "NoRotateText";
            this.NoRotateText.ReadOnly = true;
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // NoPowerText
            // 
            resources.ApplyResources(this.NoPowerText, "NoPowerText");
            this.NoPowerText.BackColor = System.Drawing.SystemColors.Control;
            this.NoPowerText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NoPowerText.Name = "NoPowerText";
            this.NoPowerText.ReadOnly = true;
            // 
            // SelfTuneButton
            // 
            resources.ApplyResources(this.SelfTuneButton, "SelfTuneButton");
            this.SelfTuneButton.Name = "SelfTuneButton";
            this.SelfTuneButton.UseVisualStyleBackColor = true;
            this.SelfTuneButton.Click += new System.EventHandler(this.SelfTuneButton_Click);
            // 
            // SelfTuneLabel
            // 
            resources.ApplyResources(this.SelfTuneLabel, "SelfTuneLabel");
            this.SelfTuneLabel.Name = "SelfTuneLabel";
            // 
            // TuneEndText
            // 
            resources.ApplyResources(this.TuneEndText, "TuneEndText");
            this.TuneEndText.BackColor = System.Drawing.SystemColors.Control;
            this.TuneEndText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TuneEndText.Name = "TuneEndText";
            this.TuneEndText.ReadOnly = true;
            // 
            // ArmResistanceTextBox
            // 
            resources.ApplyResources(this.ArmResistanceTextBox, "ArmResistanceTextBox");
            this.ArmResistanceTextBox.KeepFocusWhenInvalid = false;
            this.ArmResistanceTextBox.Name = "ArmResistanceTextBox";
            this.ArmResistanceTextBox.OverrideParameterBounds = false;
            this.ArmResistanceTextBox.ParameterID = new ParameterID(0, 453, ParameterType.RealParameter);
            this.ArmResistanceTextBox.ParameterNumber = 453;
            this.ArmResistanceTextBox.PortNumber = 0;
            this.ArmResistanceTextBox.UserEngMaxValue = "0";
            this.ArmResistanceTextBox.UserEngMinValue = "0";
            this.ArmResistanceTextBox.UserInternalMaxValue = 0;
            this.ArmResistanceTextBox.UserInternalMinValue = 0;
            // 
            // ArmResistanceLabel
            // 
            resources.ApplyResources(this.ArmResistanceLabel, "ArmResistanceLabel");
            this.ArmResistanceLabel.Name = "ArmResistanceLabel";
            // 
            // ArmInductanceLabel
            // 
            resources.ApplyResources(this.ArmInductanceLabel, "ArmInductanceLabel");
            this.ArmInductanceLabel.Name = "ArmInductanceLabel";
            // 
            // ArmInductanceTextBox
            // 
            resources.ApplyResources(this.ArmInductanceTextBox, "ArmInductanceTextBox");
            this.ArmInductanceTextBox.KeepFocusWhenInvalid = false;
            this.ArmInductanceTextBox.Name = "ArmInductanceTextBox";
            this.ArmInductanceTextBox.OverrideParameterBounds = false;
            this.ArmInductanceTextBox.ParameterID = new ParameterID(0, 454, ParameterType.RealParameter);
            this.ArmInductanceTextBox.ParameterNumber = 454;
            this.ArmInductanceTextBox.PortNumber = 0;
            this.ArmInductanceTextBox.UserEngMaxValue = "0";
            this.ArmInductanceTextBox.UserEngMinValue = "0";
            this.ArmInductanceTextBox.UserInternalMaxValue = 0;
            this.ArmInductanceTextBox.UserInternalMinValue = 0;
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            // 
            // driveControl
            // 
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = ((short)(0));
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.Name = "driveControl";
            this.driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(this.driveControl_ReceivedStatusMessage);
            this.driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(this.driveControl_ReceivedErrorMessage);
            // 
            // checkPanel
            // 
            this.checkPanel.Controls.Add(this.staticcompletedLabel);
            this.checkPanel.Controls.Add(this.staticcompletedPicture);
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.Name = "checkPanel";
            // 
            // staticcompletedLabel
            // 
            resources.ApplyResources(this.staticcompletedLabel, "staticcompletedLabel");
            this.staticcompletedLabel.Name = "staticcompletedLabel";
            // 
            // staticcompletedPicture
            // 
            resources.ApplyResources(this.staticcompletedPicture, "staticcompletedPicture");
            this.staticcompletedPicture.Name = "staticcompletedPicture";
            this.staticcompletedPicture.TabStop = false;
            // 
            // ResultsTabControl
            // 
            resources.ApplyResources(this.ResultsTabControl, "ResultsTabControl");
            this.ResultsTabControl.Controls.Add(this.tabPage1);
            this.ResultsTabControl.Controls.Add(this.tabPage2);
            this.ResultsTabControl.Name = "ResultsTabControl";
            this.ResultsTabControl.SelectedIndex = 0;
            this.ResultsTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ArmResistanceTextBox);
            this.tabPage1.Controls.Add(this.ArmInductanceTextBox);
            this.tabPage1.Controls.Add(this.ArmInductanceLabel);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.ArmResistanceLabel);
            this.tabPage1.Controls.Add(this.label3);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.StartInhibitsListView);
            this.tabPage2.Controls.Add(this.label5);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // StartInhibitsListView
            // 
            this.StartInhibitsListView.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.StartInhibitsListView, "StartInhibitsListView");
            this.StartInhibitsListView.KeepFocusWhenInvalid = false;
            this.StartInhibitsListView.MultiSelect = false;
            this.StartInhibitsListView.Name = "StartInhibitsListView";
            this.StartInhibitsListView.ParameterID = new ParameterID(0, 1403, ParameterType.RealParameter);
            this.StartInhibitsListView.ParameterNumber = 1403;
            this.StartInhibitsListView.ReadOnly = true;
            this.StartInhibitsListView.UseCompatibleStateImageBehavior = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // RichTextBox1
            // 
            resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
            this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBox1.Name = "RichTextBox1";
            this.RichTextBox1.ReadOnly = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.RichTextBox1);
            this.Controls.Add(this.ResultsTabControl);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.SelfTuneButton);
            this.Controls.Add(this.SelfTuneLabel);
            this.Controls.Add(this.NoPowerText);
            this.Controls.Add(this.TuneEndText);
            this.Controls.Add(this.NoRotateText);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.checkPanel);
            this.Name = "PFDC_CurrentRegTune_Page";
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).EndInit();
            this.ResultsTabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        internal System.Windows.Forms.Label Label1;
        protected System.Windows.Forms.RichTextBox NoRotateText;
        protected System.Windows.Forms.Label Label2;
        protected System.Windows.Forms.RichTextBox NoPowerText;
        private System.Windows.Forms.Button SelfTuneButton;
        protected System.Windows.Forms.Label SelfTuneLabel;
        protected System.Windows.Forms.RichTextBox TuneEndText;
        private ParameterTextBox ArmResistanceTextBox;
        protected System.Windows.Forms.Label ArmResistanceLabel;
        protected System.Windows.Forms.Label ArmInductanceLabel;
        private ParameterTextBox ArmInductanceTextBox;
        internal System.Windows.Forms.Label infoLabel;
        /// <summary>
        /// Sends the logic commands and reference. Its status events pace the worker, and its error
        /// event ends a tune.
        /// </summary>
        protected DriveControl driveControl;
        protected System.Windows.Forms.Panel checkPanel;
        protected System.Windows.Forms.Label staticcompletedLabel;
        protected System.Windows.Forms.PictureBox staticcompletedPicture;
        /// <summary>
        /// Index 0 shows the parameter boxes and index 1 the start inhibits. Its headers are hidden
        /// in OnPageShow.
        /// </summary>
        private System.Windows.Forms.TabControl ResultsTabControl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        /// <summary>
        /// Bound to parameter 1403. UpdateAbleToRun reloads it and keeps only checked items.
        /// </summary>
        private ParameterListView StartInhibitsListView;
        private System.Windows.Forms.Label label5;
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.RichTextBox RichTextBox1;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
    }
}
