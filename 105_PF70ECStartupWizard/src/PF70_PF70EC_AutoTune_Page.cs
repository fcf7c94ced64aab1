/*
 * A wizard page that runs a static or rotating autotune on the connected drive and reports what
 * the tune changed. OnLoad reads the drive's family code and software revision. It uses them to
 * show or hide the third parameter box, to build the parametersToWrite list and to clamp the
 * bounds of the editable boxes. OnPageShow saves digital inputs 361–366 and writes 0 to them, then
 * starts driveControl, and OnPageUnshow restores the inputs and stops it. A tune button moves
 * TuneStep to 1, and each status message from driveControl then advances a state machine through
 * steps 1–6 until the tune is finished or has timed out. Result text builds up in
 * APPLIEDCHANGESTESTS and APPLIEDCHANGESCHANGES, which GetAppliedChanges returns.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ZenmeTro;
using RADrvWizardControls;
using PF70ECStartupWizard.My.Resources;
using StoredValue = PF700VCStartupWizard.StoredValue;

namespace PF70ECStartupWizard
{
    public class PF70_PF70EC_AutoTune_Page : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Storage location for the references and feedback available
        /// </summary>
        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;

        /// <summary>
        /// Variables to store digital input selections to set test mode pass throughs
        /// </summary>
        protected int DigIn1;
        protected int DigIn2;
        protected int DigIn3;
        protected int DigIn4;
        protected int DigIn5;
        protected int DigIn6;

        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Label titleLabel;
        protected System.Windows.Forms.Label Label1;
        protected System.Windows.Forms.Panel testPanel;
        protected System.Windows.Forms.Label Label6;
        protected System.Windows.Forms.Panel checkPanel;
        protected System.Windows.Forms.Panel Panel1;
        protected System.Windows.Forms.Label rotatecompletedLabel;
        protected System.Windows.Forms.Label staticcompletedLabel;
        protected System.Windows.Forms.PictureBox staticcompletedPicture;
        protected System.Windows.Forms.PictureBox rotatecompletedPicture;
        protected System.Windows.Forms.Button StaticTuneButton;
        protected System.Windows.Forms.Button RotateTuneButton;
        protected System.Windows.Forms.Panel calculatePanel;
        protected System.Windows.Forms.Label Label4;
        protected RADrvWizardControls.ParameterTextBox irvoltagedropTextBox;
        protected RADrvWizardControls.ParameterTextBox fluxcurrentrefTextBox;
        protected RADrvWizardControls.ParameterTextBox ixovoltagedropTextBox;
        protected System.Windows.Forms.Label ixovoltagedropLabel;
        protected System.Windows.Forms.Label Label8;
        protected System.Windows.Forms.Panel faultPanel;
        protected System.Windows.Forms.Label fluxcurrentrefLabel;
        protected System.Windows.Forms.Label irvoltagedropLabel;
        protected System.Windows.Forms.Label irvoltagedropLabel2;
        protected System.Windows.Forms.Label fluxcurrentrefLabel2;
        protected System.Windows.Forms.Label ixovoltagedropLabel2;
        protected RADrvWizardControls.DriveControl driveControl;
        internal System.Windows.Forms.Label infoLabel;
        protected System.Windows.Forms.RichTextBox CautionText;
        protected System.Windows.Forms.Label Label2;
        protected System.Windows.Forms.RichTextBox RichTextBox1;

        /// <summary>
        /// Snapshots of parameter values taken by CreatePendingChanges before the first tune. Later
        /// calls compare against these snapshots to list what a tune changed.
        /// </summary>
        protected Collection STOREDVALUES = new Collection();
        /// <summary>
        /// Result line of the last tune, or several success lines when several tunes succeed. Each
        /// entry ends with Environment.NewLine.
        /// </summary>
        protected string APPLIEDCHANGESTESTS = "";
        /// <summary>
        /// Summary of changed parameters built after a tune, ending with Environment.NewLine; empty
        /// until a tune has finished.
        /// </summary>
        protected string APPLIEDCHANGESCHANGES = "";
        protected TreeWizardForm myWizard;
        /// <summary>
        /// Parameter numbers filled in by OnLoad. Step 2 writes each of them back to the drive from
        /// the wizard cache before the tune starts, and CreatePendingChanges snapshots the same
        /// numbers.
        /// </summary>
        protected Collection parametersToWrite = new Collection();


        /// <summary>
        /// 0 when idle, 1 for a static tune, 2 for a rotating tune; step 2 also writes this value
        /// to parameter 61 to start the tune.
        /// </summary>
        protected int TuneType;
        /// <summary>
        /// Current state of the tune state machine in driveControl_ReceivedStatusMessage: 0 idle,
        /// 1–6 in progress.
        /// </summary>
        protected int TuneStep;
        /// <summary>
        /// Watchdog counted in status messages rather than in time; steps 1 and 5 give up after
        /// more than 200 messages, and step 3 after more than 1000.
        /// </summary>
        protected int Counter;

        public PF70_PF70EC_AutoTune_Page()
        {
            myWizard = Wizard;
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. ixovoltagedropTextBox gets no ParameterNumber here, so SetMinMax leaves
        /// it alone until OnLoad assigns 64 to it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_AutoTune_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.testPanel = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.rotatecompletedLabel = new System.Windows.Forms.Label();
            this.rotatecompletedPicture = new System.Windows.Forms.PictureBox();
            this.checkPanel = new System.Windows.Forms.Panel();
            this.staticcompletedLabel = new System.Windows.Forms.Label();
            this.staticcompletedPicture = new System.Windows.Forms.PictureBox();
            this.StaticTuneButton = new System.Windows.Forms.Button();
            this.RotateTuneButton = new System.Windows.Forms.Button();
            this.Label6 = new System.Windows.Forms.Label();
            this.calculatePanel = new System.Windows.Forms.Panel();
            this.ixovoltagedropLabel2 = new System.Windows.Forms.Label();
            this.fluxcurrentrefLabel2 = new System.Windows.Forms.Label();
            this.irvoltagedropLabel2 = new System.Windows.Forms.Label();
            this.fluxcurrentrefLabel = new System.Windows.Forms.Label();
            this.ixovoltagedropLabel = new System.Windows.Forms.Label();
            this.irvoltagedropLabel = new System.Windows.Forms.Label();
            this.ixovoltagedropTextBox = new RADrvWizardControls.ParameterTextBox();
            this.fluxcurrentrefTextBox = new RADrvWizardControls.ParameterTextBox();
            this.irvoltagedropTextBox = new RADrvWizardControls.ParameterTextBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.faultPanel = new System.Windows.Forms.Panel();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.testPanel.SuspendLayout();
            this.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotatecompletedPicture)).BeginInit();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).BeginInit();
            this.calculatePanel.SuspendLayout();
            this.faultPanel.SuspendLayout();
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
            this.testPanel.Controls.Add(this.Panel1);
            this.testPanel.Controls.Add(this.Label1);
            this.testPanel.Controls.Add(this.checkPanel);
            this.testPanel.Controls.Add(this.StaticTuneButton);
            this.testPanel.Controls.Add(this.RotateTuneButton);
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
            // Panel1
            //
            this.Panel1.AccessibleDescription = null;
            this.Panel1.AccessibleName = null;
            resources.ApplyResources(this.Panel1, "Panel1");
            this.Panel1.BackgroundImage = null;
            this.Panel1.Controls.Add(this.rotatecompletedLabel);
            this.Panel1.Controls.Add(this.rotatecompletedPicture);
            this.Panel1.Font = null;
            this.Panel1.Name = "Panel1";
            //
            // rotatecompletedLabel
            //
            this.rotatecompletedLabel.AccessibleDescription = null;
            this.rotatecompletedLabel.AccessibleName = null;
            resources.ApplyResources(this.rotatecompletedLabel, "rotatecompletedLabel");
            this.rotatecompletedLabel.Font = null;
            this.rotatecompletedLabel.Name = "rotatecompletedLabel";
            //
            // rotatecompletedPicture
            //
            this.rotatecompletedPicture.AccessibleDescription = null;
            this.rotatecompletedPicture.AccessibleName = null;
            resources.ApplyResources(this.rotatecompletedPicture, "rotatecompletedPicture");
            this.rotatecompletedPicture.BackgroundImage = null;
            this.rotatecompletedPicture.Font = null;
            this.rotatecompletedPicture.ImageLocation = null;
            this.rotatecompletedPicture.Name = "rotatecompletedPicture";
            this.rotatecompletedPicture.TabStop = false;
            //
            // checkPanel
            //
            this.checkPanel.AccessibleDescription = null;
            this.checkPanel.AccessibleName = null;
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.BackgroundImage = null;
            this.checkPanel.Controls.Add(this.staticcompletedLabel);
            this.checkPanel.Controls.Add(this.staticcompletedPicture);
            this.checkPanel.Font = null;
            this.checkPanel.Name = "checkPanel";
            //
            // staticcompletedLabel
            //
            this.staticcompletedLabel.AccessibleDescription = null;
            this.staticcompletedLabel.AccessibleName = null;
            resources.ApplyResources(this.staticcompletedLabel, "staticcompletedLabel");
            this.staticcompletedLabel.Font = null;
            this.staticcompletedLabel.Name = "staticcompletedLabel";
            //
            // staticcompletedPicture
            //
            this.staticcompletedPicture.AccessibleDescription = null;
            this.staticcompletedPicture.AccessibleName = null;
            resources.ApplyResources(this.staticcompletedPicture, "staticcompletedPicture");
            this.staticcompletedPicture.BackgroundImage = null;
            this.staticcompletedPicture.Font = null;
            this.staticcompletedPicture.ImageLocation = null;
            this.staticcompletedPicture.Name = "staticcompletedPicture";
            this.staticcompletedPicture.TabStop = false;
            //
            // StaticTuneButton
            //
            this.StaticTuneButton.AccessibleDescription = null;
            this.StaticTuneButton.AccessibleName = null;
            resources.ApplyResources(this.StaticTuneButton, "StaticTuneButton");
            this.StaticTuneButton.BackgroundImage = null;
            this.StaticTuneButton.Font = null;
            this.StaticTuneButton.Name = "StaticTuneButton";
            this.StaticTuneButton.Click += new System.EventHandler(this.StaticTuneButton_Click);
            //
            // RotateTuneButton
            //
            this.RotateTuneButton.AccessibleDescription = null;
            this.RotateTuneButton.AccessibleName = null;
            resources.ApplyResources(this.RotateTuneButton, "RotateTuneButton");
            this.RotateTuneButton.BackgroundImage = null;
            this.RotateTuneButton.Font = null;
            this.RotateTuneButton.Name = "RotateTuneButton";
            this.RotateTuneButton.Click += new System.EventHandler(this.RotateTuneButton_Click);
            //
            // Label6
            //
            this.Label6.AccessibleDescription = null;
            this.Label6.AccessibleName = null;
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Font = null;
            this.Label6.Name = "Label6";
            //
            // calculatePanel
            //
            this.calculatePanel.AccessibleDescription = null;
            this.calculatePanel.AccessibleName = null;
            resources.ApplyResources(this.calculatePanel, "calculatePanel");
            this.calculatePanel.BackgroundImage = null;
            this.calculatePanel.Controls.Add(this.ixovoltagedropLabel2);
            this.calculatePanel.Controls.Add(this.fluxcurrentrefLabel2);
            this.calculatePanel.Controls.Add(this.irvoltagedropLabel2);
            this.calculatePanel.Controls.Add(this.fluxcurrentrefLabel);
            this.calculatePanel.Controls.Add(this.ixovoltagedropLabel);
            this.calculatePanel.Controls.Add(this.irvoltagedropLabel);
            this.calculatePanel.Controls.Add(this.ixovoltagedropTextBox);
            this.calculatePanel.Controls.Add(this.fluxcurrentrefTextBox);
            this.calculatePanel.Controls.Add(this.irvoltagedropTextBox);
            this.calculatePanel.Controls.Add(this.Label4);
            this.calculatePanel.Font = null;
            this.calculatePanel.Name = "calculatePanel";
            //
            // ixovoltagedropLabel2
            //
            this.ixovoltagedropLabel2.AccessibleDescription = null;
            this.ixovoltagedropLabel2.AccessibleName = null;
            resources.ApplyResources(this.ixovoltagedropLabel2, "ixovoltagedropLabel2");
            this.ixovoltagedropLabel2.Font = null;
            this.ixovoltagedropLabel2.Name = "ixovoltagedropLabel2";
            //
            // fluxcurrentrefLabel2
            //
            this.fluxcurrentrefLabel2.AccessibleDescription = null;
            this.fluxcurrentrefLabel2.AccessibleName = null;
            resources.ApplyResources(this.fluxcurrentrefLabel2, "fluxcurrentrefLabel2");
            this.fluxcurrentrefLabel2.Font = null;
            this.fluxcurrentrefLabel2.Name = "fluxcurrentrefLabel2";
            //
            // irvoltagedropLabel2
            //
            this.irvoltagedropLabel2.AccessibleDescription = null;
            this.irvoltagedropLabel2.AccessibleName = null;
            resources.ApplyResources(this.irvoltagedropLabel2, "irvoltagedropLabel2");
            this.irvoltagedropLabel2.Font = null;
            this.irvoltagedropLabel2.Name = "irvoltagedropLabel2";
            //
            // fluxcurrentrefLabel
            //
            this.fluxcurrentrefLabel.AccessibleDescription = null;
            this.fluxcurrentrefLabel.AccessibleName = null;
            resources.ApplyResources(this.fluxcurrentrefLabel, "fluxcurrentrefLabel");
            this.fluxcurrentrefLabel.Font = null;
            this.fluxcurrentrefLabel.Name = "fluxcurrentrefLabel";
            //
            // ixovoltagedropLabel
            //
            this.ixovoltagedropLabel.AccessibleDescription = null;
            this.ixovoltagedropLabel.AccessibleName = null;
            resources.ApplyResources(this.ixovoltagedropLabel, "ixovoltagedropLabel");
            this.ixovoltagedropLabel.Font = null;
            this.ixovoltagedropLabel.Name = "ixovoltagedropLabel";
            //
            // irvoltagedropLabel
            //
            this.irvoltagedropLabel.AccessibleDescription = null;
            this.irvoltagedropLabel.AccessibleName = null;
            resources.ApplyResources(this.irvoltagedropLabel, "irvoltagedropLabel");
            this.irvoltagedropLabel.Font = null;
            this.irvoltagedropLabel.Name = "irvoltagedropLabel";
            //
            // ixovoltagedropTextBox
            //
            this.ixovoltagedropTextBox.AccessibleDescription = null;
            this.ixovoltagedropTextBox.AccessibleName = null;
            resources.ApplyResources(this.ixovoltagedropTextBox, "ixovoltagedropTextBox");
            this.ixovoltagedropTextBox.BackgroundImage = null;
            this.ixovoltagedropTextBox.Font = null;
            this.ixovoltagedropTextBox.KeepFocusWhenInvalid = false;
            this.ixovoltagedropTextBox.Name = "ixovoltagedropTextBox";
            this.ixovoltagedropTextBox.OverrideParameterBounds = false;
            this.ixovoltagedropTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.ixovoltagedropTextBox.PortNumber = 0;
            this.ixovoltagedropTextBox.UserEngMaxValue = "0";
            this.ixovoltagedropTextBox.UserEngMinValue = "0";
            this.ixovoltagedropTextBox.UserInternalMaxValue = 0;
            this.ixovoltagedropTextBox.UserInternalMinValue = 0;
            this.ixovoltagedropTextBox.TextChanged += new System.EventHandler(this.UnsetInfoDueToTextChanged);
            //
            // fluxcurrentrefTextBox
            //
            this.fluxcurrentrefTextBox.AccessibleDescription = null;
            this.fluxcurrentrefTextBox.AccessibleName = null;
            resources.ApplyResources(this.fluxcurrentrefTextBox, "fluxcurrentrefTextBox");
            this.fluxcurrentrefTextBox.BackgroundImage = null;
            this.fluxcurrentrefTextBox.Font = null;
            this.fluxcurrentrefTextBox.KeepFocusWhenInvalid = false;
            this.fluxcurrentrefTextBox.Name = "fluxcurrentrefTextBox";
            this.fluxcurrentrefTextBox.OverrideParameterBounds = false;
            this.fluxcurrentrefTextBox.ParameterID = new ParameterID(0, 63, ParameterType.RealParameter);
            this.fluxcurrentrefTextBox.ParameterNumber = 63;
            this.fluxcurrentrefTextBox.PortNumber = 0;
            this.fluxcurrentrefTextBox.UserEngMaxValue = "0";
            this.fluxcurrentrefTextBox.UserEngMinValue = "0";
            this.fluxcurrentrefTextBox.UserInternalMaxValue = 0;
            this.fluxcurrentrefTextBox.UserInternalMinValue = 0;
            this.fluxcurrentrefTextBox.TextChanged += new System.EventHandler(this.UnsetInfoDueToTextChanged);
            //
            // irvoltagedropTextBox
            //
            this.irvoltagedropTextBox.AccessibleDescription = null;
            this.irvoltagedropTextBox.AccessibleName = null;
            resources.ApplyResources(this.irvoltagedropTextBox, "irvoltagedropTextBox");
            this.irvoltagedropTextBox.BackgroundImage = null;
            this.irvoltagedropTextBox.Font = null;
            this.irvoltagedropTextBox.KeepFocusWhenInvalid = false;
            this.irvoltagedropTextBox.Name = "irvoltagedropTextBox";
            this.irvoltagedropTextBox.OverrideParameterBounds = false;
            this.irvoltagedropTextBox.ParameterID = new ParameterID(0, 62, ParameterType.RealParameter);
            this.irvoltagedropTextBox.ParameterNumber = 62;
            this.irvoltagedropTextBox.PortNumber = 0;
            this.irvoltagedropTextBox.UserEngMaxValue = "0";
            this.irvoltagedropTextBox.UserEngMinValue = "0";
            this.irvoltagedropTextBox.UserInternalMaxValue = 0;
            this.irvoltagedropTextBox.UserInternalMinValue = 0;
            this.irvoltagedropTextBox.TextChanged += new System.EventHandler(this.UnsetInfoDueToTextChanged);
            //
            // Label4
            //
            this.Label4.AccessibleDescription = null;
            this.Label4.AccessibleName = null;
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Font = null;
            this.Label4.Name = "Label4";
            //
            // Label8
            //
            this.Label8.AccessibleDescription = null;
            this.Label8.AccessibleName = null;
            resources.ApplyResources(this.Label8, "Label8");
            this.Label8.Font = null;
            this.Label8.Name = "Label8";
            //
            // faultPanel
            //
            this.faultPanel.AccessibleDescription = null;
            this.faultPanel.AccessibleName = null;
            resources.ApplyResources(this.faultPanel, "faultPanel");
            this.faultPanel.BackgroundImage = null;
            this.faultPanel.Controls.Add(this.Label8);
            this.faultPanel.Font = null;
            this.faultPanel.Name = "faultPanel";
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
            this.driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(this.driveControl_ReceivedErrorMessage);
            this.driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(this.driveControl_ReceivedStatusMessage);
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
            // PF70_PF70EC_AutoTune_Page
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.RichTextBox1);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.testPanel);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.calculatePanel);
            this.Controls.Add(this.faultPanel);
            this.Font = null;
            this.Name = "PF70_PF70EC_AutoTune_Page";
            this.testPanel.ResumeLayout(false);
            this.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rotatecompletedPicture)).EndInit();
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).EndInit();
            this.calculatePanel.ResumeLayout(false);
            this.calculatePanel.PerformLayout();
            this.faultPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs once when the page loads. It sets the tooltips, adapts the page to the drive
        /// variant, clamps the box bounds and fills parametersToWrite; the drive is queried twice
        /// for its family code and revision.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Returns at once in the designer, so no wizard or device calls run there.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Initialize Layout
            this.TuneType = 0;
            this.TuneStep = 0;

            this.CautionText.Rtf = PF70_PF70EC_AutoTune_Page2.Caution;
            // Tooltips take the parameter names from the wizard's parameter cache, so the cache
            // must already hold parameters 62 and 63.
            this.Wizard.WizardToolTip.SetToolTip(this.irvoltagedropLabel, "[P62 - " + Wizard.GetCachedParameter(this.portNumber, 62).pi.strName + "]");
            this.Wizard.WizardToolTip.SetToolTip(this.fluxcurrentrefLabel, "[P63 - " + Wizard.GetCachedParameter(this.portNumber, 63).pi.strName + "]");

            this.Wizard.WizardToolTip.SetToolTip(this.StaticTuneButton, PF70_PF70EC_AutoTune_Page2.InitStatic);
            this.Wizard.WizardToolTip.SetToolTip(this.RotateTuneButton, PF70_PF70EC_AutoTune_Page2.InitRotate);

            // First see if we are dealing with PF70 or PF70EC
            int drvCode;
            DeviceAccessObj.GetFamilyCode(this.portNumber, out drvCode);

            int sw, hw = 0; string fw = "0";
            DeviceAccessObj.GetProductRev(this.portNumber, out sw, out hw, out fw);
            // Family code 50 with software revision above 1 gets the third box, bound to parameter
            // 64 and initialized before its bounds are overridden. Every other drive hides and
            // disables that box, and step 6 tests that disabled state.
            if (drvCode == 50 & sw > 1) // PF70EC
            {
                this.ixovoltagedropTextBox.ParameterNumber = 64;
                this.ixovoltagedropTextBox.Initialize();
                this.ixovoltagedropTextBox.OverrideParameterBounds = true;
                this.Wizard.WizardToolTip.SetToolTip(this.ixovoltagedropLabel, "[P64 - " + Wizard.GetCachedParameter(this.portNumber, 64).pi.strName + "]");
            }
            else // PF70
            {
                this.ixovoltagedropTextBox.Visible = false;
                this.ixovoltagedropTextBox.Enabled = false;
                this.ixovoltagedropLabel.Visible = false;
                this.ixovoltagedropLabel2.Visible = false;
            }
            // Parameter 49 is added for family 50 at any revision and goes first in the list,
            // ahead of the common parameters added below.
            if (drvCode == 50)
                this.parametersToWrite.Add(49);
            // Clears Dirty so that the setup done during load does not count as a user change.
            this.Dirty = false;

            // Unset the binded min max override
            this.irvoltagedropTextBox.OverrideParameterBounds = true;
            // Overrides the bound limits so that the UserEngMaxValue and UserEngMinValue set by
            // ModifyMinMax take effect.
            this.fluxcurrentrefTextBox.OverrideParameterBounds = true;

            // Update Min Max
            this.ModifyMinMax();

            //Add parameters to the array list
            this.parametersToWrite.Add(41);
            // Parameters common to both variants, written back to the drive in step 2 and
            // snapshotted by CreatePendingChanges.
            this.parametersToWrite.Add(42);
            this.parametersToWrite.Add(43);
            this.parametersToWrite.Add(44);
            this.parametersToWrite.Add(45);
            this.parametersToWrite.Add(46);
            this.parametersToWrite.Add(53);
            this.parametersToWrite.Add(54);
            this.parametersToWrite.Add(69);
            this.parametersToWrite.Add(70);
            this.parametersToWrite.Add(71);
            this.parametersToWrite.Add(72);
            this.parametersToWrite.Add(80);
            if ((drvCode == 50) && (sw > 1)) // PF70EC
            {
                // Parameters 88 and 412 are included only for family 50 with revision above 1, the
                // same test used in ModifyMinMax and CreatePendingChanges.
                this.parametersToWrite.Add(88);
                this.parametersToWrite.Add(412);
            }

            base.OnLoad(e);

        }

        /// <summary>
        /// Recomputes the bounds first, so validation checks the boxes against the current cached
        /// values of parameters 41 and 42 and clamps any value out of range before the base check
        /// runs.
        /// </summary>
        public override bool IsPageLegal()
        {
            this.ModifyMinMax();
            return base.IsPageLegal();
        }

        /// <summary>
        /// Returns zero, one or two strings, test results first; each empty string is left out.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList response = new ArrayList();
            if (this.APPLIEDCHANGESTESTS != "")
            {
                // Removes the trailing Environment.NewLine added by the code that builds these
                // strings from the returned text only; the stored text keeps it, so a later test
                // result is appended on a line of its own.
                response.Add(this.APPLIEDCHANGESTESTS.Substring(0, this.APPLIEDCHANGESTESTS.Length - System.Environment.NewLine.Length));
            }
            if (this.APPLIEDCHANGESCHANGES != "")
            {
                response.Add(this.APPLIEDCHANGESCHANGES.Substring(0, this.APPLIEDCHANGESCHANGES.Length - System.Environment.NewLine.Length));
            }
            return response;
        }

         public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            // Boxes without a parameter number (0) are skipped completely, bounds included.
            if (myTextBox.ParameterNumber > 0)
            {
                if (Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, System.String.Format(PF70_PF70EC_AutoTune_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(Wizard.GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    this.Wizard.WizardInfoProvider.SetError(myTextBox, System.String.Format(PF70_PF70EC_AutoTune_Page2.NewMinChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    Wizard.SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
                }
                // The bounds are applied whether or not the value had to be clamped.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        /// <summary>
        /// Computes the allowed ranges from the drive's cached values. Family 48 and family 50 with
        /// revision above 1 each get their own limits; any other drive keeps its existing box
        /// bounds.
        /// </summary>
        protected void ModifyMinMax()
        {
            // First see if we are dealing with PF70 or PF70EC
            int drvCode;
            DeviceAccessObj.GetFamilyCode(this.portNumber, out drvCode);

            int sw, hw = 0; string fw = "0";
            DeviceAccessObj.GetProductRev(this.portNumber, out sw, out hw, out fw);
            ParameterTextBox tempb;
            if (drvCode == 48) // PF70 Drives
            {
                tempb = this.irvoltagedropTextBox;
                // Upper limit is 25% of parameter 41's internal value, converted to engineering
                // units; for an internal value of 230 that is Round(57.5) = 58 before conversion.
                this.SetMinMax(ref tempb, this.MultInternaltoEng(41, 0.25), "0");
                this.irvoltagedropTextBox = tempb;

                tempb = this.fluxcurrentrefTextBox;
                // Upper limit is parameter 42's cached engineering value itself.
                this.SetMinMax(ref tempb, Wizard.GetCachedParameter(this.portNumber, 42).piEng.strEngValue, "0");
                this.fluxcurrentrefTextBox = tempb;
            }
            else if ((drvCode == 50) && (sw > 1)) // PF70EC Drives
            {
                tempb = this.irvoltagedropTextBox;
                // Upper limit is 50% of parameter 41 in internal units.
                this.SetMinMax(ref tempb, this.MultInternaltoEng(41, 0.5), "0");
                this.irvoltagedropTextBox = tempb;

                tempb = this.fluxcurrentrefTextBox;
                // Range runs from 5% to 90% of parameter 42, each limit rounded in internal units
                // and then converted.
                this.SetMinMax(ref tempb, this.MultInternaltoEng(42, 0.9), this.MultInternaltoEng(42, 0.05));
                this.fluxcurrentrefTextBox = tempb;

                tempb = this.ixovoltagedropTextBox;
                // The third box may go up to parameter 41's cached engineering value.
                this.SetMinMax(ref tempb, Wizard.GetCachedParameter(this.portNumber, 41).piEng.strEngValue, "0");
                this.ixovoltagedropTextBox = tempb;
            }
        }

        /// <summary>
        /// Scales a parameter's cached internal value and converts the result to the drive's
        /// engineering string. Math.Round uses banker's rounding, so 230 × 0.25 = 57.5 becomes 58
        /// and 0.5 becomes 0. The returned string comes from
        /// ConvertParameterInternalValueToEngineer and stays "" if that call leaves it unset.
        /// </summary>
        protected string MultInternaltoEng(int Parameter, double MultFactor)
        {
            string engValue = "";
            int interValue = System.Convert.ToInt32(System.Math.Round(Wizard.GetCachedParameter(this.portNumber, Parameter).pi.nValue * MultFactor));
            DeviceAccessObj.ConvertParameterInternalValueToEngineer(this.portNumber, Parameter, interValue, out engValue);
            return engValue;
        }

        /// <summary>
        /// Prepares the page each time it is shown: it overrides the digital inputs and then either
        /// starts drive control or explains why testing is unavailable.
        /// </summary>
        public override void OnPageShow()
        {
            this.faultPanel.Visible = false;
            this.testPanel.Visible = true;

            // Store off digital inputs we will override
            this.DigIn1 = this.Wizard.GetCachedParameter(this.portNumber, 361).InternalValue;
            this.DigIn2 = this.Wizard.GetCachedParameter(this.portNumber, 362).InternalValue;
            this.DigIn3 = this.Wizard.GetCachedParameter(this.portNumber, 363).InternalValue;
            this.DigIn4 = this.Wizard.GetCachedParameter(this.portNumber, 364).InternalValue;
            this.DigIn5 = this.Wizard.GetCachedParameter(this.portNumber, 365).InternalValue;
            this.DigIn6 = this.Wizard.GetCachedParameter(this.portNumber, 366).InternalValue;

            bool isOnline;
            this.DeviceAccessObj.IsDeviceOnline(out isOnline);
            bool isInReadOnlyMode = this.DeviceAccessObj.ReadOnlyMode;

            // Writes 0 to inputs 361–366 whenever the drive is not read-only, even if it is
            // offline.
            if (!isInReadOnlyMode)
            {
                this.Wizard.WriteInternalValueToParameter(0, 361, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(0, 362, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(0, 363, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(0, 364, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(0, 365, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(0, 366, this.portNumber,false);
            }

            if (isOnline && !isInReadOnlyMode)
            {
                this.testPanel.Enabled = true;
                this.infoLabel.Visible = false;

                // The reference and feedback info is kept in a field because EnableDriveControl
                // passes it to driveControl again.
                this.DeviceAccessObj.GetReferenceOrFeedBackInfo(out this.referenceAndFeedbackInfo);
                this.driveControl.SetReferenceAndFeedbackInfo(this.referenceAndFeedbackInfo);
                EnableDriveControl();
            }
            else
            {
                // Read-only mode takes precedence in the message: online or not, a read-only
                // connection shows ReadOnlyMode.
                if (!isInReadOnlyMode)
                {
                    this.testPanel.Enabled = false;
                    this.infoLabel.Visible = true;
                    this.infoLabel.Text = PF70_PF70EC_AutoTune_Page2.DriveOffline;
                }
                else
                {
                    this.testPanel.Enabled = false;
                    this.infoLabel.Visible = true;
                    this.infoLabel.Text = PF70_PF70EC_AutoTune_Page2.ReadOnlyMode;
                }
            }
        }

        /// <summary>
        /// Restores the page's state when the user leaves. It re-enables both buttons, stops drive
        /// control and, unless read-only, writes back the input values saved in OnPageShow.
        /// </summary>
        public override void OnPageUnshow()
        {
            this.StaticTuneButton.Enabled = true;
            this.RotateTuneButton.Enabled = true;
            if (this.driveControl.ControlThreadIsRunning)
                this.DisableDriveControl();
            if (!this.DeviceAccessObj.ReadOnlyMode)
            {
                this.Wizard.WriteInternalValueToParameter(this.DigIn1, 361, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(this.DigIn2, 362, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(this.DigIn3, 363, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(this.DigIn4, 364, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(this.DigIn5, 365, this.portNumber,false);
                this.Wizard.WriteInternalValueToParameter(this.DigIn6, 366, this.portNumber,false);
            }
            
            this.DisableDriveControl();
        }

        //Drive control routines
        protected void EnableDriveControl()
        {
            // Starts velocity control with the reference text "5", then runs CheckStartInhibit,
            // which may disable the test panel.
            this.driveControl.SetReferenceAndFeedbackInfo(this.referenceAndFeedbackInfo);
            this.driveControl.SetDriveReferenceText("5");
            this.driveControl.StartDriveControl(this.DeviceAccessObj, DriveControl.DriveType.VelocityControl);
            this.CheckStartInhibit();
        }

        protected void DisableDriveControl()
        {
            // Shows the wait cursor while the stop command (logic command 1) and a zero reference
            // are sent and the control thread is stopped.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            this.driveControl.DriveLogicCommand = 1;
            this.driveControl.DriveReference = 0;
            this.driveControl.StopDriveControl();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; ;
        }

        protected void StartDrive()
        {
            // Writes logic command 18 and then 0; StopDrive does the same with 9.
            this.driveControl.DriveLogicCommand = 18;
            this.driveControl.DriveLogicCommand = 0;
        }

        protected void StopDrive()
        {
            this.driveControl.DriveLogicCommand = 9;
            this.driveControl.DriveLogicCommand = 0;
        }

        /// <summary>
        /// On lost control, resets the tune state and disables both tune buttons. In the code
        /// shown, only OnPageUnshow enables them again.
        /// </summary>
        protected void driveControl_ReceivedErrorMessage(object sender, ZenmeTro.LostControlEventArgs e)
        {
            MessageBox.Show(PF70_PF70EC_AutoTune_Page2.ControlErrorMessage, PF70_PF70EC_AutoTune_Page2.ControlError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (this.TuneType == 1)
                this.StaticTuneButton.Text = PF70_PF70EC_AutoTune_Page2.StaticTune;
            else if (this.TuneType == 2)
                this.RotateTuneButton.Text = PF70_PF70EC_AutoTune_Page2.RotateTune;
            this.TuneStep = 0;
            this.TuneType = 0;
            this.StaticTuneButton.Enabled = false;
            this.RotateTuneButton.Enabled = false;
            this.DisableDriveControl();
        }

        /// <summary>
        /// Reads parameter 214. A value of 0 shows the test panel and the static-result panel; any
        /// other value disables the test panel and shows StartInhibits.
        /// </summary>
        protected void CheckStartInhibit()
        {
            this.faultPanel.Visible = false;

            int startInhibit;
            this.DeviceAccessObj.GetParameterValue(this.portNumber, 214, out startInhibit);

            if (startInhibit == 0)
            {
                this.testPanel.Visible = true;
                this.infoLabel.Visible = false;
                this.checkPanel.Visible = true;
            }
            else
            {
                this.testPanel.Enabled = false;
                this.infoLabel.Visible = true;
                this.infoLabel.Text = PF70_PF70EC_AutoTune_Page2.StartInhibits;
            }
        }

        /// <summary>
        /// Tune state machine, advanced by one step for each status message from driveControl. Step
        /// 1 waits for bit 0x2 of parameter 210 to clear. Step 2 writes the parameters, starts the
        /// tune and moves to step 3, which waits while parameter 61 still equals TuneType. Step 4
        /// reads the result from parameter 61 and issues StopDrive, step 5 waits again for bit 0x2
        /// of 210, and step 6 records the changes and returns to idle.
        /// </summary>
        protected void driveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
        {
            int testvalue;
            if (this.TuneStep == 0)
            {
                ////Do nothing we are not doing anything
                return;
            }
            else if (this.TuneStep == 1) {
                //Waiting for drive ready else timeout
                this.DeviceAccessObj.GetParameterValue(this.portNumber, 210, out testvalue);
                // Bit 0x2 clear moves to step 2 on the next message; the counter still increments
                // here, but step 2 resets it.
                if ((testvalue & 0x2) == 0)
                {
                    this.TuneStep = 2;
                }
                else if (this.Counter > 200)
                {
                    //timeout cleanup
                    if (this.TuneType == 1)
                    {
                        this.StaticTuneButton.Text = PF70_PF70EC_AutoTune_Page2.StaticTune;
                        this.RotateTuneButton.Enabled = true;
                    }
                    else if (this.TuneType == 2)
                    {
                        this.RotateTuneButton.Text = PF70_PF70EC_AutoTune_Page2.RotateTune;
                        this.StaticTuneButton.Enabled = true;
                    }
                    this.TuneStep = 0;
                    this.TuneType = 0;
                    this.Counter = 0;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    Microsoft.VisualBasic.Interaction.MsgBox(PF70_PF70EC_AutoTune_Page2.UnableToStop, Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                }
                this.Counter++;
                return;
            }

            else if (this.TuneStep == 2) {
                //Initialize Tuning
                foreach (int i in this.parametersToWrite)
                {
                    // Writes each listed parameter's cached internal value to the drive, so the
                    // drive holds the wizard's values before the tune reads them.
                    this.Wizard.WriteInternalValueToParameter(this.Wizard.GetCachedParameter(this.portNumber, i).pi.nValue, i, this.portNumber, false);
                }
                // Starts the tune by writing 1 (static) or 2 (rotate) to parameter 61, then calls
                // StartDrive.
                this.DeviceAccessObj.SetParameterValue(this.portNumber,61, this.TuneType); //start tune
                this.Counter = 0; //reset watchdog
                this.TuneStep = 3; //set next step
                this.StartDrive();
                return;
            }

            else if (this.TuneStep == 3)
            {
                //Wait to start
                int testvalue2 = this.TuneType;
                this.DeviceAccessObj.GetParameterValue(this.portNumber, 61, out testvalue2);
                // Both comparisons are always evaluated (non-short-circuit &). The step stays at 3
                // while 61 still reads TuneType and no more than 1000 messages have passed; a
                // different value, or a count above 1000, moves to step 4.
                if (testvalue2 == this.TuneType & this.Counter <= 1000)
                {
                    this.Counter++; //if it takes longer than 1000 cycles of this proc to start then we must have an error with the drive but need to see what it is
                }
                else
                {
                    this.TuneStep = 4;//start stop drive 
                    return;
                }
            }


            else if (this.TuneStep == 4)
            {
               //Wait to stop
                int testvalue1; 
                this.DeviceAccessObj.GetParameterValue(this.portNumber, 61, out testvalue1);
                // A value of 0 is a success and appends a line, so several successful tunes
                // accumulate. Each failure, fault or timeout below replaces APPLIEDCHANGESTESTS
                // with a single line.
                if (testvalue1 == 0)
                {
                    //Fine became zero that means stop we are done with no error
                    if (this.TuneType == 1)
                    {
                        this.staticcompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteYes;
                        this.staticcompletedPicture.Visible = true;
                        this.APPLIEDCHANGESTESTS += PF70_PF70EC_AutoTune_Page2.StaticSuccess + System.Environment.NewLine;
                    }

                    else if (this.TuneType == 2)
                    {
                        this.rotatecompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteYes;
                        this.rotatecompletedPicture.Visible = true;
                        this.APPLIEDCHANGESTESTS += PF70_PF70EC_AutoTune_Page2.RotateSuccess + System.Environment.NewLine;
                    }
                }
                else if (testvalue1 == 3)
                {
                    //Fine became 3 which means a underspeed error
                    if (this.TuneType == 1)
                    {
                        this.staticcompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteNo;
                        this.APPLIEDCHANGESTESTS = PF70_PF70EC_AutoTune_Page2.StaticFailed + System.Environment.NewLine;
                    }
                    else if (this.TuneType == 2)
                    {
                        this.rotatecompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteNo;
                        this.APPLIEDCHANGESTESTS = PF70_PF70EC_AutoTune_Page2.RotateFailed + System.Environment.NewLine;
                    }
                    //Check to see if there is a fault that we need to clear
                    int statusDetail = 128; // &H80 fault is active 
                    // When the fault bit is set, the fault is cleared and faultPanel replaces
                    // calculatePanel. Otherwise calculatePanel, which holds the 62/63/64 boxes, is
                    // shown and enabled.
                    if ((this.driveControl.DriveLogicStatus & statusDetail) == statusDetail)
                    {
                        this.DeviceAccessObj.ClearDeviceFaultOrEvent(this.portNumber);
                        this.faultPanel.Visible = true;
                        this.calculatePanel.Visible = false;
                        this.calculatePanel.Enabled = false;
                    }
                    else
                    {
                        this.faultPanel.Visible = false;
                        this.calculatePanel.Visible = true;
                        this.calculatePanel.Enabled = true;
                    }
                }
                else {
                    //Fine became is not 0 or 3 the drive stopped prematurely, see if there is a fault
                    int statusDetail = 128; // &H80 fault is active 
                    // Any other value of 61 is reported as a fault if the fault bit is set, and as
                    // a timeout if it is not.
                    if ((this.driveControl.DriveLogicStatus & statusDetail) == statusDetail)
                    {
                        this.DeviceAccessObj.ClearDeviceFaultOrEvent(this.portNumber);
                        if (this.TuneType == 1)
                        {
                            this.staticcompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteFault;
                            this.APPLIEDCHANGESTESTS = PF70_PF70EC_AutoTune_Page2.StaticFaulted + System.Environment.NewLine;
                        }
                        else if (this.TuneType == 2)
                        {
                            this.rotatecompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteFault;
                            this.APPLIEDCHANGESTESTS = PF70_PF70EC_AutoTune_Page2.RotateFaulted + System.Environment.NewLine;
                        }
                    }
                    else {
                        //there was no fault so it must hava timed out
                        if (this.TuneType == 1)
                        {
                            this.staticcompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteTimeout;
                            this.APPLIEDCHANGESTESTS = PF70_PF70EC_AutoTune_Page2.StaticTimeout + System.Environment.NewLine;
                        }
                        else if (this.TuneType == 2)
                        {
                            this.rotatecompletedLabel.Text = PF70_PF70EC_AutoTune_Page2.TestCompleteTimeout;
                            this.APPLIEDCHANGESTESTS = PF70_PF70EC_AutoTune_Page2.RotateTimeout + System.Environment.NewLine;
                        }
                    }
                }
                // Whatever the outcome, the drive is told to stop, and step 5 waits for it with a
                // fresh watchdog.
                this.TuneStep = 5; //instate wait for stop and watchdog
                this.Counter = 0;
                this.StopDrive();
                return;
            }

            else if (this.TuneStep == 5)
            {
                // Wait until the drive stopps
                this.DeviceAccessObj.GetParameterValue(this.portNumber, 210, out testvalue);
                // Same wait and 200-message timeout as step 1; success goes to step 6.
                if ((testvalue & 0x2) == 0)
                {
                    this.TuneStep = 6;
                }
                else if (this.Counter > 200)
                {
                    //timeout cleanup
                    if (this.TuneType == 1)
                    {
                        this.StaticTuneButton.Text = PF70_PF70EC_AutoTune_Page2.StaticTune;
                        this.RotateTuneButton.Enabled = true;
                    }
                    else if (this.TuneType == 2)
                    {
                        this.RotateTuneButton.Text = PF70_PF70EC_AutoTune_Page2.RotateTune;
                        this.StaticTuneButton.Enabled = true;
                    }
                    this.TuneStep = 0;
                    this.TuneType = 0;
                    this.Counter = 0;
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    Microsoft.VisualBasic.Interaction.MsgBox(PF70_PF70EC_AutoTune_Page2.UnableToStop, Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                }
                this.Counter++;
                return;
            }

            else if (this.TuneStep == 6)
            {
                //Drive Stopped Cleanup
                if (this.TuneType == 1)
                {
                    // Passing false makes CreatePendingChanges compare the snapshots and rebuild
                    // APPLIEDCHANGESCHANGES; the rotate argument does not change what it does.
                    this.CreatePendingChanges(false, false);
                }

                else if (this.TuneType == 2)
                {
                    this.CreatePendingChanges(false, true);
                }

                // Refreshes the boxes from the wizard cache. Their TextChanged handler clears any
                // info error that SetMinMax set on them.
                this.irvoltagedropTextBox.Text = this.Wizard.GetCachedParameter(this.portNumber, 62).Value.ToString();
                this.fluxcurrentrefTextBox.Text = this.Wizard.GetCachedParameter(this.portNumber, 63).Value.ToString();
                // Only the variant whose third box was left enabled in OnLoad shows parameter 64.
                if (this.ixovoltagedropTextBox.Enabled)
                    this.ixovoltagedropTextBox.Text = this.Wizard.GetCachedParameter(this.portNumber, 64).Value.ToString();

                if (this.TuneType == 1)
                {
                    this.StaticTuneButton.Text = PF70_PF70EC_AutoTune_Page2.StaticTune;
                    this.RotateTuneButton.Enabled = true;
                }

                else if (this.TuneType == 2)
                {
                    this.RotateTuneButton.Text = PF70_PF70EC_AutoTune_Page2.RotateTune;
                    this.StaticTuneButton.Enabled = true;
                }
                this.TuneStep = 0;
                this.TuneType = 0;
                this.Counter = 0;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Ignored unless the state machine is idle. It locks out the other button, snapshots
        /// values on the first tune, and sends StopDrive so that step 1 can wait for bit 0x2 of
        /// parameter 210 to clear.
        /// </summary>
        protected void StaticTuneButton_Click(object sender, System.EventArgs e)
        {
            if (this.TuneStep == 0)
            {
                this.TuneType = 1;
                this.StaticTuneButton.Text = PF70_PF70EC_AutoTune_Page2.PleaseWait;
                this.StaticTuneButton.Refresh();
                this.RotateTuneButton.Enabled = false;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.CreatePendingChanges(true, false);
                this.Counter = 0;

                this.TuneStep = 1;

                this.StopDrive();
            }
        }

        /// <summary>
        /// Same as the static button but with TuneType 2; it also passes (true, false) to
        /// CreatePendingChanges, which only takes the first snapshot.
        /// </summary>
        protected void RotateTuneButton_Click(object sender, System.EventArgs e)
        {
            if (this.TuneStep == 0)
            {
                this.TuneType = 2;
                this.RotateTuneButton.Text = PF70_PF70EC_AutoTune_Page2.PleaseWait;
                this.RotateTuneButton.Refresh();
                this.StaticTuneButton.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                this.CreatePendingChanges(true, false);
                this.Counter = 0;

                this.TuneStep = 1;

                this.StopDrive();

            }
        }

        /// <summary>
        /// With first true, snapshots the parameters only while STOREDVALUES is empty, so every
        /// later tune is compared against the values from before the first tune on this page. With
        /// first false, builds APPLIEDCHANGESCHANGES from each snapshot's CreateUpdatedString and
        /// sets Dirty accordingly. The snapshot order is parametersToWrite, then 64 for family 50
        /// with revision above 1, then 62 and 63.
        /// </summary>
        protected void CreatePendingChanges(bool first, bool rotate)
        {
            TreeWizardForm wizard;
            DeviceAccess deviceAccess;
            if ((first==true) && (this.STOREDVALUES.Count == 0))
                {
                // Store the current values in case the user makes changes in the first place.
                foreach (int i in parametersToWrite)
                {
                    wizard = this.Wizard;
                    deviceAccess = this.DeviceAccessObj;
                    // StoredValue receives the wizard and device objects by reference; the wizard
                    // is copied back into this.Wizard afterwards, while deviceAccess is not copied
                    // back.
                    this.STOREDVALUES.Add(new StoredValue(i, this.portNumber, ref wizard, ref deviceAccess));
                    this.Wizard = wizard;
                }
                // First see if we are dealing with PF70 or PF70EC
                int drvCode, sw, hw=0; string fw="0";
                DeviceAccessObj.GetFamilyCode(this.portNumber, out drvCode);
                DeviceAccessObj.GetProductRev(this.portNumber, out sw, out hw, out fw);
                if ((drvCode == 50) && (sw > 1)) // PF70EC
                {
                    // Store the current values in case the user makes changes in the first place.
                    wizard = this.Wizard;
                    deviceAccess = this.DeviceAccessObj;
                    this.STOREDVALUES.Add(new StoredValue(64, this.portNumber, ref wizard, ref deviceAccess));
                    this.Wizard = wizard;
                }
                // Store the current values in case the user makes changes in the first place.
                wizard = this.Wizard;
                deviceAccess = this.DeviceAccessObj;
                this.STOREDVALUES.Add(new StoredValue(62, this.portNumber, ref wizard, ref deviceAccess));
                this.Wizard = wizard;
                wizard = this.Wizard;
                deviceAccess = this.DeviceAccessObj;
                this.STOREDVALUES.Add(new StoredValue(63, this.portNumber, ref wizard, ref deviceAccess));
                this.Wizard = wizard;
            }
            else if (!first)
            {
                    //See if there was any changes
                    this.APPLIEDCHANGESCHANGES = "";
                    foreach (StoredValue V in this.STOREDVALUES)
                    {
                        if (V.CreateUpdatedString().Length > 0)
                        {
                            // Each non-empty change line is indented by three spaces and ends with
                            // a newline; CreateUpdatedString is called twice per snapshot.
                            this.APPLIEDCHANGESCHANGES += "   " + V.CreateUpdatedString() + System.Environment.NewLine;
                        }
                    }
                    // When nothing changed, Dirty is cleared and the summary becomes the single
                    // NoChanges line; otherwise ChangesMade heads the indented list.
                    if (this.APPLIEDCHANGESCHANGES == "")
                    {
                        this.Dirty = false;
                        this.APPLIEDCHANGESCHANGES = PF70_PF70EC_AutoTune_Page2.NoChanges + System.Environment.NewLine;
                    }
                    else
                    {
                        this.Dirty = true;
                        this.APPLIEDCHANGESCHANGES = PF70_PF70EC_AutoTune_Page2.ChangesMade + System.Environment.NewLine + this.APPLIEDCHANGESCHANGES;
                    }
                    return ;
            }
            return ;
        }

        /// <summary>
        /// Any edit to one of the three boxes clears the info error set on that box, such as a
        /// clamp message from SetMinMax.
        /// </summary>
        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            this.Wizard.WizardInfoProvider.SetError((Control)sender,"");
        }

    }
}
