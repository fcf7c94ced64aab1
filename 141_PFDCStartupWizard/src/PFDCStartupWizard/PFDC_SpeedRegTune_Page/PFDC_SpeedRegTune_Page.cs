/*
 * Runs a drive speed-regulator self-tune from a wizard page and shows the tuned inertia, friction,
 * Kp and Ki values. On show, or when pending cached writes change, UpdateAbleToRun decides whether
 * tuning is allowed. If it is, StartPrepForTune starts the drive-control link and a worker thread.
 * The Go button sets CurrentStepInTuning and opens a cancel dialog. The worker then steps the tune
 * state machine each time a drive status message sets m_WaitForUpdate, or after a 2-second
 * timeout. It finally records results in AppliedChangesDict, which GetAppliedChanges reports to
 * the wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using ZenmeTro;
using RADrvWizardControls;

namespace PFDCStartupWizard.PFDC_SpeedRegTune_Page
{
	/// <summary>
	/// Wizard page whose UI thread and tuning worker thread share CurrentStepInTuning, TuneResult
	/// and m_WaitForUpdate; the worker reaches UI controls only through
	/// StopTuneDlg.EditControlMember or Invoke, apart from a few direct reads and writes.
	/// </summary>
	public class PFDC_SpeedRegTune_Page : PFDC_WizardPage
	{
		//CONSTANTS
		protected enum LogicCommands//Logic Bit
		{
			/// <summary>
			/// Written after every command pulse so the drive sees a rising edge for the next
			/// command.
			/// </summary>
			ClearCommand = 0x0000,
			Stop = 0x0001,
			Start = 0x0002,
			Jog = 0x0004,
			ClearFault = 0x0008,
			/// <summary>
			/// Combined with Start in StartDrive: 0x0002 + 0x0010 = 0x0012.
			/// </summary>
			Forward = 0x0010,
			Reverse = 0x0020
		}
		protected enum StatusResults//Status Bit
		{
			Ready = 0x0001,
			/// <summary>
			/// The only status bit the steps poll to decide whether the drive has stopped (bit
			/// clear) or is still running.
			/// </summary>
			Active = 0x0002,
			CommandedDir = 0x0004,
			ActualDir = 0x0008,
			Accelerating = 0x0010,
			Decelerating = 0x0020,
			Alarm = 0x0040,
			/// <summary>
			/// Checked while waiting for the tune; if set, the tune ends with DriveFault.
			/// </summary>
			Faulted = 0x0080,
			AtSpeed = 0x0100
		}
		protected enum AppliedChangesEnum
		{
			/// <summary>
			/// Negative keys cannot collide with the per-parameter keys (parameter number * 10 +
			/// index) that step 5 stores in AppliedChangesDict.
			/// </summary>
			TuneResult = -1,
			PagesWroteValues = -2
		}
		protected enum TuningSteps
		{
			NoTuning = 0,
			FirstStep = 1,
			/// <summary>
			/// Same value as FirstStep; either name means "waiting for the drive to stop before
			/// tuning".
			/// </summary>
			_1_StopDrive = 1,
			_2_SetTuneParams_StartDrive = 2,
			_3_WaitForTuneParamReset = 3,
			_4_EnsureDriveIsStopped = 4,
			_5_UpdateAllInfo = 5,
			/// <summary>
			/// Never assigned here; its switch case does nothing.
			/// </summary>
			AfterLastStep = 6
		}
		protected enum TuningResults
		{
			TuningSuccess = 0,
			UserCancel = 1,
			DriveFault = 2,
			ControlError = 3
		}

		//MEMBERS
		private Dictionary<Int32, String> AppliedChangesDict = new Dictionary<int, string>();
		/// <summary>
		/// Set only by UpdateAbleToRun; it gates the Go button and StartPrepForTune.
		/// </summary>
		private Boolean m_bAbleToTune;
		/// <summary>
		/// Loop condition of the worker thread; clearing it, then setting m_WaitForUpdate, lets the
		/// loop exit within one pass.
		/// </summary>
		protected Boolean m_bKeepThreadRunning = true;
		/// <summary>
		/// Set by drive status messages and by stop paths, and reset at the end of each worker
		/// pass, so each pass waits for fresh drive status or for the 2-second timeout.
		/// </summary>
		protected ManualResetEvent m_WaitForUpdate = new ManualResetEvent(false);
		/// <summary>
		/// Drive parameter that starts the tune when written to 1; step 3 treats a read-back of 0
		/// as tuning finished. Every exit path writes it back to 0.
		/// </summary>
		private const Int32 TuningParam = 1027;
		/// <summary>
		/// Once true, GetAppliedChanges adds the tune results to the wizard's change list.
		/// </summary>
		private Boolean m_bTuningStarted;
		protected CancelWaitDialog StopTuneDlg;
		protected ProgressBar ProgressMarquee;
		/// <summary>
		/// Step added to the progress bar on each worker pass; it is +1 while filling and -1 while
		/// emptying.
		/// </summary>
		private Int32 ProgressMove = 1;
		protected Label TuningStepLabel;
		protected TextBox StatusTextBox;
		protected TextBox SpeedTextBox;
		protected Thread m_Thread;
		protected TuningSteps CurrentStepInTuning;
		protected TuningResults TuneResult;
		/// <summary>
		/// Re-entrancy guard so a burst of control errors shows only one message box at a time.
		/// </summary>
		private Boolean m_bShowingError;
		/// <summary>
		/// Count of consecutive 2-second waits that timed out during a tune; a second consecutive
		/// timeout aborts the tune with ControlError.
		/// </summary>
		private Int32 m_nWaitsFailed;
		private delegate void noArgDel();

		#region Designer generated code

		private IContainer components;
		protected RichTextBox DetectsText;
		internal Label Label1;
		protected RichTextBox FreeRotationText;
		protected RichTextBox ConfigRotationText;
		protected Label SelfTuneDirLabel;
		/// <summary>
		/// Bound to parameter 1029; UpdateAbleToRun lets pending writes to this parameter through
		/// because the Go button writes it itself.
		/// </summary>
		private ParameterComboBox SelfTuneDirComboBox;
		protected RichTextBox SelfTuneCurrentText;
		protected Label SelfTuneCurrentLabel;
		/// <summary>
		/// Bound to parameter 1048; like the direction combo box, its pending writes do not block
		/// tuning.
		/// </summary>
		private ParameterTextBox SelfTuneCurrentTextBox;
		private Button SelfTuneButton;
		protected Label SelfTuneLabel;
		protected RichTextBox CompletedTestsText;
		protected Label Label3;
		protected Label InertiaLabel;
		protected Label FrictionLabel;
		protected Label KpSpeelLabel;
		protected Label KiSpeedLabel;
		private ParameterTextBox InertiaTextBox;
		private ParameterTextBox FrictionTextBox;
		private ParameterTextBox KpSpeedTextBox;
		private ParameterTextBox KiSpeedTextBox;
		private TableLayoutPanel TuneValuesTable;
		internal Label infoLabel;
		protected DriveControl driveControl;
		protected Panel checkPanel;
		protected Label staticcompletedLabel;
		protected PictureBox staticcompletedPicture;
		private TabControl ResultsTabControl;
		private TabPage tabPage1;
		private TabPage tabPage2;
		/// <summary>
		/// Shows parameter 1403, the same value UpdateAbleToRun reads to detect start inhibits;
		/// only the checked entries are kept.
		/// </summary>
		private ParameterListView StartInhibitsListView;
		private Label label5;
		protected RichTextBox RichTextBox1;
		protected Label label6;
		protected Label SelfTuneCurrentUnitsLabel;
		private Label label7;
		//'NOTE: The following procedure is required by the Windows Form Designer
		//'It can be modified using the Windows Form Designer.  
		//'Do not modify it using the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDC_SpeedRegTune_Page));
			this.DetectsText = new System.Windows.Forms.RichTextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.FreeRotationText = new System.Windows.Forms.RichTextBox();
			this.ConfigRotationText = new System.Windows.Forms.RichTextBox();
			this.SelfTuneDirLabel = new System.Windows.Forms.Label();
			this.SelfTuneDirComboBox = new RADrvWizardControls.ParameterComboBox();
			this.SelfTuneCurrentText = new System.Windows.Forms.RichTextBox();
			this.SelfTuneCurrentLabel = new System.Windows.Forms.Label();
			this.SelfTuneCurrentTextBox = new RADrvWizardControls.ParameterTextBox();
			this.SelfTuneButton = new System.Windows.Forms.Button();
			this.SelfTuneLabel = new System.Windows.Forms.Label();
			this.CompletedTestsText = new System.Windows.Forms.RichTextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.InertiaLabel = new System.Windows.Forms.Label();
			this.FrictionLabel = new System.Windows.Forms.Label();
			this.KpSpeelLabel = new System.Windows.Forms.Label();
			this.KiSpeedLabel = new System.Windows.Forms.Label();
			this.InertiaTextBox = new RADrvWizardControls.ParameterTextBox();
			this.FrictionTextBox = new RADrvWizardControls.ParameterTextBox();
			this.KpSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.KiSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.TuneValuesTable = new System.Windows.Forms.TableLayoutPanel();
			this.infoLabel = new System.Windows.Forms.Label();
			this.driveControl = new RADrvWizardControls.DriveControl();
			this.checkPanel = new System.Windows.Forms.Panel();
			this.staticcompletedLabel = new System.Windows.Forms.Label();
			this.staticcompletedPicture = new System.Windows.Forms.PictureBox();
			this.ResultsTabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.label7 = new System.Windows.Forms.Label();
			this.StartInhibitsListView = new RADrvWizardControls.ParameterListView();
			this.label5 = new System.Windows.Forms.Label();
			this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.SelfTuneCurrentUnitsLabel = new System.Windows.Forms.Label();
			this.TuneValuesTable.SuspendLayout();
			this.checkPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.staticcompletedPicture)).BeginInit();
			this.ResultsTabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			//
			//DetectsText
			//
			resources.ApplyResources(this.DetectsText, "DetectsText");
			this.DetectsText.BackColor = System.Drawing.SystemColors.Control;
			this.DetectsText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.DetectsText.Name = "DetectsText";
			this.DetectsText.ReadOnly = true;
			//
			//Label1
			//
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			//
			//FreeRotationText
			//
			resources.ApplyResources(this.FreeRotationText, "FreeRotationText");
			this.FreeRotationText.BackColor = System.Drawing.SystemColors.Control;
			this.FreeRotationText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.FreeRotationText.Name = "FreeRotationText";
			this.FreeRotationText.ReadOnly = true;
			//
			//ConfigRotationText
			//
			this.ConfigRotationText.BackColor = System.Drawing.SystemColors.Control;
			this.ConfigRotationText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.ConfigRotationText, "ConfigRotationText");
			this.ConfigRotationText.Name = "ConfigRotationText";
			this.ConfigRotationText.ReadOnly = true;
			//
			//SelfTuneDirLabel
			//
			resources.ApplyResources(this.SelfTuneDirLabel, "SelfTuneDirLabel");
			this.SelfTuneDirLabel.Name = "SelfTuneDirLabel";
			//
			//SelfTuneDirComboBox
			//
			this.SelfTuneDirComboBox.AllowReserved = false;
			this.SelfTuneDirComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SelfTuneDirComboBox.FormattingEnabled = true;
			this.SelfTuneDirComboBox.HideReserved = true;
			this.SelfTuneDirComboBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.SelfTuneDirComboBox, "SelfTuneDirComboBox");
			this.SelfTuneDirComboBox.Name = "SelfTuneDirComboBox";
			this.SelfTuneDirComboBox.ParameterID = new ZenmeTro.ParameterID(0, 1029, ZenmeTro.ParameterType.RealParameter);
			this.SelfTuneDirComboBox.ParameterNumber = 1029;
			this.SelfTuneDirComboBox.PortNumber = 0;
			this.SelfTuneDirComboBox.SelectedEnum = -1;
			//
			//SelfTuneCurrentText
			//
			this.SelfTuneCurrentText.BackColor = System.Drawing.SystemColors.Control;
			this.SelfTuneCurrentText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.SelfTuneCurrentText, "SelfTuneCurrentText");
			this.SelfTuneCurrentText.Name = "SelfTuneCurrentText";
			this.SelfTuneCurrentText.ReadOnly = true;
			//
			//SelfTuneCurrentLabel
			//
			resources.ApplyResources(this.SelfTuneCurrentLabel, "SelfTuneCurrentLabel");
			this.SelfTuneCurrentLabel.Name = "SelfTuneCurrentLabel";
			//
			//SelfTuneCurrentTextBox
			//
			this.SelfTuneCurrentTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.SelfTuneCurrentTextBox, "SelfTuneCurrentTextBox");
			this.SelfTuneCurrentTextBox.Name = "SelfTuneCurrentTextBox";
			this.SelfTuneCurrentTextBox.OverrideParameterBounds = false;
			this.SelfTuneCurrentTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1048, ZenmeTro.ParameterType.RealParameter);
			this.SelfTuneCurrentTextBox.ParameterNumber = 1048;
			this.SelfTuneCurrentTextBox.PortNumber = 0;
			this.SelfTuneCurrentTextBox.UserEngMaxValue = "0";
			this.SelfTuneCurrentTextBox.UserEngMinValue = "0";
			this.SelfTuneCurrentTextBox.UserInternalMaxValue = 0;
			this.SelfTuneCurrentTextBox.UserInternalMinValue = 0;
			//
			//SelfTuneButton
			//
			resources.ApplyResources(this.SelfTuneButton, "SelfTuneButton");
			this.SelfTuneButton.Name = "SelfTuneButton";
			this.SelfTuneButton.UseVisualStyleBackColor = true;
			this.SelfTuneButton.Click += this.SelfTuneButton_Click;
			//
			//SelfTuneLabel
			//
			resources.ApplyResources(this.SelfTuneLabel, "SelfTuneLabel");
			this.SelfTuneLabel.Name = "SelfTuneLabel";
			//
			//CompletedTestsText
			//
			resources.ApplyResources(this.CompletedTestsText, "CompletedTestsText");
			this.CompletedTestsText.BackColor = System.Drawing.SystemColors.Control;
			this.CompletedTestsText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CompletedTestsText.Name = "CompletedTestsText";
			this.CompletedTestsText.ReadOnly = true;
			//
			//Label3
			//
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Name = "Label3";
			//
			//InertiaLabel
			//
			resources.ApplyResources(this.InertiaLabel, "InertiaLabel");
			this.InertiaLabel.Name = "InertiaLabel";
			//
			//FrictionLabel
			//
			resources.ApplyResources(this.FrictionLabel, "FrictionLabel");
			this.FrictionLabel.Name = "FrictionLabel";
			//
			//KpSpeelLabel
			//
			resources.ApplyResources(this.KpSpeelLabel, "KpSpeelLabel");
			this.KpSpeelLabel.Name = "KpSpeelLabel";
			//
			//KiSpeedLabel
			//
			resources.ApplyResources(this.KiSpeedLabel, "KiSpeedLabel");
			this.KiSpeedLabel.Name = "KiSpeedLabel";
			//
			//InertiaTextBox
			//
			resources.ApplyResources(this.InertiaTextBox, "InertiaTextBox");
			this.InertiaTextBox.KeepFocusWhenInvalid = false;
			this.InertiaTextBox.Name = "InertiaTextBox";
			this.InertiaTextBox.OverrideParameterBounds = false;
			this.InertiaTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1014, ZenmeTro.ParameterType.RealParameter);
			this.InertiaTextBox.ParameterNumber = 1014;
			this.InertiaTextBox.PortNumber = 0;
			this.InertiaTextBox.UserEngMaxValue = "0";
			this.InertiaTextBox.UserEngMinValue = "0";
			this.InertiaTextBox.UserInternalMaxValue = 0;
			this.InertiaTextBox.UserInternalMinValue = 0;
			//
			//FrictionTextBox
			//
			resources.ApplyResources(this.FrictionTextBox, "FrictionTextBox");
			this.FrictionTextBox.KeepFocusWhenInvalid = false;
			this.FrictionTextBox.Name = "FrictionTextBox";
			this.FrictionTextBox.OverrideParameterBounds = false;
			this.FrictionTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1015, ZenmeTro.ParameterType.RealParameter);
			this.FrictionTextBox.ParameterNumber = 1015;
			this.FrictionTextBox.PortNumber = 0;
			this.FrictionTextBox.UserEngMaxValue = "0";
			this.FrictionTextBox.UserEngMinValue = "0";
			this.FrictionTextBox.UserInternalMaxValue = 0;
			this.FrictionTextBox.UserInternalMinValue = 0;
			//
			//KpSpeedTextBox
			//
			resources.ApplyResources(this.KpSpeedTextBox, "KpSpeedTextBox");
			this.KpSpeedTextBox.KeepFocusWhenInvalid = false;
			this.KpSpeedTextBox.Name = "KpSpeedTextBox";
			this.KpSpeedTextBox.OverrideParameterBounds = false;
			this.KpSpeedTextBox.ParameterID = new ZenmeTro.ParameterID(0, 87, ZenmeTro.ParameterType.RealParameter);
			this.KpSpeedTextBox.ParameterNumber = 87;
			this.KpSpeedTextBox.PortNumber = 0;
			this.KpSpeedTextBox.UserEngMaxValue = "0";
			this.KpSpeedTextBox.UserEngMinValue = "0";
			this.KpSpeedTextBox.UserInternalMaxValue = 0;
			this.KpSpeedTextBox.UserInternalMinValue = 0;
			//
			//KiSpeedTextBox
			//
			resources.ApplyResources(this.KiSpeedTextBox, "KiSpeedTextBox");
			this.KiSpeedTextBox.KeepFocusWhenInvalid = false;
			this.KiSpeedTextBox.Name = "KiSpeedTextBox";
			this.KiSpeedTextBox.OverrideParameterBounds = false;
			this.KiSpeedTextBox.ParameterID = new ZenmeTro.ParameterID(0, 88, ZenmeTro.ParameterType.RealParameter);
			this.KiSpeedTextBox.ParameterNumber = 88;
			this.KiSpeedTextBox.PortNumber = 0;
			this.KiSpeedTextBox.UserEngMaxValue = "0";
			this.KiSpeedTextBox.UserEngMinValue = "0";
			this.KiSpeedTextBox.UserInternalMaxValue = 0;
			this.KiSpeedTextBox.UserInternalMinValue = 0;
			//
			//TuneValuesTable
			//
			resources.ApplyResources(this.TuneValuesTable, "TuneValuesTable");
			this.TuneValuesTable.Controls.Add(this.InertiaTextBox, 1, 0);
			this.TuneValuesTable.Controls.Add(this.FrictionLabel, 0, 1);
			this.TuneValuesTable.Controls.Add(this.KiSpeedLabel, 2, 1);
			this.TuneValuesTable.Controls.Add(this.InertiaLabel, 0, 0);
			this.TuneValuesTable.Controls.Add(this.KpSpeelLabel, 2, 0);
			this.TuneValuesTable.Controls.Add(this.FrictionTextBox, 1, 1);
			this.TuneValuesTable.Controls.Add(this.KpSpeedTextBox, 3, 0);
			this.TuneValuesTable.Controls.Add(this.KiSpeedTextBox, 3, 1);
			this.TuneValuesTable.Name = "TuneValuesTable";
			//
			//infoLabel
			//
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.infoLabel.Name = "infoLabel";
			//
			//driveControl
			//
			this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.driveControl.DriveLogicCommand = 0;
			resources.ApplyResources(this.driveControl, "driveControl");
			this.driveControl.Name = "driveControl";
			this.driveControl.ReceivedStatusMessage += this.driveControl_ReceivedStatusMessage;
			this.driveControl.ReceivedErrorMessage += this.driveControl_ReceivedErrorMessage;
			//
			//checkPanel
			//
			this.checkPanel.Controls.Add(this.staticcompletedLabel);
			this.checkPanel.Controls.Add(this.staticcompletedPicture);
			resources.ApplyResources(this.checkPanel, "checkPanel");
			this.checkPanel.Name = "checkPanel";
			//
			//staticcompletedLabel
			//
			resources.ApplyResources(this.staticcompletedLabel, "staticcompletedLabel");
			this.staticcompletedLabel.Name = "staticcompletedLabel";
			//
			//staticcompletedPicture
			//
			resources.ApplyResources(this.staticcompletedPicture, "staticcompletedPicture");
			this.staticcompletedPicture.Name = "staticcompletedPicture";
			this.staticcompletedPicture.TabStop = false;
			//
			//ResultsTabControl
			//
			resources.ApplyResources(this.ResultsTabControl, "ResultsTabControl");
			this.ResultsTabControl.Controls.Add(this.tabPage1);
			this.ResultsTabControl.Controls.Add(this.tabPage2);
			this.ResultsTabControl.Name = "ResultsTabControl";
			this.ResultsTabControl.SelectedIndex = 0;
			this.ResultsTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			//
			//tabPage1
			//
			this.tabPage1.Controls.Add(this.TuneValuesTable);
			this.tabPage1.Controls.Add(this.CompletedTestsText);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			//
			//tabPage2
			//
			this.tabPage2.Controls.Add(this.label7);
			this.tabPage2.Controls.Add(this.StartInhibitsListView);
			this.tabPage2.Controls.Add(this.label5);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			//
			//label7
			//
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			//
			//StartInhibitsListView
			//
			this.StartInhibitsListView.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.StartInhibitsListView, "StartInhibitsListView");
			this.StartInhibitsListView.KeepFocusWhenInvalid = false;
			this.StartInhibitsListView.MultiSelect = false;
			this.StartInhibitsListView.Name = "StartInhibitsListView";
			this.StartInhibitsListView.ParameterID = new ZenmeTro.ParameterID(0, 1403, ZenmeTro.ParameterType.RealParameter);
			this.StartInhibitsListView.ParameterNumber = 1403;
			this.StartInhibitsListView.ReadOnly = true;
			this.StartInhibitsListView.UseCompatibleStateImageBehavior = false;
			//
			//label5
			//
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			//
			//RichTextBox1
			//
			resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
			this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RichTextBox1.Name = "RichTextBox1";
			this.RichTextBox1.ReadOnly = true;
			//
			//label6
			//
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			//
			//SelfTuneCurrentUnitsLabel
			//
			resources.ApplyResources(this.SelfTuneCurrentUnitsLabel, "SelfTuneCurrentUnitsLabel");
			this.SelfTuneCurrentUnitsLabel.Name = "SelfTuneCurrentUnitsLabel";
			//
			//PFDC_SpeedRegTune_Page
			//
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.SelfTuneCurrentUnitsLabel);
			this.Controls.Add(this.RichTextBox1);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.ResultsTabControl);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.driveControl);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.SelfTuneButton);
			this.Controls.Add(this.SelfTuneLabel);
			this.Controls.Add(this.SelfTuneCurrentTextBox);
			this.Controls.Add(this.SelfTuneCurrentLabel);
			this.Controls.Add(this.SelfTuneDirLabel);
			this.Controls.Add(this.SelfTuneDirComboBox);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.SelfTuneCurrentText);
			this.Controls.Add(this.ConfigRotationText);
			this.Controls.Add(this.FreeRotationText);
			this.Controls.Add(this.DetectsText);
			this.Controls.Add(this.checkPanel);
			this.Name = "PFDC_SpeedRegTune_Page";
			this.TuneValuesTable.ResumeLayout(false);
			this.TuneValuesTable.PerformLayout();
			this.checkPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.staticcompletedPicture)).EndInit();
			this.ResultsTabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		//CODE
		public PFDC_SpeedRegTune_Page() : base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Builds the cancel dialog once per load and returns the progress bar, step label, status
		/// box and speed box through out parameters, so the worker thread can update them. The bar
		/// is sized to the widest step text plus 5 pixels, so every step label fits above a bar of
		/// the same width.
		/// </summary>
		protected void SetupStopTuneDlg()
		{
			StopTuneDlg = new CancelWaitDialog(My.Resources.PFDC_SpeedRegTune_Page2.TuningText,My.Resources.PFDC_SpeedRegTune_Page2.Cancel,My.Resources.PFDC_SpeedRegTune_Page2.CancelEtc,false);
			Label infoLabo;
			StopTuneDlg.AddLabel(My.Resources.PFDC_SpeedRegTune_Page2.TuningInfo, out infoLabo);
			StopTuneDlg.AddControl<ProgressBar>(out ProgressMarquee);
			StopTuneDlg.AddLabel(My.Resources.PFDC_SpeedRegTune_Page2.Progress_StopDrive, out TuningStepLabel);
			StopTuneDlg.AddLabel_Control<TextBox>(My.Resources.PFDC_SpeedRegTune_Page2.Status, out infoLabo, out StatusTextBox);
			StopTuneDlg.AddLabel_Control<TextBox>(My.Resources.PFDC_SpeedRegTune_Page2.Speed, out infoLabo, out SpeedTextBox);
			StatusTextBox.ReadOnly = true;
			SpeedTextBox.ReadOnly = true;

			ProgressMarquee.RightToLeftLayout = true;

			Int32 MaxWidth = 0;
			MaxWidth = Math.Max(MaxWidth, TextRenderer.MeasureText(My.Resources.PFDC_SpeedRegTune_Page2.Progress_StopDrive, this.Font).Width);
			MaxWidth = Math.Max(MaxWidth, TextRenderer.MeasureText(My.Resources.PFDC_SpeedRegTune_Page2.Progress_StartDrive, this.Font).Width);
			MaxWidth = Math.Max(MaxWidth, TextRenderer.MeasureText(My.Resources.PFDC_SpeedRegTune_Page2.Progress_WaitForTune, this.Font).Width);
			MaxWidth = Math.Max(MaxWidth, TextRenderer.MeasureText(My.Resources.PFDC_SpeedRegTune_Page2.Progress_Stop2_Success, this.Font).Width);
			MaxWidth = Math.Max(MaxWidth, TextRenderer.MeasureText(My.Resources.PFDC_SpeedRegTune_Page2.Progress_Stop2_Fault, this.Font).Width);
			MaxWidth = Math.Max(MaxWidth, TextRenderer.MeasureText(My.Resources.PFDC_SpeedRegTune_Page2.Progress_UpdateInfo, this.Font).Width);
			MaxWidth = Math.Max(MaxWidth, TextRenderer.MeasureText(My.Resources.PFDC_SpeedRegTune_Page2.TuningInfo, this.Font).Width);
			MaxWidth += 5;
			ProgressMarquee.Width = MaxWidth;
		}

		//onload
		protected override void OnLoad(EventArgs e)
		{
			// Base load runs first; in the designer no drive or wizard exists, so everything after
			// the DesignMode check would fail there.
			base.OnLoad(e);

			//get out of design mode ns
			if(DesignMode)
			{
				return;
			}

			SetupStopTuneDlg();

			FreeRotationText.Rtf = My.Resources.PFDC_SpeedRegTune_Page2.FreeRotationText;

			var MotorCodeInfo = ((RADrvAPIForm)Wizard).GetCachedParameter(this.portNumber, 1013).pi;
			String MotorPagePath = Wizard.GetPage("PFDC_MotorData_Page").TreeItemText;
			
			//bSelfTune
			SelfTuneButton.Text = My.Resources.PFDC_SpeedRegTune_Page2.Go;

			// Used so the worker thread is stopped when the wizard reports this page as shown.
			Wizard.WizardPageWasUpdated += this.Wizard_WizardPageWasUpdated;

			int i;

			//SelfTuneDirComboBox
			i = SelfTuneDirComboBox.ParameterNumber;
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(SelfTuneDirLabel, "[P" +i.ToString()+ " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");

			//SelfTuneCurrentTextBox
			i = SelfTuneCurrentTextBox.ParameterNumber;
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(SelfTuneCurrentLabel, "[P" +i.ToString()+ " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");
			
			//InertiaTextBox
			i = InertiaTextBox.ParameterNumber;
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(InertiaLabel, "[P" +i.ToString()+ " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");
			
			//FrictionTextBox
			i = FrictionTextBox.ParameterNumber;
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(FrictionLabel, "[P" +i.ToString()+ " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");
			
			//KpSpeedTextBox
			i = KpSpeedTextBox.ParameterNumber;
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(KpSpeelLabel, "[P" +i.ToString()+ " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");

			//KiSpeedTextBox
			i = KiSpeedTextBox.ParameterNumber;
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(KiSpeedLabel, "[P" +i.ToString()+ " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, i).pi.strName + "]");

			((RADrvAPIForm)Wizard).CPWritesPendingChanged += this.Wizard_CPWritesPendingChanged;
		}

		/// <summary>
		/// Re-checks tuning eligibility when the set of pending cached writes changes, but only
		/// while the page is visible and no tune is running, so a running tune is never disturbed.
		/// </summary>
		void Wizard_CPWritesPendingChanged(Object sender, EventArgs e)
		{
			if((Visible)&&(CurrentStepInTuning == TuningSteps.NoTuning))
			{
				UpdateAbleToRun();
				StartPrepForTune();
			}
		}

		/// <summary>
		/// Works out m_bAbleToTune in this order: online, not read-only, no pending writes except
		/// 1029/1048, and parameter 1403 equal to zero. It then shows either the ready panel or an
		/// explanation. A negative return from IsDeviceOnline is raised as an exception with the
		/// device's last error.
		/// </summary>
		void UpdateAbleToRun()
		{
			//device status
			Boolean bOnline = false;
			if(DeviceAccessObj.IsDeviceOnline(out bOnline)<0)
			{
				throw new Exception(DeviceAccessObj.LastError);
			}
			m_bAbleToTune = bOnline;

			//read only
			m_bAbleToTune &= !DeviceAccessObj.ReadOnlyMode;

			//Pending writes
			if(((RADrvAPIForm)Wizard).CachedParameterWritesPending)
			{
				// Any pending write other than the two self-tune inputs blocks tuning, because the
				// drive would run with values that differ from the cache.
				foreach (ParameterID key in ((RADrvAPIForm)Wizard).PendingCachedParameterWrites.Keys)
				{
					if(key != SelfTuneDirComboBox.ParameterID && key != SelfTuneCurrentTextBox.ParameterID)
					{
						m_bAbleToTune = false;
						break;
					}
				}
			}

			//Start inhibits
			Boolean bStartInhibits = false;
			if(m_bAbleToTune)
			{
				// Read fresh from the drive rather than from the cache, and only when every
				// earlier check passed; a non-zero value means at least one start inhibit is
				// active.
				int inhibits = ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(this.portNumber, 1403).InternalValue;
				bStartInhibits |= (inhibits != 0);
			}
			m_bAbleToTune &= !bStartInhibits;

			//infoLabel
			infoLabel.Visible = !m_bAbleToTune;
			checkPanel.Visible = m_bAbleToTune;

			//SelfTuneButton
			SelfTuneButton.Enabled = m_bAbleToTune;

			// Tab 1 lists the inhibits and tab 0 shows the tune values.
			ResultsTabControl.SelectedIndex = (bStartInhibits)? 1 : 0;

			if(!m_bAbleToTune)
			{
				infoLabel.BringToFront();

				// Only the first failing reason is shown, checked in this order: offline,
				// read-only, pending changes, start inhibits.
				if(!bOnline)
				{
					infoLabel.Text=My.Resources.PFDC_SpeedRegTune_Page2.DriveOffline;
					return;
				}
				if(DeviceAccessObj.ReadOnlyMode)
				{
					infoLabel.Text=My.Resources.PFDC_SpeedRegTune_Page2.ReadOnlyMode;
					return;
				}
				if(((RADrvAPIForm)Wizard).CachedParameterWritesPending)
				{
					infoLabel.Text=My.Resources.PFDC_SpeedRegTune_Page2.ApplyChangesNeeded;
					return;
				}

				infoLabel.Text=My.Resources.PFDC_SpeedRegTune_Page2.StartInhibits;
				StartInhibitsListView.LoadItems();
				// Walks backwards so RemoveAt does not shift items that have not been checked yet;
				// the unchecked entries are the inactive inhibits.
				for(int i=StartInhibitsListView.Items.Count-1;i>=0;i--)
				{
					if(!StartInhibitsListView.Items[i].Checked)
					{
						StartInhibitsListView.Items.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// When this page is shown, clears the run flag and wakes any waiting worker so
		/// StopThread's join does not wait out the 2-second timeout.
		/// </summary>
		private void Wizard_WizardPageWasUpdated(Object sender, WizardPageEventArgs e)
		{
			if((e.Page == this)&&(e.Change==PageChange.Shown))
			{
				m_bKeepThreadRunning=false;
				m_WaitForUpdate.Set();
				StopThread();
			}
		}

		/// <summary>
		/// Adds the stored tune outcome and any parameter changes to the base list. When the tune
		/// changed nothing beyond its result line, "no changes made" is also added. Example: an
		/// empty dictionary, or one holding only key -1, adds the NoChangesMade text.
		/// </summary>
		public override System.Collections.ArrayList GetAppliedChanges()
		{
			System.Collections.ArrayList list = base.GetAppliedChanges();
			if(m_bTuningStarted)
			{
				foreach (String value in AppliedChangesDict.Values)
				{
					list.Add(value);
				}
				if(AppliedChangesDict.Count == 0 || (AppliedChangesDict.Count == 1 && AppliedChangesDict.ContainsKey((Int32) AppliedChangesEnum.TuneResult)))
				{
					list.Add(My.Resources.PFDC_SpeedRegTune_Page2.NoChangesMade);
				}
			}

			return (list);
		}

		/// <summary>
		/// Stops in this order: clear the loop flag, wake the worker, drop drive control (which
		/// also commands Stop and a zero reference), then join the thread.
		/// </summary>
		public override void OnWizardCancel()
		{
			base.OnWizardCancel();
			m_bKeepThreadRunning=false;
			m_WaitForUpdate.Set();
			DisableDriveControl();
			StopThread();
		}

		public override void OnPageShow()
		{
			base.OnPageShow();

			if(!DesignMode)
			{
				// With the tab control in Fixed size mode, this shrinks the tab headers so the
				// visible tab is chosen only by UpdateAbleToRun.
				ResultsTabControl.ItemSize = new Size(0,1);
			}

			UpdateAbleToRun();
			StartPrepForTune();
		}

		/// <summary>
		/// Drive control and the worker thread start only when every check passed, so an ineligible
		/// page never opens a control link.
		/// </summary>
		private void StartPrepForTune()
		{
			if(!DesignMode)
			{
				if(m_bAbleToTune)
				{
					EnableDriveControl();
					StartThread();
				}
			}
		}

		/// <summary>
		/// Does nothing if control is already running. Otherwise it clears any stale status signal,
		/// passes the device's reference and feedback info to the drive control, and starts it with
		/// reference text "5".
		/// </summary>
		private void EnableDriveControl()
		{
			if(driveControl.ControlThreadIsRunning)
			{
				return;
			}

			m_WaitForUpdate.Reset();
			StructReferenceOrFeedBackInfo refInfo;
			DeviceAccessObj.GetReferenceOrFeedBackInfo(out refInfo);
			driveControl.SetReferenceAndFeedbackInfo(refInfo);
			driveControl.SetDriveReferenceText("5");
			driveControl.StartDriveControl(DeviceAccessObj, 5);
		}

		/// <summary>
		/// Leaving the page ends drive control, forces the tuning parameter back to 0, and wakes
		/// the worker. The worker then exits because the page is no longer visible.
		/// </summary>
		public override void OnPageUnshow()
		{
			base.OnPageUnshow();
			DisableDriveControl();
			DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);
			m_WaitForUpdate.Set();
		}

		/// <summary>
		/// Resets the bar to empty and non-mirrored before each tune, so the sweep always starts
		/// from the same side.
		/// </summary>
		protected void ShowStopForm()
		{
			ProgressMarquee.RightToLeft=System.Windows.Forms.RightToLeft.No;
			ProgressMarquee.Value=0;
			StopTuneDlg.ShowForm(this);
		}

		protected void CloseStopForm()
		{
			StopTuneDlg.CloseForm();
		}

		/// <summary>
		/// Any previous worker is stopped first, so only one thread ever runs
		/// UpdateTuneStatus_Thread. The UI culture is copied so resource strings chosen on the
		/// worker match the UI language.
		/// </summary>
		protected void StartThread()
		{
			if(m_Thread != null)
			{
				StopThread();
			}
			m_bKeepThreadRunning=true;
			m_Thread=new Thread(this.UpdateTuneStatus_Thread);
			m_Thread.Name="Current_Reg_Tune";
			m_Thread.CurrentUICulture=Thread.CurrentThread.CurrentUICulture;
			m_Thread.Start();
		}

		/// <summary>
		/// Waits up to 1000 ms for the worker to leave its loop, then aborts it. Exceptions from
		/// Join or Abort are swallowed, and in that case m_Thread is not set to null.
		/// </summary>
		protected void StopThread()
		{
			if(m_Thread == null)
			{
				return;
			}
			m_bKeepThreadRunning=false;
			try
			{
				if(m_Thread.IsAlive)
				{
					//Wait till thread is finished...wait maybe 1-2 sec max...
					if(!m_Thread.Join(1000))
					{
						//hard abort if it does not stop
						m_Thread.Abort();
					}
				}
				m_Thread = null;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sends Stop with a zero reference before stopping the control link, so the drive is not
		/// left running when control is released. Does nothing if control is not running.
		/// </summary>
		private void DisableDriveControl()
		{
			if(!driveControl.ControlThreadIsRunning)
			{
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			driveControl.DriveLogicCommand=(int) LogicCommands.Stop;
			driveControl.DriveReference=0;
			driveControl.StopDriveControl();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// After the user confirms, writes the two self-tune inputs to the drive and locks the
		/// result boxes. It sends the first stop, then sets FirstStep so the worker takes over; the
		/// result boxes are re-enabled only in step 5.
		/// </summary>
		private void SelfTuneButton_Click(Object sender, EventArgs e)
		{
			if(MessageBox.Show(My.Resources.PFDC_SpeedRegTune_Page2.StartSelfTune,My.Resources.PFDC_SpeedRegTune_Page2.StartSelfTuneCaption,MessageBoxButtons.OKCancel) != DialogResult.OK)
			{
				return;
			}

			//make sure we write the parameter to the drive explicitly
			SelfTuneCurrentTextBox.WriteToParameter();
			SelfTuneDirComboBox.WriteToParameter();

			InertiaTextBox.Enabled = false;
			FrictionTextBox.Enabled = false;
			KiSpeedTextBox.Enabled = false;
			KpSpeedTextBox.Enabled = false;

			m_bTuningStarted = true;
			SelfTuneButton.Enabled = false;
			SelfTuneButton.Text = My.Resources.PFDC_SpeedRegTune_Page2.PleaseWait;
			TuningStepLabel.Text = My.Resources.PFDC_SpeedRegTune_Page2.Progress_StopDrive;
			TuneResult = TuningResults.TuningSuccess;

			//STEP1--STOP DRIVE
			StopDrive();

			//STEP2--START TUNING PROCESS, this will be done at first thread check

			CurrentStepInTuning = TuningSteps.FirstStep;
			ShowStopForm();
		}

		/// <summary>
		/// Start and Forward are sent together as 0x0012, then cleared, so the command acts as a
		/// single pulse.
		/// </summary>
		private void StartDrive()
		{
			driveControl.DriveLogicCommand=((int) LogicCommands.Start + (int) LogicCommands.Forward);
			driveControl.DriveLogicCommand=(int) LogicCommands.ClearCommand;
		}
		/// <summary>
		/// ClearFault and Stop are sent together (0x0009), then cleared, so a faulted drive is
		/// reset as well as stopped.
		/// </summary>
		private void StopDrive()
		{
			driveControl.DriveLogicCommand=((int) LogicCommands.ClearFault + (int) LogicCommands.Stop);
			driveControl.DriveLogicCommand=(int) LogicCommands.ClearCommand;
		}

		/// <summary>
		/// A control-link error during a tune forces the state machine to step 5 with ControlError.
		/// It then signals the worker so the result is recorded, disables Go, releases control and
		/// tells the user.
		/// </summary>
		private void driveControl_ReceivedErrorMessage(Object sender, LostControlEventArgs e)
		{
			//Prevent us from calling this over and over.
			if(m_bShowingError)
			{
				return;
			}

			m_bShowingError = true;
			try
			{
				if(CurrentStepInTuning != TuningSteps.NoTuning)
				{
					TuneResult = TuningResults.ControlError;
					CurrentStepInTuning=TuningSteps._5_UpdateAllInfo;
					driveControl_ReceivedStatusMessage(null, null);
				}


				SelfTuneButton.Enabled = false;
				DisableDriveControl();
				MessageBox.Show(My.Resources.PFDC_SpeedRegTune_Page2.ControlErrorMessage,My.Resources.PFDC_SpeedRegTune_Page2.ControlError, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
			finally
			{
				m_bShowingError = false;
			}
		}

		/// <summary>
		/// Each status message wakes the worker for one pass of the state machine.
		/// </summary>
		private void driveControl_ReceivedStatusMessage(Object sender, StatusFeedbackEventArgs e)
		{
			//always focus on the update thread
			m_WaitForUpdate.Set();
		}

		/// <summary>
		/// Worker loop. It runs while the page exists, is visible and m_bKeepThreadRunning is set.
		/// Each pass waits up to 2 s for a status message, then handles timeout or cancel, advances
		/// one tune step, and refreshes the dialog.
		/// </summary>
		private void UpdateTuneStatus_Thread()
		{
			Int32 lParameterValue;

			m_nWaitsFailed = 0;
			while(this != null && !this.IsDisposed && this.Visible && m_bKeepThreadRunning)
			{
				// The first timeout only increments m_nWaitsFailed. The second in a row (count
				// already 1) ends the tune with ControlError, resets 1027 and sends a stop. Any
				// pass that is signalled and not cancelled resets the count to 0.
				if(!m_WaitForUpdate.WaitOne(2000, false) && CurrentStepInTuning != TuningSteps.NoTuning)
				{
					//This means we timed out.
					//The Status must be updated...or the tuning is done.
					if(m_nWaitsFailed > 0)
					{
						//This happens w/ iStart Inhibits - The motor stays running
						TuneResult = TuningResults.ControlError;
						CurrentStepInTuning = TuningSteps._5_UpdateAllInfo;
						DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);
						driveControl.DriveLogicCommand=((int) LogicCommands.ClearFault + (int) LogicCommands.Stop);
						driveControl.DriveLogicCommand=(int) LogicCommands.ClearCommand;
						StopTuneDlg.EditControlMember(TuningStepLabel,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Progress_UpdateInfo);
					}
					m_nWaitsFailed++;
				}
				else if(StopTuneDlg.CancelRequested && CurrentStepInTuning != TuningSteps.NoTuning)
				{
					TuneResult = TuningResults.UserCancel;
					CurrentStepInTuning = TuningSteps._5_UpdateAllInfo;
					DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);
					driveControl.DriveLogicCommand=((int) LogicCommands.ClearFault + (int) LogicCommands.Stop);
					driveControl.DriveLogicCommand=(int) LogicCommands.ClearCommand;
					StopTuneDlg.EditControlMember(TuningStepLabel,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Progress_UpdateInfo);
				}
				else
				{
					m_nWaitsFailed = 0;
				}

				switch(CurrentStepInTuning)
				{
					// Step 1 stays here until the Active bit clears, so tuning never starts on a
					// running drive.
					case TuningSteps.FirstStep:
						if((driveControl.DriveLogicStatus & (int) StatusResults.Active)==0)
						{
							CurrentStepInTuning = TuningSteps._2_SetTuneParams_StartDrive;
							StopTuneDlg.EditControlMember(TuningStepLabel,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Progress_StartDrive);
						}
						break;
					case TuningSteps._2_SetTuneParams_StartDrive:
						// Arms tuning by writing 1 to 1027, then starts the drive forward, and
						// moves on without waiting for a status reply.
						DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 1);
						StartDrive();
						CurrentStepInTuning = TuningSteps._3_WaitForTuneParamReset;
						StopTuneDlg.EditControlMember(TuningStepLabel,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Progress_WaitForTune);
						break;
					case TuningSteps._3_WaitForTuneParamReset:
						lParameterValue = 1;
						//when trying to call this, it is possible for CAN to time out...so we ignore the return value...
						if(DeviceAccessObj.GetParameterValue(portNumber, TuningParam, out lParameterValue) == 0 && lParameterValue == 0)
						{
							TuneResult = TuningResults.TuningSuccess;
							StopDrive();
							CurrentStepInTuning = TuningSteps._4_EnsureDriveIsStopped;
							StopTuneDlg.EditControlMember(TuningStepLabel,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Progress_Stop2_Success);
						}

						//If we hear a fault, just stop...
						if((driveControl.DriveLogicStatus & (int) StatusResults.Faulted )!= 0)
						{
							TuneResult = TuningResults.DriveFault;
							StopDrive();
							CurrentStepInTuning = TuningSteps._4_EnsureDriveIsStopped;
							StopTuneDlg.EditControlMember(TuningStepLabel,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Progress_Stop2_Fault);
						}

						//Get the vals to display'otherwise, the drive will be Active and we'll go back through again...
						{
							// On every pass of step 3, the current result values are read from the
							// drive into the wizard cache. Both the cached and the drive-side
							// value are set, so the cache shows them as matching the drive.
							Int32 lVal = 0;
							DeviceAccessObj.GetParameterValue(0, InertiaTextBox.ParameterNumber, out lVal);
							CachedParameter inertiaParam = ((RADrvAPIForm) Wizard).GetCachedParameter(0, InertiaTextBox.ParameterNumber);
							inertiaParam.SetInternalValue(lVal);
							//the code above does not set the drive value....and also, does not flag as modified? not sure...I need to set both ...
							inertiaParam.DriveInternalValue = lVal;
							// Yields the worker's time slice between the separate drive reads.
							Thread.Sleep(0);
						}
						{
							Int32 lVal = 0;
							DeviceAccessObj.GetParameterValue(0, FrictionTextBox.ParameterNumber, out lVal);
							CachedParameter frictionParam = ((RADrvAPIForm) Wizard).GetCachedParameter(0, FrictionTextBox.ParameterNumber);
							frictionParam.SetInternalValue(lVal);
							//the code above does not set the drive value....and also, does not flag as modified? not sure...I need to set both ...
							frictionParam.DriveInternalValue = lVal;
							Thread.Sleep(0);
						}
						{
							Int32 lVal = 0;
							DeviceAccessObj.GetParameterValue(0, KpSpeedTextBox.ParameterNumber, out lVal);
							CachedParameter kpSpeedParam = ((RADrvAPIForm) Wizard).GetCachedParameter(0, KpSpeedTextBox.ParameterNumber);
							kpSpeedParam.SetInternalValue(lVal);
							//the code above does not set the drive value....and also, does not flag as modified? not sure...I need to set both ...
							kpSpeedParam.DriveInternalValue = lVal;
							Thread.Sleep(0);
						}
						{
							Int32 lVal = 0;
							DeviceAccessObj.GetParameterValue(0, KiSpeedTextBox.ParameterNumber, out lVal);
							CachedParameter kiSpeedParam = ((RADrvAPIForm) Wizard).GetCachedParameter(0, KiSpeedTextBox.ParameterNumber);
							kiSpeedParam.SetInternalValue(lVal);
							//the code above does not set the drive value....and also, does not flag as modified? not sure...I need to set both ...
							kiSpeedParam.DriveInternalValue = lVal;
						}
						break;
					// Waits for Active to clear after the final stop, whatever the result, before
					// results are gathered.
					case TuningSteps._4_EnsureDriveIsStopped:
						if((driveControl.DriveLogicStatus & (int) StatusResults.Active)==0)
						{
							CurrentStepInTuning = TuningSteps._5_UpdateAllInfo;
							StopTuneDlg.EditControlMember(TuningStepLabel,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Progress_UpdateInfo);
						}
						break;
					case TuningSteps._5_UpdateAllInfo:
						//Close the dialog, update the value
						Boolean Success = false;
						String ResultText = "";
						// Maps TuneResult to the completion picture, the result text and the
						// summary line under key -1; any unknown result is reported as an error.
						switch(TuneResult)
						{
							case TuningResults.TuningSuccess://LogicCommands.Stop - if we get this  we know the drive has been tuned since the tuning param goes off
								Success = true;
								ResultText = My.Resources.PFDC_SpeedRegTune_Page2.TestCompleteYes;
								AppliedChangesDict[(int) AppliedChangesEnum.TuneResult] = My.Resources.PFDC_SpeedRegTune_Page2.Result_Success;
								break;
							case TuningResults.DriveFault:
								Success = false;
								ResultText = My.Resources.PFDC_SpeedRegTune_Page2.TestCompleteFault;
								AppliedChangesDict[(int) AppliedChangesEnum.TuneResult] = My.Resources.PFDC_SpeedRegTune_Page2.Result_Fault;
								break;
							case TuningResults.UserCancel:
								Success = false;
								ResultText = My.Resources.PFDC_SpeedRegTune_Page2.TestCompleteCancel;
								AppliedChangesDict[(int) AppliedChangesEnum.TuneResult] = My.Resources.PFDC_SpeedRegTune_Page2.Result_Cancel;
								break;
							case TuningResults.ControlError:
							default:
								Success = false;
								ResultText = My.Resources.PFDC_SpeedRegTune_Page2.TestCompleteError;
								AppliedChangesDict[(int) AppliedChangesEnum.TuneResult] = My.Resources.PFDC_SpeedRegTune_Page2.Result_Error;
								break;
						}
						StopTuneDlg.EditControlMember(staticcompletedPicture,"Visible",BindingFlags.SetProperty,Success);
						StopTuneDlg.EditControlMember(staticcompletedLabel,"Text",BindingFlags.SetProperty,ResultText);
						// The tuning parameter is written to 0 again, because a cancel or error
						// may have left it at 1.
						DeviceAccessObj.SetParameterValue(portNumber, TuningParam, 0);

						foreach (Control c in TuneValuesTable.Controls)
						{
							if(c is ParameterTextBox)
							{
								var ptb = c as ParameterTextBox;
								if(DeviceAccessObj.GetParameterValue(ptb.PortNumber, ptb.ParameterNumber, out lParameterValue) == 0)
								{
									//Force an update
									((RADrvAPIForm) Wizard).GetCachedParameter(ptb.PortNumber, ptb.ParameterNumber).Refresh();
									// Stores up to 10 change strings per parameter under keys
									// parameter * 10 + i. For example, parameter 87 uses keys 870
									// to 879, and parameter 1014 uses 10140 to 10149.
									System.Collections.ArrayList appliedChanges = ((RADrvAPIForm) Wizard).GetAppliedChangesForParameter(ptb.ParameterNumber, ptb.PortNumber);
									int j = ((int) ptb.ParameterNumber) * 10;
									for(int i = 0; i < appliedChanges.Count && i < 10; i++)
									{
										AppliedChangesDict[j] = appliedChanges[i] as String;
										j++;
									}
								}
								// Controls must be enabled on the UI thread, so this is marshalled
								// with Invoke.
								Invoke(new noArgDel(delegate() { ptb.Enabled = true; }));
							}
						}

						// Returned to NoTuning before the dialog closes, so later passes skip the
						// switch and the dialog refresh.
						CurrentStepInTuning = TuningSteps.NoTuning;
						StopTuneDlg.EditControlMember(SelfTuneButton,"Text",BindingFlags.SetProperty, My.Resources.PFDC_SpeedRegTune_Page2.Go);
						SelfTuneButton.Enabled=true;
						CloseStopForm();
						// Eligibility is re-checked on the UI thread, because the tune may have
						// created pending writes or start inhibits.
						Invoke(new noArgDel(UpdateAbleToRun));
						break;
					case TuningSteps.NoTuning:
						break;
					case TuningSteps.AfterLastStep:
						break;
				}

				// The dialog's status, speed and progress bar are refreshed only while a tune is
				// active.
				if(CurrentStepInTuning != TuningSteps.NoTuning)
				{
					String sStatusText;
					if(DeviceAccessObj.GetDeviceStatusText(portNumber, out sStatusText)==0)
					{
						StopTuneDlg.EditControlMember(StatusTextBox,"Text",BindingFlags.SetProperty,sStatusText);
					}

					StopTuneDlg.EditControlMember(SpeedTextBox,"Text",BindingFlags.SetProperty,driveControl.DriveFeedbackText);

					// Bounces the progress bar. At Maximum it starts stepping -1 and toggles
					// RightToLeft, and at Minimum it goes back to +1. With the default 0 to 100
					// range, each sweep takes about 100 passes.
					if(ProgressMarquee.Value == ProgressMarquee.Maximum)
					{
						RightToLeft rtl = RightToLeft.Yes;
						ProgressMove = -1;
						if(ProgressMarquee.RightToLeft == RightToLeft.Yes)
						{
							rtl = RightToLeft.No;
						}
						StopTuneDlg.EditControlMember(ProgressMarquee,"RightToLeft",BindingFlags.SetProperty,rtl);
					}
					else if(ProgressMarquee.Value == ProgressMarquee.Minimum)
					{
						ProgressMove = 1;
					}
					StopTuneDlg.EditControlMember(ProgressMarquee,"Increment",BindingFlags.InvokeMethod,ProgressMove);
				}

				//We need to wait till the drive controls thread has finished sending control messages,
				//and has seen the updated status before we update again.
				m_WaitForUpdate.Reset();
			}
		}

		/// <summary>
		/// Disposes designer components and the base page, then the cancel dialog. It then stops
		/// the worker: clear the flag, signal the event, join for up to 1000 ms, or abort the
		/// thread if it was started but does not finish.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			if(StopTuneDlg != null)
			{
				StopTuneDlg.Dispose();
			}

			if(m_Thread != null)
			{
				m_bKeepThreadRunning = false;
				m_WaitForUpdate.Set();
				if(m_Thread.ThreadState != ThreadState.Unstarted)
				{
					if(!m_Thread.Join(1000))
					{
						m_Thread.Abort();
					}
				}
				m_Thread = null;
			}
		}
	}
}
