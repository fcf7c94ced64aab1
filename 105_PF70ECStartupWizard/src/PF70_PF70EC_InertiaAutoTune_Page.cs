/*
 * Runs an inertia auto-tune test on a connected drive and records what it changed, as one page of
 * a startup wizard. OnLoad collects the parameter numbers to refresh. OnPageShow saves digital
 * input parameters 361–366 and writes 0 to each, then starts the drive control when the drive is
 * usable. StartTest_Click snapshots parameter values and sets TuneStep to 1. Each status message
 * from driveControl then advances TuneStep through stop, write, start, poll, report, stop and
 * summary. OnPageUnshow writes the saved inputs back, and GetPendingChanges hands the test result
 * and change summary to the wizard.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System.Resources;
using StoredValue = PF700VCStartupWizard.StoredValue;

namespace PF70ECStartupWizard
{
	/// <summary>
	/// The test's progress lives in the TuneStep and Counter fields, and only driveControl's status
	/// events move it forward, so the page needs a running drive control before a test can finish.
	/// </summary>
	public class PF70_PF70EC_InertiaAutoTune_Page : RADrvWizardControls.WizardPage
	{
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// The collections and strings are created before InitializeComponent, so GetPendingChanges
		/// and CreatePendingChanges compare against empty strings and never meet a null field.
		/// </summary>
		public PF70_PF70EC_InertiaAutoTune_Page() : base()
		{
			parametersToWrite = new Collection();
			STOREDVALUES = new Collection();
			APPLIEDCHANGESTESTS = "";
			APPLIEDCHANGESCHANGES = "";
			InitializeComponent();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Each control property wraps a private field, and its setter is marked Synchronized, so
		/// assignment locks on the page instance.
		/// </summary>
		protected virtual Label titleLabel {
			get { return _titleLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _titleLabel = value; }
		}

        private Label _titleLabel;

		

        protected virtual Label Label1 {
			get { return _Label1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label1 = value; }
		}

        private Label _Label1;

		

        protected virtual Panel testPanel {
			get { return _testPanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _testPanel = value; }
		}

        private Panel _testPanel;

		

        protected virtual Label Label6 {
			get { return _Label6; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label6 = value; }
		}

        private Label _Label6;

		

        protected virtual Panel checkPanel {
			get { return _checkPanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _checkPanel = value; }
		}

        private Panel _checkPanel;

		

        /// <summary>
        /// The handler is removed from the old button before the new one is stored. Reassigning the
        /// property therefore neither leaves a discarded button wired nor subscribes the same
        /// button twice; delegates compare equal by target and method.
        /// </summary>
        protected virtual Button StartTest {
			get { return _StartTest; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler handler = new EventHandler(StartTest_Click);
				if (_StartTest != null) {
					_StartTest.Click -= handler;
				}
				_StartTest = value;
				if (_StartTest != null) {
					_StartTest.Click += handler;
				}
			}
		}
		
		private Button _StartTest;

		

        protected virtual Label inertiacompletedLabel {
			get { return _inertiacompletedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _inertiacompletedLabel = value; }
		}
		
		private Label _inertiacompletedLabel;

		

        protected virtual PictureBox inertiacompletedPicture {
			get { return _inertiacompletedPicture; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _inertiacompletedPicture = value; }
		}
		
		private PictureBox _inertiacompletedPicture;

		

        /// <summary>
        /// InitializeComponent binds this box to parameter 449, and tune step 4 fills it with 5
        /// followed by the culture's decimal separator and 0.
        /// </summary>
        protected virtual RADrvWizardControls.ParameterTextBox speedBWTextBox {
			get { return _speedBWTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _speedBWTextBox = value; }
		}
		
		private RADrvWizardControls.ParameterTextBox _speedBWTextBox;

		

        protected virtual Label Label4 {
			get { return _Label4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label4 = value; }
		}
		
		private Label _Label4;

		

        protected virtual Label BWLabel {
			get { return _BWLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _BWLabel = value; }
		}
		
		private Label _BWLabel;

		

        protected virtual Label torqueLabel {
			get { return _torqueLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _torqueLabel = value; }
		}
		
		private Label _torqueLabel;

		

        protected virtual Label TorqueLabel2 {
			get { return _TorqueLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TorqueLabel2 = value; }
		}
		
		private Label _TorqueLabel2;

		

        protected virtual Label TorqueDescLabel {
			get { return _TorqueDescLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TorqueDescLabel = value; }
		}
		
		private Label _TorqueDescLabel;

		

        protected virtual Panel BandwidthPanel {
			get { return _BandwidthPanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _BandwidthPanel = value; }
		}
		
		private Panel _BandwidthPanel;

		

        protected virtual Panel TorquePanel {
			get { return _TorquePanel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _TorquePanel = value; }
		}
		
		private Panel _TorquePanel;

		

        /// <summary>
        /// InitializeComponent binds this box to parameter 66, and its panel is shown only when the
        /// test does not end with parameter 67 at 0.
        /// </summary>
        protected virtual RADrvWizardControls.ParameterTextBox torqueTextBox {
			get { return _torqueTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _torqueTextBox = value; }
		}
		
		private RADrvWizardControls.ParameterTextBox _torqueTextBox;

		

        protected virtual Label infoLabel {
			get { return _infoLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _infoLabel = value; }
		}
		
		private Label _infoLabel;

		

        /// <summary>
        /// Both drive events are moved from the old control to the new one. The status event is the
        /// only thing that advances the tune steps, and the error event aborts them.
        /// </summary>
        protected virtual RADrvWizardControls.DriveControl driveControl {
			get { return _driveControl; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				ZenmeTro.LostControlEventHandler errorHandler = new ZenmeTro.LostControlEventHandler(driveControl_ReceivedErrorMessage);
				ZenmeTro.StatusFeedbackEventHandler statusHandler = new ZenmeTro.StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
				if (_driveControl != null) {
					_driveControl.ReceivedErrorMessage -= errorHandler;
					_driveControl.ReceivedStatusMessage -= statusHandler;
				}
				_driveControl = value;
				if (_driveControl != null) {
					_driveControl.ReceivedErrorMessage += errorHandler;
					_driveControl.ReceivedStatusMessage += statusHandler;
				}
			}
		}
		
		private RADrvWizardControls.DriveControl _driveControl;

		

        protected virtual Label Label2 {
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}
		
		private Label _Label2;

		

        protected virtual RichTextBox RichTextBox1 {
			get { return _RichTextBox1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _RichTextBox1 = value; }
		}
		
		private RichTextBox _RichTextBox1;

		

        protected virtual RichTextBox CautionText {
			get { return _CautionText; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _CautionText = value; }
		}
		
		private RichTextBox _CautionText;

		
		/// <summary>
		/// Text, positions and sizes come from the resource file by control name, so this method
		/// mostly sets names, nesting and parameter bindings.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_InertiaAutoTune_Page));           
            this.titleLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.testPanel = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.StartTest = new System.Windows.Forms.Button();
            this.checkPanel = new System.Windows.Forms.Panel();
            this.inertiacompletedLabel = new System.Windows.Forms.Label();
            this.inertiacompletedPicture = new System.Windows.Forms.PictureBox();
            this.BandwidthPanel = new System.Windows.Forms.Panel();
            this.speedBWTextBox = new RADrvWizardControls.ParameterTextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.BWLabel = new System.Windows.Forms.Label();
            this.TorquePanel = new System.Windows.Forms.Panel();
            this.TorqueDescLabel = new System.Windows.Forms.Label();
            this.torqueTextBox = new RADrvWizardControls.ParameterTextBox();
            this.torqueLabel = new System.Windows.Forms.Label();
            this.TorqueLabel2 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.testPanel.SuspendLayout();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inertiacompletedPicture)).BeginInit();
            this.BandwidthPanel.SuspendLayout();
            this.TorquePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Font = null;
            this.Label1.Name = "Label1";
            // 
            // testPanel
            // 
            this.testPanel.AccessibleDescription = null;
            this.testPanel.AccessibleName = null;
            resources.ApplyResources(this.testPanel, "testPanel");
            this.testPanel.BackgroundImage = null;
            this.testPanel.Controls.Add(this.infoLabel);
            this.testPanel.Controls.Add(this.StartTest);
            this.testPanel.Controls.Add(this.Label1);
            this.testPanel.Controls.Add(this.checkPanel);
            this.testPanel.Controls.Add(this.BandwidthPanel);
            this.testPanel.Controls.Add(this.TorquePanel);
            this.testPanel.Font = null;
            this.testPanel.Name = "testPanel";
            // 
            // infoLabel
            // 
            this.infoLabel.AccessibleDescription = null;
            this.infoLabel.AccessibleName = null;
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            // 
            // StartTest
            // 
            this.StartTest.AccessibleDescription = null;
            this.StartTest.AccessibleName = null;
            resources.ApplyResources(this.StartTest, "StartTest");
            this.StartTest.BackgroundImage = null;
            this.StartTest.Font = null;
            this.StartTest.Name = "StartTest";
            // 
            // checkPanel
            // 
            this.checkPanel.AccessibleDescription = null;
            this.checkPanel.AccessibleName = null;
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.BackgroundImage = null;
            this.checkPanel.Controls.Add(this.inertiacompletedLabel);
            this.checkPanel.Controls.Add(this.inertiacompletedPicture);
            this.checkPanel.Font = null;
            this.checkPanel.Name = "checkPanel";
            // 
            // inertiacompletedLabel
            // 
            this.inertiacompletedLabel.AccessibleDescription = null;
            this.inertiacompletedLabel.AccessibleName = null;
            resources.ApplyResources(this.inertiacompletedLabel, "inertiacompletedLabel");
            this.inertiacompletedLabel.Font = null;
            this.inertiacompletedLabel.Name = "inertiacompletedLabel";
            // 
            // inertiacompletedPicture
            // 
            this.inertiacompletedPicture.AccessibleDescription = null;
            this.inertiacompletedPicture.AccessibleName = null;
            resources.ApplyResources(this.inertiacompletedPicture, "inertiacompletedPicture");
            this.inertiacompletedPicture.BackgroundImage = null;
            this.inertiacompletedPicture.Font = null;
            this.inertiacompletedPicture.ImageLocation = null;
            this.inertiacompletedPicture.Name = "inertiacompletedPicture";
            this.inertiacompletedPicture.TabStop = false;
            // 
            // BandwidthPanel
            // 
            this.BandwidthPanel.AccessibleDescription = null;
            this.BandwidthPanel.AccessibleName = null;
            resources.ApplyResources(this.BandwidthPanel, "BandwidthPanel");
            this.BandwidthPanel.BackgroundImage = null;
            this.BandwidthPanel.Controls.Add(this.speedBWTextBox);
            this.BandwidthPanel.Controls.Add(this.Label4);
            this.BandwidthPanel.Controls.Add(this.BWLabel);
            this.BandwidthPanel.Font = null;
            this.BandwidthPanel.Name = "BandwidthPanel";
            // 
            // speedBWTextBox
            // 
            this.speedBWTextBox.AccessibleDescription = null;
            this.speedBWTextBox.AccessibleName = null;
            resources.ApplyResources(this.speedBWTextBox, "speedBWTextBox");
            this.speedBWTextBox.BackgroundImage = null;
            this.speedBWTextBox.Font = null;
            this.speedBWTextBox.KeepFocusWhenInvalid = false;
            this.speedBWTextBox.Name = "speedBWTextBox";
            this.speedBWTextBox.OverrideParameterBounds = false;
            this.speedBWTextBox.ParameterNumber = 449;
            this.speedBWTextBox.PortNumber = 0;
            this.speedBWTextBox.UserEngMaxValue = "0";
            this.speedBWTextBox.UserEngMinValue = "0";
            this.speedBWTextBox.UserInternalMaxValue = 0;
            this.speedBWTextBox.UserInternalMinValue = 0;
            // 
            // Label4
            // 
            this.Label4.AccessibleDescription = null;
            this.Label4.AccessibleName = null;
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Font = null;
            this.Label4.Name = "Label4";
            // 
            // BWLabel
            // 
            this.BWLabel.AccessibleDescription = null;
            this.BWLabel.AccessibleName = null;
            resources.ApplyResources(this.BWLabel, "BWLabel");
            this.BWLabel.Font = null;
            this.BWLabel.Name = "BWLabel";
            // 
            // TorquePanel
            // 
            this.TorquePanel.AccessibleDescription = null;
            this.TorquePanel.AccessibleName = null;
            resources.ApplyResources(this.TorquePanel, "TorquePanel");
            this.TorquePanel.BackgroundImage = null;
            this.TorquePanel.Controls.Add(this.TorqueDescLabel);
            this.TorquePanel.Controls.Add(this.torqueTextBox);
            this.TorquePanel.Controls.Add(this.torqueLabel);
            this.TorquePanel.Controls.Add(this.TorqueLabel2);
            this.TorquePanel.Font = null;
            this.TorquePanel.Name = "TorquePanel";
            // 
            // TorqueDescLabel
            // 
            this.TorqueDescLabel.AccessibleDescription = null;
            this.TorqueDescLabel.AccessibleName = null;
            resources.ApplyResources(this.TorqueDescLabel, "TorqueDescLabel");
            this.TorqueDescLabel.Font = null;
            this.TorqueDescLabel.Name = "TorqueDescLabel";
            // 
            // torqueTextBox
            // 
            this.torqueTextBox.AccessibleDescription = null;
            this.torqueTextBox.AccessibleName = null;
            resources.ApplyResources(this.torqueTextBox, "torqueTextBox");
            this.torqueTextBox.BackgroundImage = null;
            this.torqueTextBox.Font = null;
            this.torqueTextBox.KeepFocusWhenInvalid = false;
            this.torqueTextBox.Name = "torqueTextBox";
            this.torqueTextBox.OverrideParameterBounds = false;
            this.torqueTextBox.ParameterNumber = 66;
            this.torqueTextBox.PortNumber = 0;
            this.torqueTextBox.UserEngMaxValue = "0";
            this.torqueTextBox.UserEngMinValue = "0";
            this.torqueTextBox.UserInternalMaxValue = 0;
            this.torqueTextBox.UserInternalMinValue = 0;
            // 
            // torqueLabel
            // 
            this.torqueLabel.AccessibleDescription = null;
            this.torqueLabel.AccessibleName = null;
            resources.ApplyResources(this.torqueLabel, "torqueLabel");
            this.torqueLabel.Font = null;
            this.torqueLabel.Name = "torqueLabel";
            // 
            // TorqueLabel2
            // 
            this.TorqueLabel2.AccessibleDescription = null;
            this.TorqueLabel2.AccessibleName = null;
            resources.ApplyResources(this.TorqueLabel2, "TorqueLabel2");
            this.TorqueLabel2.Font = null;
            this.TorqueLabel2.Name = "TorqueLabel2";
            // 
            // Label6
            // 
            this.Label6.AccessibleDescription = null;
            this.Label6.AccessibleName = null;
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Font = null;
            this.Label6.Name = "Label6";
            // 
            // driveControl
            // 
            this.driveControl.AccessibleDescription = null;
            this.driveControl.AccessibleName = null;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.BackgroundImage = null;
            this.driveControl.DriveLogicCommand = 0;
            this.driveControl.Font = null;
            this.driveControl.Name = "driveControl";
            // 
            // CautionText
            // 
            this.CautionText.AccessibleDescription = null;
            this.CautionText.AccessibleName = null;
            resources.ApplyResources(this.CautionText, "CautionText");
            this.CautionText.BackColor = System.Drawing.SystemColors.Control;
            this.CautionText.BackgroundImage = null;
            this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CautionText.Font = null;
            this.CautionText.Name = "CautionText";
            this.CautionText.ReadOnly = true;
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // RichTextBox1
            // 
            this.RichTextBox1.AccessibleDescription = null;
            this.RichTextBox1.AccessibleName = null;
            resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
            this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.RichTextBox1.BackgroundImage = null;
            this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBox1.Font = null;
            this.RichTextBox1.Name = "RichTextBox1";
            this.RichTextBox1.ReadOnly = true;
            // 
            // PF70_PF70EC_InertiaAutoTune_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.RichTextBox1);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.testPanel);
            this.Controls.Add(this.Label2);
            this.Font = null;
            this.Name = "PF70_PF70EC_InertiaAutoTune_Page";
            this.testPanel.ResumeLayout(false);
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.inertiacompletedPicture)).EndInit();
            this.BandwidthPanel.ResumeLayout(false);
            this.BandwidthPanel.PerformLayout();
            this.TorquePanel.ResumeLayout(false);
            this.TorquePanel.PerformLayout();
            this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Holds parameter numbers added in OnLoad, possibly with duplicates because no key is
		/// given. Step 2 writes each one back from its cached value, and the first
		/// CreatePendingChanges call snapshots each one.
		/// </summary>
		protected Collection parametersToWrite;
		
		/// <summary>
		/// Hold the internal values of parameters 361–366 as read in OnPageShow, so OnPageUnshow
		/// can restore them after the page has written zeros.
		/// </summary>
		protected int DigIn1;
		protected int DigIn2;
		protected int DigIn3;
		protected int DigIn4;
		protected int DigIn5;
		protected int DigIn6;
		
		/// <summary>
		/// TuneStep 0 means idle and 1–6 are the steps of the status handler. Counter counts polls
		/// within steps 1, 3 and 5 and is reset when a step changes.
		/// </summary>
		protected int TuneStep;
		protected int Counter;
		/// <summary>
		/// STOREDVALUES is filled once, on the first test, and later runs compare against that same
		/// baseline.
		/// </summary>
		protected Collection STOREDVALUES;
		/// <summary>
		/// When not empty, each text ends with Environment.NewLine. GetPendingChanges relies on
		/// this when it trims the last line break.
		/// </summary>
		protected string APPLIEDCHANGESTESTS;
		protected string APPLIEDCHANGESCHANGES;
		
		/// <summary>
		/// Filled in OnPageShow and handed to driveControl there and again in EnableDriveControl.
		/// </summary>
		protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
		
		/// <summary>
		/// In design mode no device exists, so only the base load runs. Otherwise the list is built
		/// here, so with family code 50 and major revision 2 it holds 16 numbers: 49, the thirteen
		/// fixed ones, then 88 and 412.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			int majorRev;
			int minorRev;
			string productRev;
			int parameterValue;
			if (base.DesignMode)
			{
				base.OnLoad(e);
				return;
			}
			base.DeviceAccessObj.GetFamilyCode(base.portNumber, out parameterValue);
			if (parameterValue == 50)
			{
				this.parametersToWrite.Add(49, null, null, null);
			}

            // Each tooltip shows the parameter number with the name read from the wizard's
            // parameter cache.
            CautionText.Rtf = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.CautionText;
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.BWLabel, "[P449 - " + ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 449).pi.strName + "]");
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.torqueLabel, "[P66 - " + ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 66).pi.strName + "]");
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.StartTest, My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.InitInertiaTest);
			base.Dirty = false;
			this.parametersToWrite.Add(41, null, null, null);
			this.parametersToWrite.Add(42, null, null, null);
			this.parametersToWrite.Add(43, null, null, null);
			this.parametersToWrite.Add(44, null, null, null);
			this.parametersToWrite.Add(45, null, null, null);
			this.parametersToWrite.Add(46, null, null, null);
			this.parametersToWrite.Add(53, null, null, null);
			this.parametersToWrite.Add(54, null, null, null);
			this.parametersToWrite.Add(69, null, null, null);
			this.parametersToWrite.Add(70, null, null, null);
			this.parametersToWrite.Add(71, null, null, null);
			this.parametersToWrite.Add(72, null, null, null);
			this.parametersToWrite.Add(80, null, null, null);
			// Parameters 88 and 412 are added only when the major revision is greater than 1.
			base.DeviceAccessObj.GetProductRev(base.portNumber, out majorRev, out minorRev, out productRev);
			if (majorRev > 1)
			{
				this.parametersToWrite.Add(88, null, null, null);
				this.parametersToWrite.Add(412, null, null, null);
			}
			base.OnLoad(e);
		}
		
		/// <summary>
		/// Each stored text ends with Environment.NewLine, which is cut off the returned text only;
		/// the stored text keeps it, so a later test result is appended on a line of its own.
		/// </summary>
		public override ArrayList GetPendingChanges()
		{
			// The test result comes first and the change summary second. An empty text adds
			// nothing, so the list holds zero, one or two strings.
			ArrayList arrayList = new ArrayList();
			if (StringType.StrCmp(this.APPLIEDCHANGESTESTS, "", false) != 0)
			{
				arrayList.Add(this.APPLIEDCHANGESTESTS.Substring(0, checked(this.APPLIEDCHANGESTESTS.Length - Environment.NewLine.Length)));
			}
			if (StringType.StrCmp(this.APPLIEDCHANGESCHANGES, "", false) != 0)
			{
				arrayList.Add(this.APPLIEDCHANGESCHANGES.Substring(0, checked(this.APPLIEDCHANGESCHANGES.Length - Environment.NewLine.Length)));
			}
			return arrayList;
		}
		
		/// <summary>
		/// After the base setup, the start inhibit check in parameter 214 may hide the test
		/// controls behind a message.
		/// </summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			this.CheckStartInhibit();
		}
		
		/// <summary>
		/// The inputs are read from the cache before zeros are written, so OnPageUnshow restores
		/// the earlier values. The test panel is enabled only when the drive is online, not
		/// read-only, and parameter 53 is 4. Otherwise one message is chosen, checked in the order
		/// offline, parameter 53, read-only.
		/// </summary>
		public override void OnPageShow()
		{
			bool value;
			int parameterValue;
			this.testPanel.Visible = true;
			this.DigIn1 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 361).InternalValue;
			this.DigIn2 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 362).InternalValue;
			this.DigIn3 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 363).InternalValue;
			this.DigIn4 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 364).InternalValue;
			this.DigIn5 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 365).InternalValue;
			this.DigIn6 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 366).InternalValue;
			base.DeviceAccessObj.IsDeviceOnline(out value);
			bool readOnlyMode = base.DeviceAccessObj.ReadOnlyMode;
			// In read-only mode the inputs are not zeroed. OnPageUnshow makes the same check, so
			// nothing is written in either direction.
			if (!readOnlyMode)
			{
				base.Wizard.WriteInternalValueToParameter(0, 361, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0, 362, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0, 363, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0, 364, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0, 365, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0, 366, base.portNumber, false);
			}
			parameterValue = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, 53).pi.nValue;
			if (value & !readOnlyMode & parameterValue == 4)
			{
				this.testPanel.Enabled = true;
				this.infoLabel.Visible = false;
				base.DeviceAccessObj.GetReferenceOrFeedBackInfo(out this.referenceAndFeedbackInfo);
				this.driveControl.SetReferenceAndFeedbackInfo(this.referenceAndFeedbackInfo);
				this.EnableDriveControl();
				return;
			}
			// Example: if the drive is online and read-only with parameter 53 at 4, the two checks
			// below do not return, and the ReadOnlyMode text is shown.
			if (!value)
			{
				this.testPanel.Enabled = false;
				this.infoLabel.Visible = true;
				this.infoLabel.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.DriveOffline;
				return;
			}
			if (parameterValue != 4)
			{
				this.testPanel.Enabled = false;
				this.infoLabel.Visible = true;
				this.infoLabel.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.NotFVCMode;
				return;
			}
			this.testPanel.Enabled = false;
			this.infoLabel.Visible = true;
			this.infoLabel.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.ReadOnlyMode;
		}
		
		/// <summary>
		/// The button is re-enabled here even if a control error disabled it. The control thread is
		/// stopped before the inputs are written back.
		/// </summary>
		public override void OnPageUnshow()
		{
			this.StartTest.Enabled = true;
			if (this.driveControl.ControlThreadIsRunning)
			{
				this.DisableDriveControl();
			}
			if (!base.DeviceAccessObj.ReadOnlyMode)
			{
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn1, 361, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn2, 362, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn3, 363, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn4, 364, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn5, 365, base.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn6, 366, base.portNumber, false);
			}
		}
		
		/// <summary>
		/// CheckStartInhibit runs after the control thread has started, and it may still disable
		/// the test panel if parameter 214 is not zero.
		/// </summary>
		protected void EnableDriveControl()
		{
			this.driveControl.SetReferenceAndFeedbackInfo(this.referenceAndFeedbackInfo);
			this.driveControl.SetDriveReferenceText("5");
			this.driveControl.StartDriveControl(base.DeviceAccessObj, 5);
			this.CheckStartInhibit();
		}
		
		/// <summary>
		/// The logic command is set to 1 and the reference to 0 before the control thread stops.
		/// The wait cursor covers the time StopDriveControl takes.
		/// </summary>
		protected void DisableDriveControl()
		{
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			this.driveControl.DriveLogicCommand = 1;
			this.driveControl.DriveReference = 0;
			this.driveControl.StopDriveControl();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		
		/// <summary>
		/// The command is set to 18 and then back to 0, so DriveLogicCommand is left at 0 when this
		/// returns.
		/// </summary>
		protected void StartDrive()
		{
			this.driveControl.DriveLogicCommand = 18;
			this.driveControl.DriveLogicCommand = 0;
		}
		
		/// <summary>
		/// Works like StartDrive, but with command value 9 before the reset to 0.
		/// </summary>
		protected void StopDrive()
		{
			this.driveControl.DriveLogicCommand = 9;
			this.driveControl.DriveLogicCommand = 0;
		}
		
		/// <summary>
		/// Any running test is abandoned by setting TuneStep to 0. The button stays disabled until
		/// OnPageUnshow re-enables it.
		/// </summary>
		protected void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
		{
            MessageBox.Show(My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.ControlErrorMessage, My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.ControlErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			this.StartTest.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.InertiaTest;
			this.TuneStep = 0;
			this.StartTest.Enabled = false;
			this.DisableDriveControl();
		}
		
		/// <summary>
		/// Parameter 214 is read from the device, not from the cache. A zero value only changes
		/// visibility and does not set testPanel.Enabled, which OnPageShow controls.
		/// </summary>
		protected void CheckStartInhibit()
		{
			int parameterValue;
            base.DeviceAccessObj.GetParameterValue(base.portNumber, 214, out parameterValue);
			if (parameterValue == 0)
			{
				this.testPanel.Visible = true;
				this.infoLabel.Visible = false;
				this.checkPanel.Visible = true;
				return;
			}
			this.testPanel.Enabled = false;
			this.infoLabel.Visible = true;
			this.infoLabel.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.CheckStartInhibits;
		}
		
		/// <summary>
		/// Each status message moves the test forward by at most one step. Messages are ignored
		/// while TuneStep is 0.
		/// </summary>
		protected void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
		{
			if (this.TuneStep != 0)
			{
				if (this.TuneStep == 1)
				{
					int parameterValue;
					// Step 1 waits for the value-2 bit of parameter 210 to clear. Counter starts
					// at 0, so the bit must still be set on 22 messages in a row before the test
					// is abandoned with UnableToStop.
					base.DeviceAccessObj.GetParameterValue(base.portNumber, 210, out parameterValue);
					if ((parameterValue & 2) == 0)
					{
						this.TuneStep = 2;
						return;
					}
					if (this.Counter > 20)
					{
						this.StartTest.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.InertiaTest;
						this.TuneStep = 0;
						this.Counter = 0;
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						Interaction.MsgBox(My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.UnableToStop, MsgBoxStyle.OkOnly, null);
						return;
					}
					this.Counter = checked(this.Counter + 1);
				}
				else
				{
					if (this.TuneStep == 2)
					{
						// Step 2 writes each listed parameter from the wizard's cached value, then
						// sets parameter 67 to 1 and starts the drive.
						IEnumerator enumerator = null;
						try
						{
							enumerator = this.parametersToWrite.GetEnumerator();
							while (enumerator.MoveNext())
							{
								int num = Conversions.ToInteger(enumerator.Current);
								base.Wizard.WriteInternalValueToParameter((long)((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(base.portNumber, num).pi.nValue, num, base.portNumber, false);
							}
						}
						finally
						{
							if (enumerator is IDisposable)
							{
								(enumerator as IDisposable).Dispose();
							}
						}
						base.DeviceAccessObj.SetParameterValue(base.portNumber, 67, 1);
						this.Counter = 0;
						this.TuneStep = 3;
						this.StartDrive();
						return;
					}
					if (this.TuneStep == 3)
					{
						// Step 3 polls parameter 67 while it reads 1. Counter grows from 0 to 101,
						// so at most the 102nd message moves on to step 4 even if parameter 67
						// never changes.
						int p67Value = 1;
						base.DeviceAccessObj.GetParameterValue(base.portNumber, 67, out p67Value);
						if (p67Value == 1 & this.Counter <= 100)
						{
							this.Counter = checked(this.Counter + 1);
							return;
						}
						this.TuneStep = 4;
						return;
					}
					else if (this.TuneStep == 4)
					{
						// Parameter 67 is read once more. The value 0 counts as success, and any
						// other value shows the torque panel and a fault or timeout message.
						int parameterValue3;
						base.DeviceAccessObj.GetParameterValue(base.portNumber, 67, out parameterValue3);
						this.StartTest.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.InertiaTest;
						this.BandwidthPanel.Visible = true;
						this.BandwidthPanel.Enabled = true;
						// Builds the text from the current culture, so it reads "5.0" or "5,0"
						// depending on the decimal separator.
						this.speedBWTextBox.Text = "5" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
						if (parameterValue3 == 0)
						{
							this.inertiacompletedLabel.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.TestCompleteYes;
							this.inertiacompletedPicture.Visible = true;
							// A success is appended to earlier results, while the fault and
							// timeout branches below replace APPLIEDCHANGESTESTS with their own
							// line.
							this.APPLIEDCHANGESTESTS = string.Concat(new string[] { this.APPLIEDCHANGESTESTS, My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.InertiaSuccess, Environment.NewLine });
						}
						else
						{
							this.TorquePanel.Visible = true;
							this.TorquePanel.Enabled = true;
							// Bit value 128 of the logic status decides between the fault and
							// timeout reports, and only in the fault case is the device fault
							// cleared.
							int faultBit = 128;
							if ((this.driveControl.DriveLogicStatus & faultBit) == faultBit)
							{
								base.DeviceAccessObj.ClearDeviceFaultOrEvent(base.portNumber);
								
								this.inertiacompletedLabel.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.TestCompleteFault;
								this.APPLIEDCHANGESTESTS = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.InertiaFault + Environment.NewLine;
							}
							else
							{
								this.inertiacompletedLabel.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.TestCompleteTimeout;
								this.APPLIEDCHANGESTESTS = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.InertiaTimeout + Environment.NewLine;
							}
						}
						// The drive is stopped after every outcome, and step 5 waits for the stop
						// the same way step 1 does.
						this.TuneStep = 5;
						this.Counter = 0;
						this.StopDrive();
						return;
					}
					else if (this.TuneStep == 5)
					{
						int p210Value;
						base.DeviceAccessObj.GetParameterValue(base.portNumber, 210, out p210Value);
						if ((p210Value & 2) == 0)
						{
							this.TuneStep = 6;
							return;
						}
						// Unlike step 1, the button text is not reset here, because step 4 has
						// already reset it.
						if (this.Counter > 20)
						{
							this.TuneStep = 0;
							this.Counter = 0;
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							Interaction.MsgBox(My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.UnableToStop, MsgBoxStyle.OkOnly, null);
							return;
						}
						this.Counter = checked(this.Counter + 1);
					}
					else if (this.TuneStep == 6)
					{
						// Step 6 builds the change summary against the baseline and returns the
						// page to idle.
						this.CreatePendingChanges(false);
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						this.TuneStep = 0;
						this.Counter = 0;
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Clicks while TuneStep is not 0 are ignored. The snapshot is taken before stopping the
		/// drive, so it holds the values from before step 2 writes anything.
		/// </summary>
		protected void StartTest_Click(object sender, EventArgs e)
		{
			if (this.TuneStep == 0)
			{
				this.StartTest.Text = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.PleaseWait;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				this.CreatePendingChanges(true);
				this.Counter = 0;
				this.TuneStep = 1;
				this.StopDrive();
			}
		}
		
		/// <summary>
		/// With first set and STOREDVALUES empty, a snapshot is taken and the method returns. In
		/// every other case, including a later click with first set, it rebuilds
		/// APPLIEDCHANGESCHANGES from the same snapshot.
		/// </summary>
		protected void CreatePendingChanges(bool first)
		{
			IEnumerator enumerator = null;
			int num;
			RADrvWizardControls.TreeWizardForm tempForm;
			ZenmeTro.DeviceAccess tempAccess;
			if (first & this.STOREDVALUES.Count == 0)
			{
				try
				{
					enumerator = this.parametersToWrite.GetEnumerator();
					while (enumerator.MoveNext())
					{
						num = Conversions.ToInteger(enumerator.Current);
						// Properties cannot be passed by ref, so Wizard and DeviceAccessObj go
						// through locals, and the returned form is assigned back to Wizard.
						tempForm = base.Wizard;
						tempAccess = base.DeviceAccessObj;
						this.STOREDVALUES.Add(new StoredValue(num, base.portNumber, ref tempForm, ref tempAccess), null, null, null);
						base.Wizard = tempForm;
					}
				}
				finally
				{
					if (enumerator is IDisposable)
					{
						(enumerator as IDisposable).Dispose();
					}
				}
				tempForm = base.Wizard;
				tempAccess = base.DeviceAccessObj;
				// Parameters 66 and 450 join the baseline even though step 2 does not rewrite
				// them.
				this.STOREDVALUES.Add(new StoredValue(66, base.portNumber, ref tempForm, ref tempAccess), null, null, null);
				base.Wizard = tempForm;
				tempForm = base.Wizard;
				tempAccess = base.DeviceAccessObj;
				this.STOREDVALUES.Add(new StoredValue(450, base.portNumber, ref tempForm, ref tempAccess), null, null, null);
				base.Wizard = tempForm;
				return;
			}
			this.APPLIEDCHANGESCHANGES = "";
			IEnumerator storedValueEnumerator = null;
			try
			{
				storedValueEnumerator = this.STOREDVALUES.GetEnumerator();
				while (storedValueEnumerator.MoveNext())
				{
					StoredValue storedValue = (StoredValue)storedValueEnumerator.Current;
					// Only stored values that report a non-empty updated string are listed, each
					// indented by three spaces.
					if (storedValue.CreateUpdatedString().Length > 0)
					{
						this.APPLIEDCHANGESCHANGES = this.APPLIEDCHANGESCHANGES + "   " + storedValue.CreateUpdatedString();
					}
				}
			}
			finally
			{
				if (storedValueEnumerator is IDisposable)
				{
					(storedValueEnumerator as IDisposable).Dispose();
				}
			}
			// With no differences the page is marked clean and the NoChangesMade line is stored.
			// Otherwise the page is marked dirty and the ChangesMade header goes before the list.
			if (StringType.StrCmp(this.APPLIEDCHANGESCHANGES, "", false) == 0)
			{
				base.Dirty = false;
				this.APPLIEDCHANGESCHANGES = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.NoChangesMade + Environment.NewLine;
				return;
			}
			base.Dirty = true;
			this.APPLIEDCHANGESCHANGES = My.Resources.PF70_PF70EC_InertiaAutoTune_Page2.ChangesMade + Environment.NewLine + this.APPLIEDCHANGESCHANGES;
		}
	}
}
