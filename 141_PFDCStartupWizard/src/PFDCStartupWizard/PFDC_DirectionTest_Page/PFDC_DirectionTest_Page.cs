/*
 * Lets the user run or jog a connected drive forward and then record whether the motor, and then
 * its encoder or DC tach feedback, turned the correct way. Each time the page is shown it checks
 * online, read-only and pending-write state to pick the offline or online tab, starts the
 * drive-control connection, and starts a background thread that refreshes the feedback parameter
 * chosen by parameter 414. The first Start or Jog press rewrites parameters 469 and 414, and Start
 * also reroutes speed-reference outputs, saving old values in ChangesToUndo. When the page is
 * hidden, it stops the drive behind a wait dialog and writes those values back. Yes/no answers
 * fill AppliedChangesDict and the radio states, which drive the change summary and the circuit
 * board wiring text.
 */
using RADrvWizardControls;
using ZenmeTro;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace PFDCStartupWizard.PFDC_DirectionTest_Page
{
    public partial class PFDC_DirectionTest_Page : PFDC_WizardPage
    {
        #region constants

        /// <summary>
        /// Values SetReference compares with and writes to the output-location parameters; only Off
        /// (0) and SpdRefA (1) exist.
        /// </summary>
        protected enum OutputLocation
        {
            Off = 0,
            SpdRefA = 1
        }
        /// <summary>
        /// Bit flags OR-ed into driveControl.DriveLogicCommand: Forward|Start is 0x10|0x2 = 0x12,
        /// Forward|Jog is 0x14, Stop|ClearFault is 0x9. Every button release writes ClearCommand
        /// (0).
        /// </summary>
        protected enum LogicCommands
        {
            ClearCommand = 0x0,
            Stop = 0x1,
            Start = 0x2,
            Jog = 0x4,
            ClearFault = 0x8,
            Forward = 0x10,
            Reverse = 0x20
        }
        /// <summary>
        /// Bit masks tested against driveControl.DriveLogicStatus; this page tests only Active
        /// (0x2) and Faulted (0x80).
        /// </summary>
        protected enum StatusResults
        {
            Ready = 0x1,
            Active = 0x2,
            CommandedDir = 0x4,
            ActualDir = 0x8,
            Accelerating = 0x10,
            Decelerating = 0x20,
            Alarm = 0x40,
            Faulted = 0x80,      // fault
            AtSpeed = 0x100
        }
        /// <summary>
        /// Negative keys keep the three test results apart from the keys nParameter*10 to
        /// nParameter*10+9 that OnPageUnshow removes, so undoing parameters never drops a test
        /// answer.
        /// </summary>
        protected enum AppliedChangesEnum
        {
            YesNoResult = -1,
            YesNoResult_Enc = -2,
            YesNoResult_DCTach = -3
        }

        #endregion

        #region member variables

        /// <summary>
        /// True when parameter 414 holds Armature. It is set by the 414 change handler and by
        /// SetRequisiteParameters. While it is false, the status handler disables Start and Jog
        /// whenever the drive is Active.
        /// </summary>
        private bool m_bFeedbackIsArmature = false;
        /// <summary>
        /// Port read from GetConnectedPortValue. A value of 0 or less counts as unknown:
        /// UpdateConnectedPort queries again and SetReference skips all rerouting.
        /// </summary>
        private int m_nConnectedPort;
        /// <summary>
        /// Summary strings keyed by AppliedChangesEnum values; GetAppliedChanges copies every value
        /// into the wizard's change list.
        /// </summary>
        private Dictionary<int, string> AppliedChangesDict = new Dictionary<int, string>();
        /// <summary>
        /// Set by the first Start or Jog press; until then GetAppliedChanges adds nothing for this
        /// page.
        /// </summary>
        private bool m_bDirectionTestStarted = false;
        private System.Threading.Thread m_UpdateThread;
        /// <summary>
        /// Loop condition for UpdateThreadFunc; after StopUpdateThread clears it, the thread exits
        /// after its current 500 ms sleep.
        /// </summary>
        private bool bKeepThreadRunning = false;
        /// <summary>
        /// Together with m_bDidSetReqParam, makes SetReference and SetRequisiteParameters run at
        /// most once per showing; OnPageShow resets both flags.
        /// </summary>
        private bool m_bDidSetSpeedRef = false;
        private bool m_bDidSetReqParam = false;
        /// <summary>
        /// Internal values held before this page overwrote them, keyed by parameter number.
        /// OnPageUnshow writes them back and clears the map only when StopTheDrive succeeds;
        /// otherwise they stay for a later unshow.
        /// </summary>
        private Dictionary<int, int> ChangesToUndo = new Dictionary<int, int>(); //key is Parameter Number
        /// <summary>
        /// True when the drive is offline, in read-only mode, or has cached writes pending;
        /// StartPrepForRun and UpdateConnectedPort do nothing while it is set.
        /// </summary>
        bool IsUnableToRun = false;
        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;

        /// <summary>
        /// Result shared by StopTheDrive and its worker: 0 while stopping proceeds, -1 on cancel or
        /// when the drive-control thread is gone, otherwise the nonzero return of
        /// GetDeviceStatusText.
        /// </summary>
        int m_StopDriveDARet = 0;
        /// <summary>
        /// Exists only while StopTheDrive runs. The worker fills it and calls CloseForm;
        /// StopTheDrive then disposes it and sets it back to null.
        /// </summary>
        CancelWaitDialog m_StopDialog = null;
        TextBox m_statusTB;
        TextBox m_SpeedRefTB;

        /// <summary>
        /// Reentrancy guard so that repeated error events while the message box is open show no
        /// second box.
        /// </summary>
        bool m_bShowingError = false;

        #endregion

        public PFDC_DirectionTest_Page()
            : base()
        {
            InitializeComponent();
        }

        #region WizardPage overrides

        /// <summary>
        /// Returns early in design mode, before any Wizard access. Each parameter label's tooltip
        /// reads "[P&lt;number&gt; - &lt;name&gt;]"; for jogRefTextBox's parameter 266 it is "[P266
        /// - " followed by the cached parameter's name and "]".
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            CautionText.Rtf = My.Resources.PFDC_DirectionTest_Page2.CautionText;
            Wizard.WizardToolTip.SetToolTip(jogBtn, My.Resources.PFDC_DirectionTest_Page2.JogTooltip);
            Wizard.WizardToolTip.SetToolTip(stopBtn, My.Resources.PFDC_DirectionTest_Page2.StopTooltip);
            Wizard.WizardToolTip.SetToolTip(startBtn, My.Resources.PFDC_DirectionTest_Page2.StartTooltip);
            Wizard.WizardToolTip.SetToolTip(referenceTextBox, My.Resources.PFDC_DirectionTest_Page2.ReferenceTooltip);

            int ParameterNumber = jogRefTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip(jogReferenceLabel,
                "[P" + ParameterNumber.ToString() + " - " + Wizard.GetCachedParameter(0, ParameterNumber).pi.strName + "]");

            ParameterNumber = EncoderSpeedTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip((Label)EncoderSpeedLabel,
                "[P" + ParameterNumber.ToString() + " - " + Wizard.GetCachedParameter(0, ParameterNumber).pi.strName + "]");

            ParameterNumber = TachFeedbackTextBox.ParameterNumber;
            Wizard.WizardToolTip.SetToolTip((Label)TachFeedbackLabel,
                "[P" + ParameterNumber.ToString() + " - " + Wizard.GetCachedParameter(0, ParameterNumber).pi.strName + "]");

            // Hooks value changes of parameter 414, whose value selects the feedback tab and test,
            // and changes to the wizard's pending cached writes.
            Wizard.GetCachedParameter(0, 414).ParameterValueChangeEvent += PFDC_FeedBackValueChanged;
            Wizard.CPWritesPendingChanged += Wizard_CPWritesPendingChanged;
        }

        /// <summary>
        /// Applying or adding cached writes changes IsUnableToRun, so while visible the page
        /// rechecks it and then reruns preparation and the port lookup in that order.
        /// </summary>
        void Wizard_CPWritesPendingChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                UpdateAbleToRun();
                StartPrepForRun();
                UpdateConnectedPort();
            }
        }

        /// <summary>
        /// Throws with DeviceAccessObj.LastError when the online check returns a negative code. A
        /// runnable drive shows tab 1 (online controls); otherwise tab 0 shows one message, chosen
        /// in the order offline, read-only, then apply-changes-needed.
        /// </summary>
        private void UpdateAbleToRun()
        {
            bool bOnline;
            if (DeviceAccessObj.IsDeviceOnline(out bOnline) < 0)
                throw new Exception(DeviceAccessObj.LastError);

            IsUnableToRun = !bOnline;
            IsUnableToRun |= DeviceAccessObj.ReadOnlyMode;
            IsUnableToRun |= Wizard.CachedParameterWritesPending;
            if (IsUnableToRun)
            {
                OnOffDirectionTestTabControl.SelectedIndex = 0;
                MotorTestResultsPanel.Enabled = false;
                MotorTestResultsPanel.Visible = false;

                if (!bOnline)
                {
                    offlineLabel.Text = My.Resources.PFDC_DirectionTest_Page2.DriveOffline;
                }
                else if (DeviceAccessObj.ReadOnlyMode)
                {
                    offlineLabel.Text = My.Resources.PFDC_DirectionTest_Page2.ReadOnlyMode;
                }
                else
                {
                    offlineLabel.Text = My.Resources.PFDC_DirectionTest_Page2.ApplyChangesNeeded;
                }
            }
            else
            {
                OnOffDirectionTestTabControl.SelectedIndex = 1;
                MotorTestResultsPanel.Enabled = true;
                MotorTestResultsPanel.Visible = true;
            }
        }

        /// <summary>
        /// Clears both feedback-test answers, their panels and their entries in AppliedChangesDict,
        /// because a new feedback selection invalidates them. The panels are enabled again only by
        /// a Yes on the motor test. It then records whether the new internal value is Armature.
        /// </summary>
        void PFDC_FeedBackValueChanged(object sender, ParameterValueEventArgs e)
        {
            if (Visible)
                return;

            EncoderTestResultsPanel.Enabled = false;
            yesRadioButton_Enc.Checked = false;
            noRadioButton_Enc.Checked = false;
            completedPicture_Enc.Visible = false;
            completedLabel_Enc.Text = My.Resources.PFDC_DirectionTest_Page2.TestUnknown;
            AppliedChangesDict.Remove((int)AppliedChangesEnum.YesNoResult_Enc);

            DCTachResultsPanel.Enabled = false;
            yesRadioButton_DCTach.Checked = false;
            noRadioButton_DCTach.Checked = false;
            completedPicture_DCTach.Visible = false;
            completedLabel_DCTach.Text = My.Resources.PFDC_DirectionTest_Page2.TestUnknown;
            AppliedChangesDict.Remove((int)AppliedChangesEnum.YesNoResult_DCTach);

            if (e.InternalValue == (int)FeedbackSelect_Table4.Armature)
                m_bFeedbackIsArmature = true;
            else
                m_bFeedbackIsArmature = false;
        }

        /// <summary>
        /// Writes the event's internal value back to the parameter that raised it.
        /// </summary>
        void PFDC_SpeedRegValueChange(object sender, ParameterValueEventArgs e)
        {
            Wizard.WriteInternalValueToParameter(e.InternalValue, e.Parameter);
        }

        /// <summary>
        /// Connected port offset from 1322: port 1 gives 1323, port 3 gives 1325. SetReference
        /// requires this parameter to hold SpdRefA and all other listed ones not to.
        /// </summary>
        int ConnectedParam
        {
            get { return m_nConnectedPort + 1322; }
        }

        /// <summary>
        /// UpdateAbleToRun must come first, because StartPrepForRun returns early when the drive
        /// cannot run. ItemSize (0,1) hides both tab strips, so only code switches tabs. Start and
        /// Jog stay disabled until the first status message re-enables them.
        /// </summary>
        public override void OnPageShow()
        {
            UpdateAbleToRun();
            if (!DesignMode)
            {
                OnOffDirectionTestTabControl.ItemSize = new Size(0, 1);
                FeedbackTypeDirTestTabControl.ItemSize = new Size(0, 1);
                OnOffDirectionTestTabControl.Alignment = TabAlignment.Top;
                FeedbackTypeDirTestTabControl.Alignment = TabAlignment.Top;
                UpdateConnectedPort();
            }
            StartPrepForRun();
            base.OnPageShow();
            m_bDidSetReqParam = false;
            m_bDidSetSpeedRef = false;

            startBtn.Enabled = false;
            jogBtn.Enabled = false;

            // Added on every show and removed at the start of OnPageUnshow, so handlers do not
            // pile up across showings.
            driveControl.ReceivedStatusMessage += driveControl_ReceivedStatusMessage;
            driveControl.ReceivedErrorMessage += driveControl_ReceivedErrorMessage;
        }

        /// <summary>
        /// Queries only while the port is unknown and the drive can run. A result of 0 or less
        /// shows a message naming parameter 44 and leaves the port unknown, so the next call asks
        /// again.
        /// </summary>
        private void UpdateConnectedPort()
        {
            if (m_nConnectedPort <= 0 && !IsUnableToRun)
            {
                int nPort;
                DeviceAccessObj.GetConnectedPortValue(out nPort);
                m_nConnectedPort = nPort;

                // no connected port
                if (nPort <= 0)
                    MessageBox.Show(string.Format(My.Resources.PFDC_DirectionTest_Page2.UnableToDeterminePort,
                        Wizard.GetCachedParameter(portNumber, 44).pi.strName));

            }
        }
        /// <summary>
        /// Enables the controls and starts drive control, then picks the feedback tab from
        /// parameter 414. EncoderA and DCTach also start refreshing the displayed feedback
        /// parameter (420 or 1408). Armature selects tab 2 without polling, and any other value
        /// leaves the tab unchanged.
        /// </summary>
        private void StartPrepForRun()
        {
            if (IsUnableToRun)
                return;

            EnableDriveControl();

            switch ((FeedbackSelect_Table4)Wizard.GetCachedParameter(0, 414).InternalValue)
            {
                case FeedbackSelect_Table4.EncoderA:
                    StartUpdateThread(EncoderSpeedTextBox.ParameterNumber);
                    FeedbackTypeDirTestTabControl.SelectedIndex = 0;
                    break;
                case FeedbackSelect_Table4.DCTach:
                    StartUpdateThread(TachFeedbackTextBox.ParameterNumber);
                    FeedbackTypeDirTestTabControl.SelectedIndex = 1;
                    break;
                case FeedbackSelect_Table4.Armature:
                    FeedbackTypeDirTestTabControl.SelectedIndex = 2;
                    break;
            }
        }

        /// <summary>
        /// Returns true at once when the Active bit is clear. Otherwise it holds Stop|ClearFault
        /// for 100 ms, clears the command, and blocks in the wait dialog while UpdateUntilStop
        /// polls. The result is true only if the worker ended with code 0, meaning the drive
        /// stopped without a cancel or a failure.
        /// </summary>
        private bool StopTheDrive()
        {
            if ((driveControl.DriveLogicStatus & (int)StatusResults.Active) == 0)
                return true;

            m_StopDriveDARet = 0;

            StopDown();
            System.Threading.Thread.Sleep(100);
            StopUp();
            System.Threading.Thread.Sleep(100);

            System.Threading.Thread worker = new System.Threading.Thread(UpdateUntilStop);
            worker.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            worker.Name = "Dir Test Stop drive";

            m_StopDialog = new CancelWaitDialog(My.Resources.PFDC_DirectionTest_Page2.WaitTitle, My.Resources.PFDC_DirectionTest_Page2.Cancel, My.Resources.PFDC_DirectionTest_Page2.CancelEtc, false);
            Label l;
            m_StopDialog.AddLabel(string.Format(My.Resources.PFDC_DirectionTest_Page2.StopLabel, Environment.NewLine), out l);
            m_StopDialog.AddLabel_Control<TextBox>(My.Resources.PFDC_DirectionTest_Page2.Status, out l, out m_statusTB);
            m_StopDialog.AddLabel_Control<TextBox>(My.Resources.PFDC_DirectionTest_Page2.Speed, out l, out m_SpeedRefTB);

            m_StopDialog.EditControlMember(m_statusTB, "ReadOnly", BindingFlags.SetProperty, true);
            m_StopDialog.EditControlMember(m_SpeedRefTB, "ReadOnly", BindingFlags.SetProperty, true);
            try
            {
                // The worker starts before ShowForm so polling runs while the dialog is up; the
                // finally disposes the dialog even if showing it throws.
                worker.Start();
                m_StopDialog.ShowForm(this);
            }
            finally
            {
                m_StopDialog.Dispose();
                m_StopDialog = null;
            }

            return m_StopDriveDARet == 0;
        }

        /// <summary>
        /// Every 200 ms, checks that the control thread is alive and no cancel was requested, then
        /// reads the device status and pushes status and feedback text through EditControlMember.
        /// It loops while the code is 0 and the Active bit is set. For example, a cancel sets -1,
        /// the loop ends, CloseForm runs and StopTheDrive returns false.
        /// </summary>
        private void UpdateUntilStop()
        {
            string sStatus = "";

            do
            {
                if (!driveControl.ControlThreadIsRunning)
                    m_StopDriveDARet = -1;

                if (m_StopDriveDARet == 0 && m_StopDialog.CancelRequested)
                    m_StopDriveDARet = -1;

                if (m_StopDriveDARet == 0)
                    m_StopDriveDARet = DeviceAccessObj.GetDeviceStatusText(portNumber, out sStatus);
                if (m_StopDriveDARet == 0)
                {
                    m_StopDialog.EditControlMember(m_statusTB, "Text", BindingFlags.SetProperty, sStatus);
                    m_StopDialog.EditControlMember(m_SpeedRefTB, "Text", BindingFlags.SetProperty, driveControl.DriveFeedbackText);
                }

                System.Threading.Thread.Sleep(200);
            }
            while (m_StopDriveDARet == 0 && (driveControl.DriveLogicStatus & (int)StatusResults.Active) != 0);
            m_StopDialog.CloseForm();
        }

        /// <summary>
        /// Only starts a new drive-control session when none is running: it fetches reference and
        /// feedback info, hands it and the current reference text to driveControl, then starts
        /// control with argument 5.
        /// </summary>
        private void EnableDriveControl()
        {
            // Enable Controls
            explanationLabel.Enabled = true;
            startBtn.Enabled = true;
            stopBtn.Enabled = true;
            referenceTextBox.Enabled = true;
            referenceUnitsLabel.Enabled = true;
            jogBtn.Enabled = true;
            jogRefTextBox.Enabled = true;
            jogReferenceUnitsLabel.Enabled = true;
            fdbckTextBox.Enabled = true;
            statusTextBox.Enabled = true;

            if (!driveControl.ControlThreadIsRunning)
            {
                DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
                driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
                driveControl.SetDriveReferenceText(referenceTextBox.Text);
                driveControl.StartDriveControl(DeviceAccessObj, 5);
            }
        }

        /// <summary>
        /// Unsubscribes first so no status or error events arrive during shutdown. Each restored
        /// parameter also removes its ten summary keys; parameter 414, for example, removes keys
        /// 4140 to 4149. Controls are disabled and polling stops whether or not the drive stopped.
        /// </summary>
        public override void OnPageUnshow()
        {
            driveControl.ReceivedStatusMessage -= driveControl_ReceivedStatusMessage;
            driveControl.ReceivedErrorMessage -= driveControl_ReceivedErrorMessage;
            base.OnPageUnshow();

            // Stop the Device if it is running
            if (StopTheDrive())
            {
                foreach (int nParameter in ChangesToUndo.Keys)
                {
                    Wizard.WriteInternalValueToParameter(ChangesToUndo[nParameter], nParameter, portNumber, false);
                    for (int nPotentialChangeNumber = nParameter * 10; // p 67 = 670, etc
                        nPotentialChangeNumber < (nParameter * 10) + 10; //  p 67 is 670-679
                        nPotentialChangeNumber++)
                        AppliedChangesDict.Remove(nPotentialChangeNumber);
                }
                ChangesToUndo.Clear();
            }

            DisableDriveControl();
            StopUpdateThread();
        }
        /// <summary>
        /// If a session is open, it commands Stop with a zero reference before StopDriveControl,
        /// showing a wait cursor meanwhile.
        /// </summary>
        private void DisableDriveControl()
        {
            // Disable Controls
            explanationLabel.Enabled = false;
            startBtn.Enabled = false;
            stopBtn.Enabled = false;
            referenceTextBox.Enabled = false;
            referenceUnitsLabel.Enabled = false;
            jogBtn.Enabled = false;
            jogRefTextBox.Enabled = false;
            jogReferenceUnitsLabel.Enabled = false;
            fdbckTextBox.Enabled = false;
            statusTextBox.Enabled = false;

            // Close the Drive Control Connection if it is open
            if (driveControl.ControlThreadIsRunning)
            {
                Cursor.Current = Cursors.WaitCursor;
                driveControl.DriveLogicCommand = (int)LogicCommands.Stop;
                driveControl.DriveReference = 0;
                driveControl.StopDriveControl();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// When a tab control is entered while a motor yes/no radio button holds focus, focus moves
        /// to the first control of the selected tab.
        /// </summary>
        private void DirectionTestTabControl_Enter(object sender, EventArgs e)
        {
            if (yesRadioButton.Focused || noRadioButton.Focused)
            {
                ((TabControl)sender).SelectedTab.Controls[0].Focus();
            }
        }

        /// <summary>
        /// Adds nothing before a test has started. Otherwise it adds a not-completed note if the
        /// motor answer is missing, then every stored result, then NoChangesMade if the dictionary
        /// is empty or holds only the motor answer. For example, a motor Yes alone yields
        /// DirectionTestCompleted_Arm followed by NoChangesMade.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList rv = base.GetAppliedChanges();

            if (m_bDirectionTestStarted == true)
            {
                if (!AppliedChangesDict.ContainsKey((int)AppliedChangesEnum.YesNoResult))
                    rv.Add(My.Resources.PFDC_DirectionTest_Page2.DirectionTestNotCompleted);

                foreach (string s in AppliedChangesDict.Values)
                    rv.Add(s);

                if (AppliedChangesDict.Count == 0 ||
                    (AppliedChangesDict.Count == 1 && AppliedChangesDict.ContainsKey((int)AppliedChangesEnum.YesNoResult)))
                    rv.Add(My.Resources.PFDC_DirectionTest_Page2.NoChangesMade);
            }
            return rv;
        }

        /// <summary>
        /// This page writes its parameters directly, so it reports no pending changes and
        /// ApplyChanges returns a default WriteResult.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            ArrayList rv = new ArrayList();

            return rv;
        }
        public override WriteResult ApplyChanges()
        {
            WriteResult wrResult = new WriteResult();

            return wrResult;
        }
        #endregion
        /// <summary>
        /// Runs once per showing and only with a known port. Listed parameters other than
        /// ConnectedParam that hold SpdRefA are set to Off; ConnectedParam is set to SpdRefA if it
        /// holds anything else. Parameters whose read fails are skipped. For port 2, a 75 holding 1
        /// becomes 0 and 1324 holding 0 becomes 1.
        /// </summary>
        private void SetReference()
        {
            if (m_bDidSetSpeedRef)
                return;

            if (m_nConnectedPort > 0)
            {
                int[] nTargetParams = new int[] { 70, 75, 80, 1323, 1324, 1325, 1326, 1327 };

                int nVal;
                int nRet;
                bool bUserAgreed = false;

                for (int inx = 0; inx < nTargetParams.Length; inx++)
                {
                    if (nTargetParams[inx] != ConnectedParam)
                    {
                        nRet = DeviceAccessObj.GetParameterValue(portNumber, nTargetParams[inx], out nVal);
                        if (nRet == 0 && nVal == (int)OutputLocation.SpdRefA)
                        {
                            // Confirmation is asked once, before the first change. A No breaks out
                            // of the loop, leaving later parameters untouched, yet the method
                            // still marks itself done for this showing.
                            if (!bUserAgreed)
                            {
                                if (MessageBox.Show(string.Format(My.Resources.PFDC_DirectionTest_Page2.SpeedReferenceMessage,
                                    Wizard.GetCachedParameter(portNumber, 44).pi.strName,
                                    m_nConnectedPort), My.Resources.PFDC_DirectionTest_Page2.SpeedReferenceTitle,
                                         MessageBoxButtons.YesNo) != DialogResult.Yes)
                                    break;

                                bUserAgreed = true;

                            }

                            // The old value is saved before the write so OnPageUnshow can restore
                            // it.
                            ChangesToUndo[nTargetParams[inx]] = nVal;
                            Wizard.WriteInternalValueToParameter((int)OutputLocation.Off, nTargetParams[inx], portNumber, false);
                        }
                    }
                    else
                    {
                        nRet = DeviceAccessObj.GetParameterValue(portNumber, nTargetParams[inx], out nVal);

                        if (nRet == 0 && nVal != (int)OutputLocation.SpdRefA)
                        {
                            if (!bUserAgreed)
                            {
                                if (MessageBox.Show(string.Format(My.Resources.PFDC_DirectionTest_Page2.SpeedReferenceMessage,
                                    Wizard.GetCachedParameter(portNumber, 44).pi.strName,
                                    m_nConnectedPort), My.Resources.PFDC_DirectionTest_Page2.SpeedReferenceTitle,
                                         MessageBoxButtons.YesNo) != DialogResult.Yes)
                                    break;

                                bUserAgreed = true;

                            }

                            ChangesToUndo[nTargetParams[inx]] = nVal;
                            Wizard.WriteInternalValueToParameter((int)OutputLocation.SpdRefA, nTargetParams[inx], portNumber, false);
                        }
                    }
                }
            }
            m_bDidSetSpeedRef = true;
        }

        /// <summary>
        /// Runs once per showing. If parameter 469 reads 1 it is saved and set to 0. If the
        /// feedback is not Armature, parameter 414 is saved and set to Armature, and the flag is
        /// updated at once so the status handler keeps Start and Jog enabled while the drive runs.
        /// </summary>
        private void SetRequisiteParameters()
        {
            if (m_bDidSetReqParam)
                return;

            int NPort = 469;
            int nVal = Wizard.GetCachedParameter(portNumber, NPort).InternalValue;
            if (nVal == 1)
            {
                CachedParameter cp = Wizard.GetCachedParameter(0, NPort);
                ChangesToUndo[NPort] = cp.InternalValue;
                Wizard.WriteInternalValueToParameter(0, NPort, portNumber);
            }

            NPort = 414;
            if (!m_bFeedbackIsArmature)
            {
                CachedParameter cp = Wizard.GetCachedParameter(0, NPort);
                ChangesToUndo[NPort] = cp.InternalValue;
                Wizard.WriteInternalValueToParameter((int)FeedbackSelect_Table4.Armature, NPort, 0);
                m_bFeedbackIsArmature = true;
            }
            m_bDidSetReqParam = true;
        }
        #region Drive control events

        /// <summary>
        /// Only the left mouse button, or Space with no modifiers in the key overload, starts the
        /// drive.
        /// </summary>
        private void StartDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StartDown();
            }
        }

        private void StartDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && e.Modifiers == Keys.None)
            {
                StartDown();
            }
        }

        /// <summary>
        /// Parameters are adjusted before the run command is sent, then Forward|Start (0x12) is
        /// written and the current reference text pushed. The motor result panel is enabled so the
        /// user can answer.
        /// </summary>
        private void StartDown()
        {
            m_bDirectionTestStarted = true;

            SetRequisiteParameters();
            SetReference();

            driveControl.DriveLogicCommand = (int)LogicCommands.Forward |
                                             (int)LogicCommands.Start;
            driveControl.SetDriveReferenceText(referenceTextBox.Text);
            MotorTestResultsPanel.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
        }

        private void StartUp(object sender, KeyEventArgs e)
        {
            StartUp();
        }

        private void StartUp(object sender, MouseEventArgs e)
        {
            StartUp();
        }

        /// <summary>
        /// Release writes ClearCommand, so the Start bits stay in the command word only while the
        /// button is held.
        /// </summary>
        private void StartUp()
        {
            driveControl.DriveLogicCommand = (int)LogicCommands.ClearCommand;
        }

        private void StopDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StopDown();
            }
        }

        private void StopDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && e.Modifiers == Keys.None)
            {
                StopDown();
            }
        }

        /// <summary>
        /// Writes Stop|ClearFault (0x9); StopTheDrive also calls this to simulate a press.
        /// </summary>
        private void StopDown()
        {
            driveControl.DriveLogicCommand = (int)LogicCommands.Stop |
                                             (int)LogicCommands.ClearFault;
        }

        private void StopUp(object sender, KeyEventArgs e)
        {
            StopUp();
        }

        private void StopUp(object sender, MouseEventArgs e)
        {
            StopUp();
        }

        private void StopUp()
        {
            driveControl.DriveLogicCommand = (int)LogicCommands.ClearCommand;
        }

        private void JogDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                JogDown();
            }
        }

        private void JogDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && e.Modifiers == Keys.None)
            {
                JogDown();
            }
        }

        /// <summary>
        /// Unlike StartDown, this does not call SetReference. It writes Forward|Jog (0x14); the jog
        /// reference used is the value jogRefTextBox writes to parameter 266.
        /// </summary>
        private void JogDown()
        {
            m_bDirectionTestStarted = true;

            SetRequisiteParameters();

            driveControl.DriveLogicCommand = (int)LogicCommands.Forward |
                                             (int)LogicCommands.Jog;
            MotorTestResultsPanel.Enabled = true;
            motorDirectionQuestionLabel.Enabled = true;
        }

        private void JogUp(object sender, KeyEventArgs e)
        {
            JogUp();
        }

        private void JogUp(object sender, MouseEventArgs e)
        {
            JogUp();
        }

        /// <summary>
        /// Clearing the command on release means jogging lasts only while the button or Space is
        /// held.
        /// </summary>
        private void JogUp()
        {
            driveControl.DriveLogicCommand = (int)LogicCommands.ClearCommand;
        }

        /// <summary>
        /// Shows the communication-loss message and disables the drive controls; the flag is reset
        /// in finally even if either step throws.
        /// </summary>
        void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            if (m_bShowingError)
                return;

            m_bShowingError = true;
            try
            {
                MessageBox.Show(My.Resources.PFDC_DirectionTest_Page2.CommLossMessage, My.Resources.PFDC_DirectionTest_Page2.ControlErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DisableDriveControl();
            }
            finally
            {
                m_bShowingError = false;
            }
        }

        /// <summary>
        /// Ignored while hidden. Start and Jog are disabled when Faulted is set, or when Active is
        /// set and the feedback is not Armature; Active with Armature leaves them enabled. The
        /// status text comes from the event only when a device status read succeeds, otherwise
        /// LostComm is shown.
        /// </summary>
        void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
        {
            if (Visible == false)
                return;

            fdbckTextBox.Text = e.DriveFeedbackText;

            if (((driveControl.DriveLogicStatus & (int)StatusResults.Faulted) != 0) ||
                 ((driveControl.DriveLogicStatus & (int)StatusResults.Active) != 0 &&
                 !m_bFeedbackIsArmature))
            {
                jogBtn.Enabled = false;
                startBtn.Enabled = false;
            }
            else
            {
                jogBtn.Enabled = true;
                startBtn.Enabled = true;
            }
            string sStatus = "";
            if (DeviceAccessObj.GetDeviceStatusText(portNumber, out sStatus) == 0)
                statusTextBox.Text = e.DriveLogicStatusText.Trim();
            else
                statusTextBox.Text = My.Resources.PFDC_DirectionTest_Page2.LostComm;
        }

        /// <summary>
        /// Ignored before the page has a wizard. The error is set when SetDriveReferenceText
        /// returns true and cleared when it returns false.
        /// </summary>
        private void referenceTextBox_TextChanged(object sender, EventArgs e)
        {
            if (Wizard == null)
                return;

            if (driveControl.SetDriveReferenceText(referenceTextBox.Text))
                Wizard.WizardErrorProvider.SetError(referenceTextBox, My.Resources.PFDC_DirectionTest_Page2.NonLegalRefValue);
            else
                Wizard.WizardErrorProvider.SetError(referenceTextBox, "");

        }

        /// <summary>
        /// Writes parameter 266 on each text change, but only after the page has loaded and a
        /// device object exists.
        /// </summary>
        private void jogRefTextBox_TextChanged(object sender, EventArgs e)
        {
            if (DeviceAccessObj != null && WizardPageLoaded)
                jogRefTextBox.WriteToParameter();
        }

        /// <summary>
        /// CheckedChanged fires on both check and uncheck; only the checked state is handled, here
        /// and in the other five radio handlers.
        /// </summary>
        private void yesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (yesRadioButton.Checked)
            {
                YesRadioButtonHandler();
            }
        }

        /// <summary>
        /// A motor Yes stores the armature completion text and enables both feedback result panels,
        /// so the encoder and tach questions can be answered only after the motor passed.
        /// </summary>
        private void YesRadioButtonHandler()
        {
            completedPicture.Visible = true;
            completedLabel.Text = My.Resources.PFDC_DirectionTest_Page2.TestPassed;

            AppliedChangesDict[(int)AppliedChangesEnum.YesNoResult] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestCompleted_Arm;

            EncoderTestResultsPanel.Enabled = true;
            DCTachResultsPanel.Enabled = true;
        }

        private void yesRadioButton_Enc_CheckedChanged(object sender, EventArgs e)
        {
            if (yesRadioButton_Enc.Checked)
            {
                YesRadioButtonHandler_Enc();
            }
        }

        /// <summary>
        /// Stores the encoder completion text under its own key, replacing any earlier No entry.
        /// </summary>
        private void YesRadioButtonHandler_Enc()
        {
            completedPicture_Enc.Visible = true;
            completedLabel_Enc.Text = My.Resources.PFDC_DirectionTest_Page2.TestPassed;

            AppliedChangesDict[(int)AppliedChangesEnum.YesNoResult_Enc] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestCompleted_Enc;
        }

        private void yesRadioButton_DCTach_CheckedChanged(object sender, EventArgs e)
        {
            if (yesRadioButton_DCTach.Checked)
            {
                YesRadioButtonHandler_DCTach();
            }
        }

        /// <summary>
        /// Stores the DC tach completion text under its own key, replacing any earlier No entry.
        /// </summary>
        private void YesRadioButtonHandler_DCTach()
        {
            completedPicture_DCTach.Visible = true;
            completedLabel_DCTach.Text = My.Resources.PFDC_DirectionTest_Page2.TestPassed;

            AppliedChangesDict[(int)AppliedChangesEnum.YesNoResult_DCTach] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestCompleted_DCTach;
        }

        private void noRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (noRadioButton.Checked)
            {
                NoRadioButtonHandler();
            }
        }

        /// <summary>
        /// A motor No shows the wiring message, then stores the wiring text under the motor key,
        /// replacing an earlier Yes. Unlike Yes, it leaves the feedback panels as they are.
        /// </summary>
        private void NoRadioButtonHandler()
        {
            completedPicture.Visible = false;
            completedLabel.Text = My.Resources.PFDC_DirectionTest_Page2.TestFailed;
            string sWireComplete = My.Resources.PFDC_DirectionTest_Page2.DirectionTestWire;
            MessageBox.Show(My.Resources.PFDC_DirectionTest_Page2.WireMessage, My.Resources.PFDC_DirectionTest_Page2.WireTitle);
            AppliedChangesDict[(int)AppliedChangesEnum.YesNoResult] = sWireComplete;
        }

        private void noRadioButton_Enc_CheckedChanged(object sender, EventArgs e)
        {
            if (noRadioButton_Enc.Checked)
            {
                NoRadioButtonHandler_Enc();
            }
        }

        /// <summary>
        /// An encoder No shows its wiring message and stores the encoder wiring text, replacing an
        /// earlier Yes entry.
        /// </summary>
        private void NoRadioButtonHandler_Enc()
        {
            completedPicture_Enc.Visible = false;
            completedLabel_Enc.Text = My.Resources.PFDC_DirectionTest_Page2.TestFailed;
            string sWireComplete = My.Resources.PFDC_DirectionTest_Page2.DirectionTestWire_Enc;
            MessageBox.Show(My.Resources.PFDC_DirectionTest_Page2.WireMessage_Enc, My.Resources.PFDC_DirectionTest_Page2.WireTitle);
            AppliedChangesDict[(int)AppliedChangesEnum.YesNoResult_Enc] = sWireComplete;
        }

        private void noRadioButton_DCTach_CheckedChanged(object sender, EventArgs e)
        {
            if (noRadioButton_DCTach.Checked)
            {
                NoRadioButtonHandler_DCTach();
            }
        }

        /// <summary>
        /// A DC tach No shows its wiring message and stores the tach wiring text, replacing an
        /// earlier Yes entry.
        /// </summary>
        private void NoRadioButtonHandler_DCTach()
        {
            completedPicture_DCTach.Visible = false;
            completedLabel_DCTach.Text = My.Resources.PFDC_DirectionTest_Page2.TestFailed;
            string sWireComplete = My.Resources.PFDC_DirectionTest_Page2.DirectionTestWire_DCTach;
            MessageBox.Show(My.Resources.PFDC_DirectionTest_Page2.WireMessage_DCTach, My.Resources.PFDC_DirectionTest_Page2.WireTitle);
            AppliedChangesDict[(int)AppliedChangesEnum.YesNoResult_DCTach] = sWireComplete;
        }

        #endregion

        #region Update thread

        /// <summary>
        /// Stops any running poller first, so only one thread refreshes at a time. The parameter
        /// number is passed as the thread's start argument.
        /// </summary>
        protected void StartUpdateThread(int parameter)
        {
            // ensure the polling has stopped
            if (m_UpdateThread != null)
                StopUpdateThread();

            bKeepThreadRunning = true;
            m_UpdateThread = new System.Threading.Thread(UpdateThreadFunc);
            m_UpdateThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            m_UpdateThread.Start(parameter);
        }
        /// <summary>
        /// Clears the loop flag, waits up to 1000 ms for the thread to end, and calls Abort if it
        /// is still alive; exceptions from these steps are swallowed.
        /// </summary>
        protected void StopUpdateThread()
        {
            if (m_UpdateThread == null)
                return;

            bKeepThreadRunning = false;
            try
            {
                if (m_UpdateThread.IsAlive && !m_UpdateThread.Join(1000))
                    m_UpdateThread.Abort();

                m_UpdateThread = null;
            }
            catch
            {
                // don't care
            }
        }
        /// <summary>
        /// nPort holds the parameter number passed in, such as 420. The do-while refreshes it at
        /// least once, then every 500 ms until the flag clears.
        /// </summary>
        protected void UpdateThreadFunc(object parameter)
        {
            int nPort = (int)parameter;
            do
            {
                Wizard.GetCachedParameter(portNumber, nPort).RefreshValue();
                System.Threading.Thread.Sleep(500);
            }
            while (bKeepThreadRunning);
        }
        #endregion

        /// <summary>
        /// Chooses by parameter 414. The active feedback's entry gets the wiring text for No, the
        /// completion text for Yes, or not-completed if neither is checked, and the other entry
        /// gets NoWireHere; Armature or any other value sets both to NoWireHere. It reads the radio
        /// buttons, not AppliedChangesDict.
        /// </summary>
        public override void GetCircuitBoardWiring(ref Dictionary<PFDC_WizardPage.CircuitBoardChanges, string> Wirings)
        {
            switch ((FeedbackSelect_Table4)Wizard.GetCachedParameter(0, 414).InternalValue)
            {
                case FeedbackSelect_Table4.EncoderA:
                    if (noRadioButton_Enc.Checked == true)
                    {
                        Wirings[CircuitBoardChanges.EncoderWires] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestWire_Enc;
                    }
                    else if (yesRadioButton_Enc.Checked == true)
                    {
                        Wirings[CircuitBoardChanges.EncoderWires] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestCompleted_Enc;
                    }
                    else
                    {
                        Wirings[CircuitBoardChanges.EncoderWires] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestNotCompleted_CB;
                    }
                    Wirings[CircuitBoardChanges.DC_TachWires] = My.Resources.PFDC_DirectionTest_Page2.NoWireHere;
                    break;
                case FeedbackSelect_Table4.DCTach:
                    if (noRadioButton_DCTach.Checked == true)
                    {
                        Wirings[CircuitBoardChanges.DC_TachWires] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestWire_DCTach;
                    }
                    else if (yesRadioButton_DCTach.Checked == true)
                    {
                        Wirings[CircuitBoardChanges.DC_TachWires] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestCompleted_DCTach;
                    }
                    else
                    {
                        Wirings[CircuitBoardChanges.DC_TachWires] = My.Resources.PFDC_DirectionTest_Page2.DirectionTestNotCompleted_CB;
                    }
                    Wirings[CircuitBoardChanges.EncoderWires] = My.Resources.PFDC_DirectionTest_Page2.NoWireHere;
                    break;
                default:
                    Wirings[CircuitBoardChanges.DC_TachWires] = My.Resources.PFDC_DirectionTest_Page2.NoWireHere;
                    Wirings[CircuitBoardChanges.EncoderWires] = My.Resources.PFDC_DirectionTest_Page2.NoWireHere;
                    break;
            }
        }

    }
}
