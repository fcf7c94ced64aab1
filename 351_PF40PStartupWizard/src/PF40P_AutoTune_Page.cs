/*
 * Runs a motor autotune from a wizard page and records what it changed. A static or rotate button
 * starts a test, and each drive status message advances a step state machine through stop, write,
 * run, evaluate and stop again. State lives in TuneType, TuneStep and Counter. Before the first
 * test, CreatePendingChanges snapshots the motor parameters. Afterwards it compares them to build
 * the summary that GetAppliedChanges returns. Showing the page zeroes the four digital input
 * parameters, and hiding it writes back the values saved on show.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;

namespace PF40PStartupWizard
{
	/// <summary>
	/// Wizard page that runs the static and rotate autotune tests.
	/// </summary>
	public class PF40P_AutoTune_Page : WizardPage
	{
		/// <summary>
		/// Reference and feedback setup read from the device in OnPageShow and handed to
		/// driveControl each time control is enabled.
		/// </summary>
		protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
		/// <summary>
		/// DigIn1 to DigIn4 hold the digital input values cached when the page is shown, so
		/// OnPageUnshow can restore them after they were zeroed.
		/// </summary>
		protected int DigIn1;
		protected int DigIn2;
		protected int DigIn3;
		protected int DigIn4;
		/// <summary>
		/// Drive parameter numbers used on this page. Both constructors set the same values.
		/// </summary>
		private int Param_Autotune;
		private int Param_IRVoltageDrop;
		private int Param_FluxCurrentRef;
		private int Param_DigIn1;
		private int Param_DigIn2;
		private int Param_DigIn3;
		private int Param_DigIn4;
		private int Param_MotorNPVolts;
		private int Param_MotorNPHertz;
		private int Param_MaximumVoltage;
		private int Param_MotorNPFLA;
		private int Param_DriveStatus;
		private System.ComponentModel.IContainer components;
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
		protected System.Windows.Forms.Label Label8;
		protected System.Windows.Forms.Panel faultPanel;
		protected System.Windows.Forms.Label fluxcurrentrefLabel;
		protected System.Windows.Forms.Label irvoltagedropLabel;
		protected System.Windows.Forms.Label irvoltagedropLabel2;
		protected System.Windows.Forms.Label fluxcurrentrefLabel2;
		protected RADrvWizardControls.DriveControl driveControl;
		internal System.Windows.Forms.Label infoLabel;
		protected System.Windows.Forms.RichTextBox CautionText;
		protected System.Windows.Forms.Label Label2;
		protected System.Windows.Forms.RichTextBox RichTextBox1;
		/// <summary>
		/// Snapshots of parameter values taken before the first test. Filled only while the
		/// collection is empty, so later tests compare against the very first values.
		/// </summary>
		protected Collection STOREDVALUES;
		protected string APPLIEDCHANGESTESTS;
		protected string APPLIEDCHANGESCHANGES;
		protected TreeWizardForm myWizard;
		/// <summary>
		/// Parameter numbers whose cached values are written to the drive before each test starts.
		/// Filled in OnLoad.
		/// </summary>
		protected Collection parametersToWrite;
		/// <summary>
		/// 0 means no test, 1 static and 2 rotate. Step 2 also writes this value to the autotune
		/// parameter.
		/// </summary>
		protected int TuneType;
		/// <summary>
		/// 0 is idle. Steps 1 to 6 are advanced by driveControl_ReceivedStatusMessage, and
		/// ResetTuneButtons returns it to 0.
		/// </summary>
		protected int TuneStep;
		/// <summary>
		/// Counts status messages in the current step. Steps 1 and 5 give up after 200 messages,
		/// and step 3 stops waiting after 1000.
		/// </summary>
		protected int Counter;
		/// <summary>
		/// Designer constructor. It leaves the text boxes on their designer port of 0.
		/// </summary>
		public PF40P_AutoTune_Page()
		{
			this.Param_Autotune = 127;
			this.Param_IRVoltageDrop = 128;
			this.Param_FluxCurrentRef = 129;
			this.Param_DigIn1 = 51;
			this.Param_DigIn2 = 52;
			this.Param_DigIn3 = 53;
			this.Param_DigIn4 = 54;
			this.Param_MotorNPVolts = 31;
			this.Param_MotorNPHertz = 32;
			this.Param_MaximumVoltage = 88;
			this.Param_MotorNPFLA = 126;
			this.Param_DriveStatus = 6;
			this.STOREDVALUES = new Collection();
			this.APPLIEDCHANGESTESTS = "";
			this.APPLIEDCHANGESCHANGES = "";
			this.myWizard = base.Wizard;
			this.parametersToWrite = new Collection();
			this.InitializeComponent();
		}
		/// <summary>
		/// Runtime constructor. It takes the port from the owning wizard, which must be a
		/// PF40PStartupWizard or the cast throws.
		/// </summary>
		public PF40P_AutoTune_Page(TreeWizardForm parent)
		{
			this.Param_Autotune = 127;
			this.Param_IRVoltageDrop = 128;
			this.Param_FluxCurrentRef = 129;
			this.Param_DigIn1 = 51;
			this.Param_DigIn2 = 52;
			this.Param_DigIn3 = 53;
			this.Param_DigIn4 = 54;
			this.Param_MotorNPVolts = 31;
			this.Param_MotorNPHertz = 32;
			this.Param_MaximumVoltage = 88;
			this.Param_MotorNPFLA = 126;
			this.Param_DriveStatus = 6;
			this.STOREDVALUES = new Collection();
			this.APPLIEDCHANGESTESTS = "";
			this.APPLIEDCHANGESCHANGES = "";
			this.myWizard = base.Wizard;
			this.parametersToWrite = new Collection();
			this.InitializeComponent();
			// The text boxes need the real port so their parameter reads and writes target this
			// device rather than the designer value of 0.
			this.portNumber = ((PF40PStartupWizard)parent).m_Port;
			this.irvoltagedropTextBox.PortNumber = this.portNumber;
			this.fluxcurrentrefTextBox.PortNumber = this.portNumber;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the layout from resources. It binds the two text boxes to parameters 128 and 129
		/// and wires the buttons, text changes and driveControl events to the handlers below.
		/// </summary>
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40P_AutoTune_Page));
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
			this.fluxcurrentrefLabel2 = new System.Windows.Forms.Label();
			this.irvoltagedropLabel2 = new System.Windows.Forms.Label();
			this.fluxcurrentrefLabel = new System.Windows.Forms.Label();
			this.irvoltagedropLabel = new System.Windows.Forms.Label();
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
			((System.ComponentModel.ISupportInitialize)this.rotatecompletedPicture).BeginInit();
			this.checkPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.staticcompletedPicture).BeginInit();
			this.calculatePanel.SuspendLayout();
			this.faultPanel.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			resources.ApplyResources(this.testPanel, "testPanel");
			this.testPanel.Controls.Add(this.infoLabel);
			this.testPanel.Controls.Add(this.Panel1);
			this.testPanel.Controls.Add(this.Label1);
			this.testPanel.Controls.Add(this.checkPanel);
			this.testPanel.Controls.Add(this.StaticTuneButton);
			this.testPanel.Controls.Add(this.RotateTuneButton);
			this.testPanel.Name = "testPanel";
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.infoLabel.Name = "infoLabel";
			resources.ApplyResources(this.Panel1, "Panel1");
			this.Panel1.Controls.Add(this.rotatecompletedLabel);
			this.Panel1.Controls.Add(this.rotatecompletedPicture);
			this.Panel1.Name = "Panel1";
			resources.ApplyResources(this.rotatecompletedLabel, "rotatecompletedLabel");
			this.rotatecompletedLabel.Name = "rotatecompletedLabel";
			resources.ApplyResources(this.rotatecompletedPicture, "rotatecompletedPicture");
			this.rotatecompletedPicture.Name = "rotatecompletedPicture";
			this.rotatecompletedPicture.TabStop = false;
			resources.ApplyResources(this.checkPanel, "checkPanel");
			this.checkPanel.Controls.Add(this.staticcompletedLabel);
			this.checkPanel.Controls.Add(this.staticcompletedPicture);
			this.checkPanel.Name = "checkPanel";
			resources.ApplyResources(this.staticcompletedLabel, "staticcompletedLabel");
			this.staticcompletedLabel.Name = "staticcompletedLabel";
			resources.ApplyResources(this.staticcompletedPicture, "staticcompletedPicture");
			this.staticcompletedPicture.Name = "staticcompletedPicture";
			this.staticcompletedPicture.TabStop = false;
			resources.ApplyResources(this.StaticTuneButton, "StaticTuneButton");
			this.StaticTuneButton.Name = "StaticTuneButton";
			this.StaticTuneButton.Click += new System.EventHandler(this.StaticTuneButton_Click);
			resources.ApplyResources(this.RotateTuneButton, "RotateTuneButton");
			this.RotateTuneButton.Name = "RotateTuneButton";
			this.RotateTuneButton.Click += new System.EventHandler(this.RotateTuneButton_Click);
			resources.ApplyResources(this.Label6, "Label6");
			this.Label6.Name = "Label6";
			resources.ApplyResources(this.calculatePanel, "calculatePanel");
			this.calculatePanel.Controls.Add(this.fluxcurrentrefLabel2);
			this.calculatePanel.Controls.Add(this.irvoltagedropLabel2);
			this.calculatePanel.Controls.Add(this.fluxcurrentrefLabel);
			this.calculatePanel.Controls.Add(this.irvoltagedropLabel);
			this.calculatePanel.Controls.Add(this.fluxcurrentrefTextBox);
			this.calculatePanel.Controls.Add(this.irvoltagedropTextBox);
			this.calculatePanel.Controls.Add(this.Label4);
			this.calculatePanel.Name = "calculatePanel";
			resources.ApplyResources(this.fluxcurrentrefLabel2, "fluxcurrentrefLabel2");
			this.fluxcurrentrefLabel2.Name = "fluxcurrentrefLabel2";
			resources.ApplyResources(this.irvoltagedropLabel2, "irvoltagedropLabel2");
			this.irvoltagedropLabel2.Name = "irvoltagedropLabel2";
			resources.ApplyResources(this.fluxcurrentrefLabel, "fluxcurrentrefLabel");
			this.fluxcurrentrefLabel.Name = "fluxcurrentrefLabel";
			resources.ApplyResources(this.irvoltagedropLabel, "irvoltagedropLabel");
			this.irvoltagedropLabel.Name = "irvoltagedropLabel";
			this.fluxcurrentrefTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.fluxcurrentrefTextBox, "fluxcurrentrefTextBox");
			this.fluxcurrentrefTextBox.Name = "fluxcurrentrefTextBox";
			this.fluxcurrentrefTextBox.OverrideParameterBounds = false;
			this.fluxcurrentrefTextBox.ParameterID = new ZenmeTro.ParameterID(0, 129, ZenmeTro.ParameterType.RealParameter);
			this.fluxcurrentrefTextBox.ParameterNumber = 129;
			this.fluxcurrentrefTextBox.PortNumber = 0;
			this.fluxcurrentrefTextBox.UserEngMaxValue = "0";
			this.fluxcurrentrefTextBox.UserEngMinValue = "0";
			this.fluxcurrentrefTextBox.UserInternalMaxValue = 0;
			this.fluxcurrentrefTextBox.UserInternalMinValue = 0;
			this.fluxcurrentrefTextBox.TextChanged += new System.EventHandler(this.UnsetInfoDueToTextChanged);
			this.irvoltagedropTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.irvoltagedropTextBox, "irvoltagedropTextBox");
			this.irvoltagedropTextBox.Name = "irvoltagedropTextBox";
			this.irvoltagedropTextBox.OverrideParameterBounds = false;
			this.irvoltagedropTextBox.ParameterID = new ZenmeTro.ParameterID(0, 128, ZenmeTro.ParameterType.RealParameter);
			this.irvoltagedropTextBox.ParameterNumber = 128;
			this.irvoltagedropTextBox.PortNumber = 0;
			this.irvoltagedropTextBox.UserEngMaxValue = "0";
			this.irvoltagedropTextBox.UserEngMinValue = "0";
			this.irvoltagedropTextBox.UserInternalMaxValue = 0;
			this.irvoltagedropTextBox.UserInternalMinValue = 0;
			this.irvoltagedropTextBox.TextChanged += new System.EventHandler(this.UnsetInfoDueToTextChanged);
			resources.ApplyResources(this.Label4, "Label4");
			this.Label4.Name = "Label4";
			resources.ApplyResources(this.Label8, "Label8");
			this.Label8.Name = "Label8";
			resources.ApplyResources(this.faultPanel, "faultPanel");
			this.faultPanel.Controls.Add(this.Label8);
			this.faultPanel.Name = "faultPanel";
			resources.ApplyResources(this.driveControl, "driveControl");
			this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.driveControl.DriveLogicCommand = 0;
			this.driveControl.Name = "driveControl";
			this.driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(this.driveControl_ReceivedErrorMessage);
			this.driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(this.driveControl_ReceivedStatusMessage);
			resources.ApplyResources(this.CautionText, "CautionText");
			this.CautionText.BackColor = System.Drawing.SystemColors.Control;
			this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CautionText.Name = "CautionText";
			this.CautionText.ReadOnly = true;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
			this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RichTextBox1.Name = "RichTextBox1";
			this.RichTextBox1.ReadOnly = true;
			base.Controls.Add(this.RichTextBox1);
			base.Controls.Add(this.CautionText);
			base.Controls.Add(this.driveControl);
			base.Controls.Add(this.Label6);
			base.Controls.Add(this.titleLabel);
			base.Controls.Add(this.testPanel);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.calculatePanel);
			base.Controls.Add(this.faultPanel);
			base.Name = "PF40P_AutoTune_Page";
			resources.ApplyResources(this, "$this");
			this.testPanel.ResumeLayout(false);
			this.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.rotatecompletedPicture).EndInit();
			this.checkPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.staticcompletedPicture).EndInit();
			this.calculatePanel.ResumeLayout(false);
			this.calculatePanel.PerformLayout();
			this.faultPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no wizard or device, so all parameter access is skipped.
			if (base.DesignMode)
			{
				base.OnLoad(e);
				return;
			}
			this.TuneType = 0;
			this.TuneStep = 0;
			this.CautionText.Rtf = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.Caution;
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.irvoltagedropLabel, "[P" + this.irvoltagedropTextBox.ParameterNumber.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.irvoltagedropTextBox.ParameterNumber).pi.strName + "]");
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.fluxcurrentrefLabel, "[P" + this.fluxcurrentrefTextBox.ParameterNumber.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.fluxcurrentrefTextBox.ParameterNumber).pi.strName + "]");
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.StaticTuneButton, global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.InitStatic);
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardToolTip.SetToolTip(this.RotateTuneButton, global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.InitRotate);
			// Clears Dirty before any clamp in ModifyMinMax, so only a later completed test
			// decides whether the page reports changes.
			base.Dirty = false;
			// Lets the page's own limits apply to the flux current text box. ModifyMinMax then
			// sets the maximum to the motor nameplate FLA.
			this.fluxcurrentrefTextBox.OverrideParameterBounds = true;
			this.ModifyMinMax();
			// These four motor parameters are written back to the drive in step 2 and snapshotted
			// before the first test.
			this.parametersToWrite.Add(this.Param_MotorNPVolts, null, null, null);
			this.parametersToWrite.Add(this.Param_MotorNPHertz, null, null, null);
			this.parametersToWrite.Add(this.Param_MaximumVoltage, null, null, null);
			this.parametersToWrite.Add(this.Param_MotorNPFLA, null, null, null);
			base.OnLoad(e);
		}
		/// <summary>
		/// Reapplies the FLA limit before the base validation, so a nameplate FLA changed on
		/// another page is checked too.
		/// </summary>
		public override bool IsPageLegal()
		{
			this.ModifyMinMax();
			return base.IsPageLegal();
		}
		/// <summary>
		/// Returns at most two entries: test results and changed values. Both strings are built
		/// ending in Environment.NewLine, which is cut off the returned text only; the fields keep
		/// it, so a later test result is appended on a line of its own.
		/// </summary>
		public override ArrayList GetAppliedChanges()
		{
			ArrayList arrayList = new ArrayList();
			if (Operators.CompareString(this.APPLIEDCHANGESTESTS, "", false) != 0)
			{
				arrayList.Add(this.APPLIEDCHANGESTESTS.Substring(0, this.APPLIEDCHANGESTESTS.Length - Environment.NewLine.Length));
			}
			if (Operators.CompareString(this.APPLIEDCHANGESCHANGES, "", false) != 0)
			{
				arrayList.Add(this.APPLIEDCHANGESCHANGES.Substring(0, this.APPLIEDCHANGESCHANGES.Length - Environment.NewLine.Length));
			}
			return arrayList;
		}
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
		}
		/// <summary>
		/// Clamps the cached value of the box's parameter into newMin..newMax and shows an error
		/// naming the old and new value. It then stores the range as the box's user limits. For
		/// example, with newMax "4.2" and a cached value of 5.0, the text and the cache both become
		/// "4.2". Boxes with no parameter number are left alone.
		/// </summary>
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0)
			{
				// Both comparisons parse the cached engineering value and the limit strings as
				// doubles.
				if (Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
				{
					((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.NewMaxChange, ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
					((RADrvWizardControls.RADrvAPIForm)base.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMax);
				}
				else if (Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
				{
					((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.NewMinChange, ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
					((RADrvWizardControls.RADrvAPIForm)base.Wizard).SetCachedParameter(this.portNumber, myTextBox.ParameterNumber, newMin);
				}
				// The limits are set even when no clamp happened, so later typing is held to the
				// same range.
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}
		/// <summary>
		/// The flux current reference is held between 0 and the cached motor nameplate FLA.
		/// </summary>
		protected void ModifyMinMax()
		{
			this.SetMinMax(ref this.fluxcurrentrefTextBox, ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.Param_MotorNPFLA).piEng.strEngValue, "0");
		}
		/// <summary>
		/// Saves the four digital inputs and zeroes them when writable. It then picks one of three
		/// states: online and writable enables testing and starts drive control, offline shows the
		/// offline text, and read-only shows the read-only text.
		/// </summary>
		public override void OnPageShow()
		{
			this.faultPanel.Visible = false;
			this.testPanel.Visible = true;
			this.DigIn1 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.Param_DigIn1).InternalValue;
			this.DigIn2 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.Param_DigIn2).InternalValue;
			this.DigIn3 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.Param_DigIn3).InternalValue;
			this.DigIn4 = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.Param_DigIn4).InternalValue;
			bool isOnline;
			base.DeviceAccessObj.IsDeviceOnline(out isOnline);
			bool readOnlyMode = base.DeviceAccessObj.ReadOnlyMode;
			// The zero writes happen only when writable. Offline writes use the same call as
			// online ones.
			if (!readOnlyMode)
			{
				base.Wizard.WriteInternalValueToParameter(0L, this.Param_DigIn1, this.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0L, this.Param_DigIn2, this.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0L, this.Param_DigIn3, this.portNumber, false);
				base.Wizard.WriteInternalValueToParameter(0L, this.Param_DigIn4, this.portNumber, false);
			}
			// Reference info must be read before EnableDriveControl, which passes it on to
			// driveControl again.
			if (isOnline && !readOnlyMode)
			{
				this.testPanel.Enabled = true;
				this.infoLabel.Visible = false;
				base.DeviceAccessObj.GetReferenceOrFeedBackInfo(out this.referenceAndFeedbackInfo);
				this.driveControl.SetReferenceAndFeedbackInfo(this.referenceAndFeedbackInfo);
				this.EnableDriveControl();
				return;
			}
			if (!readOnlyMode)
			{
				this.testPanel.Enabled = false;
				this.infoLabel.Visible = true;
				this.infoLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.DriveOffline;
				return;
			}
			this.testPanel.Enabled = false;
			this.infoLabel.Visible = true;
			this.infoLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.ReadOnlyMode;
		}
		/// <summary>
		/// Re-enables both buttons and stops drive control if it is running. When writable, it
		/// restores the digital input values saved by OnPageShow.
		/// </summary>
		public override void OnPageUnshow()
		{
			this.StaticTuneButton.Enabled = true;
			this.RotateTuneButton.Enabled = true;
			if (this.driveControl.ControlThreadIsRunning)
			{
				this.DisableDriveControl();
			}
			if (!base.DeviceAccessObj.ReadOnlyMode)
			{
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn1, this.Param_DigIn1, this.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn2, this.Param_DigIn2, this.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn3, this.Param_DigIn3, this.portNumber, false);
				base.Wizard.WriteInternalValueToParameter((long)this.DigIn4, this.Param_DigIn4, this.portNumber, false);
			}
		}
		/// <summary>
		/// Starts the drive control thread with reference text "5" and the value 5 passed to
		/// StartDriveControl. The thread's status messages drive the tune state machine.
		/// </summary>
		protected void EnableDriveControl()
		{
			this.driveControl.SetReferenceAndFeedbackInfo(this.referenceAndFeedbackInfo);
			this.driveControl.SetDriveReferenceText("5");
			this.driveControl.StartDriveControl(base.DeviceAccessObj, 5);
		}
		/// <summary>
		/// Sets the logic command to 1 and the reference to 0 before stopping the control thread.
		/// The wait cursor shows during the stop.
		/// </summary>
		protected void DisableDriveControl()
		{
			Cursor.Current = Cursors.WaitCursor;
			this.driveControl.DriveLogicCommand = 1;
			this.driveControl.DriveReference = 0;
			this.driveControl.StopDriveControl();
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Sends command 18, then returns the command to 0 so the same value can be sent again
		/// later.
		/// </summary>
		protected void StartDrive()
		{
			this.driveControl.DriveLogicCommand = 18;
			this.driveControl.DriveLogicCommand = 0;
		}
		/// <summary>
		/// Sends command 9, then returns the command to 0, in the same way as StartDrive.
		/// </summary>
		protected void StopDrive()
		{
			this.driveControl.DriveLogicCommand = 9;
			this.driveControl.DriveLogicCommand = 0;
		}
		/// <summary>
		/// On loss of control, the page reports the error, clears tune state, disables both buttons
		/// and stops control. Both buttons stay disabled until the page is shown again.
		/// </summary>
		protected void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
		{
			MessageBox.Show(global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.ControlErrorMessage, global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.ControlError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			// ResetTuneButtons re-enables one button, so the two lines after it must follow.
			this.ResetTuneButtons();
			this.StaticTuneButton.Enabled = false;
			this.RotateTuneButton.Enabled = false;
			this.DisableDriveControl();
		}
		/// <summary>
		/// Runs once per status message from driveControl, and each call does at most one step.
		/// Steps 1 and 5 wait for the low bit of the status parameter to clear. Step 2 writes
		/// parameters and starts the drive. Step 3 waits for the autotune parameter to change. Step
		/// 4 judges the result and stops the drive. Step 6 builds the summary.
		/// </summary>
		protected void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
		{
			// No test is running, so messages are ignored.
			if (this.TuneStep == 0)
			{
				return;
			}
			// Waits for the StopDrive sent by the button click to take effect before writing any
			// parameters.
			if (this.TuneStep == 1)
			{
				int driveStatus;
				base.DeviceAccessObj.GetParameterValue(this.portNumber, this.Param_DriveStatus, out driveStatus);
				if ((driveStatus & 1) == 0)
				{
					this.TuneStep = 2;
				}
				else if (this.Counter > 200)
				{
					// After more than 200 messages without the bit clearing, the test is
					// abandoned. ResetTuneButtons sets TuneStep to 0.
					this.ResetTuneButtons();
					Interaction.MsgBox(global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.UnableToStop, MsgBoxStyle.OkOnly, null);
				}
				this.Counter++;
				return;
			}
			// Writes each parameter in parametersToWrite with its cached value, then requests the
			// tune through the autotune parameter and starts the drive.
			if (this.TuneStep == 2)
			{
				IEnumerator enumerator = default(IEnumerator);
				try
				{
					enumerator = this.parametersToWrite.GetEnumerator();
					while (enumerator.MoveNext())
					{
						int value = Conversions.ToInteger(enumerator.Current);
						base.Wizard.WriteInternalValueToParameter((long)((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, value).pi.nValue, value, this.portNumber, false);
					}
				}
				finally
				{
					if (enumerator is IDisposable)
					{
						(enumerator as IDisposable).Dispose();
					}
				}
				// Counter is reset here because step 3 counts to 1000 from zero.
				base.DeviceAccessObj.SetParameterValue(this.portNumber, this.Param_Autotune, this.TuneType);
				this.Counter = 0;
				this.TuneStep = 3;
				this.StartDrive();
				return;
			}
			// Keeps waiting while the autotune parameter still equals TuneType. For example, with
			// TuneType 1, reads of 1 continue until Counter passes 1000. A read of 0, or any other
			// value, moves on to step 4 at once.
			if (this.TuneStep == 3)
			{
				int autotune = this.TuneType;
				base.DeviceAccessObj.GetParameterValue(this.portNumber, this.Param_Autotune, out autotune);
				if (autotune == this.TuneType && this.Counter <= 1000)
				{
					this.Counter++;
					return;
				}
				this.TuneStep = 4;
				return;
			}
			// Decides the result in this order: the fault bit in the logic status first, then an
			// autotune value of 0 as success. Anything else, such as the value still set after
			// 1000 messages, counts as a timeout.
			if (this.TuneStep == 4)
			{
				int autotuneValue;
				base.DeviceAccessObj.GetParameterValue(this.portNumber, this.Param_Autotune, out autotuneValue);
				// Bit 128 of DriveLogicStatus is checked as the fault bit. The fault is cleared on
				// the device before the page reports it.
				int faultBit = 128;
				if ((this.driveControl.DriveLogicStatus & faultBit) == faultBit)
				{
					base.DeviceAccessObj.ClearDeviceFaultOrEvent(this.portNumber);
					if (this.TuneType == 1)
					{
						this.staticcompletedLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.TestCompleteFault;
						this.APPLIEDCHANGESTESTS = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.StaticFaulted + Environment.NewLine;
					}
					else if (this.TuneType == 2)
					{
						this.rotatecompletedLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.TestCompleteFault;
						this.APPLIEDCHANGESTESTS = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.RotateFaulted + Environment.NewLine;
					}
					this.faultPanel.Visible = true;
					this.calculatePanel.Visible = false;
					this.calculatePanel.Enabled = false;
				}
				else if (autotuneValue == 0)
				{
					// Success appends to APPLIEDCHANGESTESTS, so a static pass and a rotate pass
					// can both be listed. The fault and timeout branches replace the whole text
					// instead.
					if (this.TuneType == 1)
					{
						this.staticcompletedLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.TestCompleteYes;
						this.staticcompletedPicture.Visible = true;
						this.APPLIEDCHANGESTESTS = this.APPLIEDCHANGESTESTS + global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.StaticSuccess + Environment.NewLine;
					}
					else if (this.TuneType == 2)
					{
						this.rotatecompletedLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.TestCompleteYes;
						this.rotatecompletedPicture.Visible = true;
						this.APPLIEDCHANGESTESTS = this.APPLIEDCHANGESTESTS + global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.RotateSuccess + Environment.NewLine;
					}
				}
				else
				{
					if (this.TuneType == 1)
					{
						this.staticcompletedLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.TestCompleteTimeout;
						this.APPLIEDCHANGESTESTS = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.StaticTimeout + Environment.NewLine;
					}
					else if (this.TuneType == 2)
					{
						this.rotatecompletedLabel.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.TestCompleteTimeout;
						this.APPLIEDCHANGESTESTS = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.RotateTimeout + Environment.NewLine;
					}
					// A timeout hides the fault panel and shows the calculate panel, so both
					// values can be edited by hand.
					this.faultPanel.Visible = false;
					this.calculatePanel.Visible = true;
					this.calculatePanel.Enabled = true;
				}
				// After any result, the drive is stopped and step 5 waits for that stop, as step 1
				// does.
				this.TuneStep = 5;
				this.Counter = 0;
				this.StopDrive();
				return;
			}
			// Same wait as step 1, on the stop sent at the end of step 4.
			if (this.TuneStep == 5)
			{
				int driveStatus;
				base.DeviceAccessObj.GetParameterValue(this.portNumber, this.Param_DriveStatus, out driveStatus);
				if ((driveStatus & 1) == 0)
				{
					this.TuneStep = 6;
				}
				else if (this.Counter > 200)
				{
					this.ResetTuneButtons();
					Interaction.MsgBox(global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.UnableToStop, MsgBoxStyle.OkOnly, null);
				}
				this.Counter++;
				return;
			}
			// Builds the change summary against the snapshots, shows the new IR voltage drop and
			// flux current values, and returns to idle. This step runs once, because
			// ResetTuneButtons sets TuneStep to 0.
			if (this.TuneStep == 6)
			{
				if (this.TuneType == 1)
				{
					this.CreatePendingChanges(false, false);
				}
				else if (this.TuneType == 2)
				{
					this.CreatePendingChanges(false, true);
				}
				// Values come from the wizard cache, so they show the tuned results only as far as
				// the cache holds them.
				this.irvoltagedropTextBox.Text = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.Param_IRVoltageDrop).Value.ToString();
				this.fluxcurrentrefTextBox.Text = ((RADrvWizardControls.RADrvAPIForm)base.Wizard).GetCachedParameter(this.portNumber, this.Param_FluxCurrentRef).Value.ToString();
				this.ResetTuneButtons();
			}
		}
		/// <summary>
		/// Restores the label of the button that started the test and re-enables the other one. It
		/// then clears step, type and counter, so it must run while TuneType still names the test.
		/// </summary>
		private void ResetTuneButtons()
		{
			if (this.TuneType == 1)
			{
				this.StaticTuneButton.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.StaticTune;
				this.RotateTuneButton.Enabled = true;
			}
			else if (this.TuneType == 2)
			{
				this.RotateTuneButton.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.RotateTune;
				this.StaticTuneButton.Enabled = true;
			}
			this.TuneStep = 0;
			this.TuneType = 0;
			this.Counter = 0;
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Ignored unless idle. It marks a static tune, locks the other button, takes snapshots and
		/// enters step 1 with a stop command. Later status messages carry the test on from there.
		/// </summary>
		protected void StaticTuneButton_Click(object sender, EventArgs e)
		{
			if (this.TuneStep == 0)
			{
				this.TuneType = 1;
				this.StaticTuneButton.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.PleaseWait;
				// Refresh repaints the wait text at once, since the handler keeps the UI thread
				// until it returns.
				this.StaticTuneButton.Refresh();
				this.RotateTuneButton.Enabled = false;
				Cursor.Current = Cursors.WaitCursor;
				// Takes the before-test snapshots. It does nothing if snapshots already exist.
				this.CreatePendingChanges(true, false);
				this.Counter = 0;
				this.TuneStep = 1;
				this.StopDrive();
			}
		}
		/// <summary>
		/// Same as the static click, but with TuneType 2, which is written to the autotune
		/// parameter in step 2.
		/// </summary>
		protected void RotateTuneButton_Click(object sender, EventArgs e)
		{
			if (this.TuneStep == 0)
			{
				this.TuneType = 2;
				this.RotateTuneButton.Text = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.PleaseWait;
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
		/// With first set, it snapshots the parameters only if none are stored yet: the four in
		/// parametersToWrite plus parameters 128 and 129, six in all. Without first, it rebuilds
		/// APPLIEDCHANGESCHANGES from every snapshot that reports a change and sets Dirty to match.
		/// A call with first set and existing snapshots does nothing.
		/// </summary>
		protected void CreatePendingChanges(bool first, bool rotate)
		{
			if (first && this.STOREDVALUES.Count == 0)
			{
				IEnumerator enumerator = default(IEnumerator);
				try
				{
					enumerator = this.parametersToWrite.GetEnumerator();
					while (enumerator.MoveNext())
					{
						int value = Conversions.ToInteger(enumerator.Current);
						this.AddStoredValue(value);
					}
				}
				finally
				{
					if (enumerator is IDisposable)
					{
						(enumerator as IDisposable).Dispose();
					}
				}
				this.AddStoredValue(this.irvoltagedropTextBox.ParameterNumber);
				this.AddStoredValue(this.fluxcurrentrefTextBox.ParameterNumber);
				return;
			}
			if (!first)
			{
				this.APPLIEDCHANGESCHANGES = "";
				IEnumerator enumerator2 = default(IEnumerator);
				try
				{
					enumerator2 = this.STOREDVALUES.GetEnumerator();
					while (enumerator2.MoveNext())
					{
						StoredValue storedValue = (StoredValue)enumerator2.Current;
						// Each changed entry goes on its own line, indented by three spaces.
						if (storedValue.CreateUpdatedString().Length > 0)
						{
							this.APPLIEDCHANGESCHANGES = this.APPLIEDCHANGESCHANGES + "   " + storedValue.CreateUpdatedString() + Environment.NewLine;
						}
					}
				}
				finally
				{
					if (enumerator2 is IDisposable)
					{
						(enumerator2 as IDisposable).Dispose();
					}
				}
				// If no snapshot reports a change, the summary says so and the page is not dirty.
				if (Operators.CompareString(this.APPLIEDCHANGESCHANGES, "", false) == 0)
				{
					base.Dirty = false;
					this.APPLIEDCHANGESCHANGES = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.NoChanges + Environment.NewLine;
					return;
				}
				base.Dirty = true;
				// The header goes first, above the indented lines built above.
				this.APPLIEDCHANGESCHANGES = global::PF40PStartupWizard.My.Resources.PF40P_AutoTune_Page2.ChangesMade + Environment.NewLine + this.APPLIEDCHANGESCHANGES;
			}
		}
		/// <summary>
		/// Creates one snapshot for the parameter on this page's port and adds it to STOREDVALUES.
		/// </summary>
		private void AddStoredValue(int parameterNumber)
		{
			TreeWizardForm wizard = base.Wizard;
			DeviceAccess deviceAccess = base.DeviceAccessObj;
			StoredValue storedValue = new StoredValue(parameterNumber, this.portNumber, ref wizard, ref deviceAccess);
			// The wizard is passed by ref, so any reference the constructor puts back is copied
			// into base.Wizard.
			base.Wizard = wizard;
			this.STOREDVALUES.Add(storedValue, null, null, null);
		}
		/// <summary>
		/// Clears the clamp error set by SetMinMax as soon as the user edits the box.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			((RADrvWizardControls.RADrvAPIForm)base.Wizard).WizardInfoProvider.SetError((Control)sender, "");
		}
	}
}
