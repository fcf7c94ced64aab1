/*
 * Wizard page that edits the drive's motor control mode together with its V/Hz, feedback and PM
 * configuration parameters through parameter-bound controls. OnLoad subscribes to value-change
 * events of the cached parameters for the mode and the two feedback links, then replays the
 * handlers once so the controls match current values. A plain combo box mirrors the mode parameter
 * through a fixed value-to-index table, and equality checks keep the two combos from rewriting
 * each other. Mode and feedback changes both end in UpdatePMConfig_ParameterChange, which checks
 * boxes bound to parameter 80. Feedback link changes ask the parent wizard to remove and add
 * encoder pages.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;

namespace PF755_StartupWizard
{
	/// <summary>
	/// Wizard, DeviceAccessObj and the page load sequence used below come from the WizardPage base
	/// class, since this class does not declare them.
	/// </summary>
	public class PF755_MotorControl : RADrvWizardControls.WizardPage
	{
		#region Local Variables
		
		/// <summary>
		/// Stores a reference to our parent class and implements IPF750_EncoderAddRemoveable
		/// </summary>
		protected iPF750_encoderAddRemovable myparent;
		
		/// <summary>
		/// Values to monitor changes to linking for dynamic page creation
		/// </summary>
		protected  ParameterID m_pidOldPrimarySpeedFdbkLinked;  
		
		/// <summary>
		/// Values to monitor changes to linking for dynamic page creation
		/// </summary>
		protected  ParameterID m_pidOldPositionFdbkkLinked;
		
		/// <summary>
		/// Variable to ignore motor control mode selection changes until loaded page
		/// </summary>
		protected bool PageLoaded;
		
		#endregion

		/// <summary>
		/// Designer container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Controls

		protected System.Windows.Forms.Label	titleLabel;
		private System.Windows.Forms.Label		motorControlModeLabel;
		private System.Windows.Forms.Label		breakFrequencyLabel;
		private System.Windows.Forms.Label		spdTrqPosModeLabel;
		private System.Windows.Forms.Label		maxVoltageLabel;
		private System.Windows.Forms.Label		startAccelBoostLabel;
		private System.Windows.Forms.Label		feedbackLabel;
		private System.Windows.Forms.Label		runBoostLabel;
		private System.Windows.Forms.Label		breakVoltageLabel;
		protected System.Windows.Forms.GroupBox	GroupBox1;
		private RADrvWizardControls.ParameterComboBox	spdTrqPosModeCB;
		/// <summary>
		/// Bound to parameter 35 on port 0; its cached value drives the mirror combo, ModifyEnabled
		/// and UpdatePMConfig_ParameterChange.
		/// </summary>
		private RADrvWizardControls.ParameterComboBox	motorControlModeParamCB;
		private RADrvWizardControls.ParameterTextBox	runBoostTB;
		private RADrvWizardControls.ParameterTextBox	startAccelBoostTB;
		private RADrvWizardControls.ParameterTextBox	breakVoltageTB;
		private RADrvWizardControls.ParameterTextBox	breakFrequencyTB;
		private RADrvWizardControls.ParameterTextBox	maxVoltageTB;
		/// <summary>
		/// Indirect controls for parameters 125 and 135; their ParameterLinkID is the linked
		/// parameter, and a change of it triggers the encoder page swap.
		/// </summary>
		private RADrvWizardControls.ParameterIndirectControl	primarySpeedFeedbackIC;
		private RADrvWizardControls.ParameterIndirectControl	positionFeedbackIC;
		protected System.Windows.Forms.Label	runboostLabel2;
		protected System.Windows.Forms.Label	startAccelBoostLabel2;
		protected System.Windows.Forms.Label	maxVoltageLabel2;
		protected System.Windows.Forms.Label	breakvoltageLabel2;
		protected System.Windows.Forms.Label	breakfrequencyLabel2;
		private RADrvWizardControls.PopupParameterHolder	positionFeedbackHolder;
		private RADrvWizardControls.PopupParameterHolder	primarySpeedFeedbackHolder;
		private RADrvWizardControls.ParameterDescUnits		parameterDescUnits1;
		private RADrvWizardControls.ParameterDescUnits		parameterDescUnits2;
		private RADrvWizardControls.ParameterComboBox		VHzCurveCB;
		private System.Windows.Forms.Label		VHzCurveLabel;
		private RADrvWizardControls.ParameterDescUnits		P_1SpeedUnitsDU;
		private RADrvWizardControls.ParameterComboBox		P_1SpeedUnitsCB;
		/// <summary>
		/// Plain combo in which items 0 to 4 stand for parameter values 0, 1, 3, 6 and 10, and an
		/// optional item 5 holds any other value read from the drive.
		/// </summary>
		private System.Windows.Forms.ComboBox motorControlModeCB1;
		/// <summary>
		/// All six boxes are bound to parameter 80; PMConfig1 to PMConfig5 set BitNumber 1 to 5,
		/// and OnLoad enables each one only when the matching bit of the parameter's maximum value
		/// is set.
		/// </summary>
		private RADrvWizardControls.ParameterCheckBox PMConfig0CheckBox;
		private RADrvWizardControls.ParameterCheckBox PMConfig1CheckBox;
		private RADrvWizardControls.ParameterCheckBox PMConfig2CheckBox;
		private RADrvWizardControls.ParameterCheckBox PMConfig3CheckBox;
		private RADrvWizardControls.ParameterCheckBox PMConfig4CheckBox;
		private RADrvWizardControls.ParameterCheckBox PMConfig5CheckBox;
		
		#endregion
	
		#region Constructors

		/// <summary>
		/// Value shown by item 5 of motorControlModeCB1; it stays -1 until
		/// motorControlMode_ParameterChange sees a value outside 0, 1, 3, 6 and 10, and it is
		/// written back when item 5 is picked.
		/// </summary>
		private int m_motorControlAdditionalEnum=-1;

		/// <summary>
		/// Constructor for cloning - do not use
		/// </summary>
		public PF755_MotorControl() : base()
		{
			// This constructor takes no wizard argument, so myparent is left null.
			InitializeComponent();
			
			// Setup the bubble-up image events so that the Indirect
			//   controls can get to the parameter value change events.

			this.parameterDescUnits2.ParameterID = this.primarySpeedFeedbackIC.ParameterID;
			// Points each description control at the same parameter as its indirect control: 135
			// for position, 125 for speed.
			this.parameterDescUnits1.ParameterID = this.positionFeedbackIC.ParameterID;

		}

		/// <summary>
		/// Constructor for main use
		/// </summary>
		public PF755_MotorControl(iPF750_encoderAddRemovable mywizard)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Setup the bubble-up image events so that the Indirect
			//   controls can get to the parameter value change events.
			if(!DesignMode)
			{
				// The parent is stored only outside design mode, and it receives the encoder page
				// add and remove requests.
				myparent = mywizard;
			}
			this.parameterDescUnits2.ParameterID = this.primarySpeedFeedbackIC.ParameterID;
			this.parameterDescUnits1.ParameterID = this.positionFeedbackIC.ParameterID;
		}
		#endregion

		/// <summary>
		/// Order matters here: old links are recorded and handlers subscribed before the handlers
		/// are replayed, and PageLoaded is set last so the replay does not write back to the mode
		/// parameter.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no wizard or drive to read, so nothing below runs.
			if(DesignMode)
				return;


			ParameterID parmid = motorControlModeParamCB.ParameterID;
			// Tooltip text is the parameter number plus its cached name; for example, number 35
			// gives [P35 - followed by the name and a closing bracket.
			this.Wizard.WizardToolTip.SetToolTip(this.motorControlModeLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]");

			parmid = spdTrqPosModeCB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.spdTrqPosModeLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]");

			parmid = VHzCurveCB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.VHzCurveLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]" );

			parmid = runBoostTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.runBoostLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]");

			parmid = startAccelBoostTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.startAccelBoostLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]");

			parmid = breakVoltageTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.breakVoltageLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]");

			parmid = breakFrequencyTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.breakFrequencyLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]");

			parmid = maxVoltageTB.ParameterID;
			this.Wizard.WizardToolTip.SetToolTip(this.maxVoltageLabel, "[P" + parmid.Number.ToString() + " - " + this.Wizard.GetCachedParameter(parmid).pi.strName + "]");

			
			// Because the current links are recorded here, the replayed link handlers below add or
			// remove encoder pages only if a link differs from this recorded value.
			m_pidOldPrimarySpeedFdbkLinked = this.primarySpeedFeedbackIC.ParameterLinkID;
			m_pidOldPositionFdbkkLinked = this.positionFeedbackIC.ParameterLinkID;
			// Each value change of these cached parameters calls back into this page: parameters
			// 125 and 135 call the link handlers, and the mode parameter calls the mode handler.
			Wizard.GetCachedParameter(this.primarySpeedFeedbackIC.ParameterID).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(this.primarySpeedFeedbackIC_ParameterLinkIDChange);
			Wizard.GetCachedParameter(this.positionFeedbackIC.ParameterID).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(this.positionFeedbackIC_ParameterLinkIDChange);
			Wizard.GetCachedParameter(this.motorControlModeParamCB.ParameterID).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(this.motorControlMode_ParameterChange);

			// When the speed feedback links to a nonzero port whose config code is 33, the page
			// also listens to one parameter on that port: 6 if the link is parameter 5, otherwise
			// 36. For example, a link to port 4 parameter 5 subscribes to port 4 parameter 6.
			if(this.primarySpeedFeedbackIC.ParameterLinkID != null)
			{
				if(this.primarySpeedFeedbackIC.ParameterLinkID.Port > 0)
				{
					int nCFGCode;
					this.DeviceAccessObj.GetConfigCode(this.primarySpeedFeedbackIC.ParameterLinkID.Port, out nCFGCode);

					if(nCFGCode == 33)
					{
						ParameterID pid;
						if(this.primarySpeedFeedbackIC.ParameterLinkID.Number == 5)
							pid = new ParameterID(this.primarySpeedFeedbackIC.ParameterLinkID.Port, 6, ParameterType.RealParameter);
						else
							pid = new ParameterID(this.primarySpeedFeedbackIC.ParameterLinkID.Port, 36, ParameterType.RealParameter);
						
						Wizard.GetCachedParameter(pid).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(this.motorControlMode_ParameterChange);
					}
				}
			}

			// Mask example: a maximum of 0x23 enables PMConfig0, PMConfig1 and PMConfig5 and
			// disables the other three.
			int mask = Wizard.GetCachedParameter(this.PMConfig0CheckBox.ParameterID).pi.nMaxValue;

			PMConfig0CheckBox.Enabled = (mask & 0x01) == 0x01;
			PMConfig1CheckBox.Enabled = (mask & 0x02) == 0x02;
			PMConfig2CheckBox.Enabled = (mask & 0x04) == 0x04;
			PMConfig3CheckBox.Enabled = (mask & 0x08) == 0x08;
			PMConfig4CheckBox.Enabled = (mask & 0x10) == 0x10;
			PMConfig5CheckBox.Enabled = (mask & 0x20) == 0x20;

			// Update all controls
			base.OnLoad (e);
			// The handlers are replayed with empty arguments and this page as sender so the
			// controls reflect the current values.
			primarySpeedFeedbackIC_ParameterLinkIDChange(this, new RADrvWizardControls.ParameterValueEventArgs("", 0, 0, 0));
			positionFeedbackIC_ParameterLinkIDChange(this, new RADrvWizardControls.ParameterValueEventArgs("", 0, 0, 0));

			// PageLoaded is still false here, so setting the mirror combo does not write the mode
			// parameter back.
			this.motorControlMode_ParameterChange(this, new RADrvWizardControls.ParameterValueEventArgs("", 0, 0, 0));

			motorControlModeParamCB.LoadParameterComboBox();
			// From here on, picks in motorControlModeCB1 are copied to motorControlModeParamCB.
			this.PageLoaded = true;
		}
		
		/// <summary>
		/// The PMConfig is set automatically depending on the contents of motorControlMode.
		/// If a motorControlMode is chosen that requires much mort data than we can enter in a small wizard page e.g. permanent magnet motor,
		/// a PMConfig option is chosen resulting in those parameters being set as well.
		/// </summary>
		private void UpdatePMConfig_ParameterChange(object sender, RADrvWizardControls.ParameterValueEventArgs e)
		{
			// Picks a check box pattern for parameter 80 from the mode value and the speed
			// feedback device. Modes 4, 5, 6 and 10 get a pattern; any other mode, and any device
			// case without a rule, restores parameter 80 to its original internal value. In every
			// pattern, mode 10 checks PMConfig5 and clears PMConfig1, while modes 4 to 6 do the
			// reverse.
			CachedParameter cp_motorControl = Wizard.GetCachedParameter(this.motorControlModeParamCB.ParameterID);
			CachedParameter cp_pmConfig = Wizard.GetCachedParameter(this.PMConfig0CheckBox.ParameterID);

			//check if motorControlMode is BLPM,BLDC or DCMotor 
			if (cp_motorControl.InternalValue == 4 || cp_motorControl.InternalValue == 5 || cp_motorControl.InternalValue == 6 || cp_motorControl.InternalValue == 10)
			{
				//check if feedback device is an encoder
				if (this.primarySpeedFeedbackIC.ParameterLinkID != null)
				{
					// A link on port 0 goes to the else branch below, which uses the same patterns
					// as an unlinked feedback.
					if(this.primarySpeedFeedbackIC.ParameterLinkID.Port != 0)
					{
						int cfg_code;
						// The linked port's config code selects the rule: 32 or 36, 33, or
						// anything else.
						this.DeviceAccessObj.GetConfigCode(this.primarySpeedFeedbackIC.ParameterLinkID.Port, out cfg_code);
					
						if (cfg_code == 32 || cfg_code == 36)	//Quad/Sin-Cos encoder
						{
			
							if (cp_motorControl.InternalValue == 10)	
							{
								PMConfig0CheckBox.Checked = true;
								PMConfig1CheckBox.Checked = false;
								PMConfig2CheckBox.Checked = false;
								PMConfig3CheckBox.Checked = false;
								PMConfig4CheckBox.Checked = false;
								PMConfig5CheckBox.Checked = true;
							}
							else
							{
								PMConfig0CheckBox.Checked = true;
								PMConfig1CheckBox.Checked = true;
								PMConfig2CheckBox.Checked = false;
								PMConfig3CheckBox.Checked = false;
								PMConfig4CheckBox.Checked = false;
								PMConfig5CheckBox.Checked = false;
							}
						}
						else if(cfg_code == 33)
						{
							// For config code 33, this reads the same port parameter that OnLoad
							// watches (6 after a link to parameter 5, otherwise 36). Value 0 gives
							// the unlinked patterns, 11 to 13 give the config 32/36 patterns, 1 to
							// 8 give a single box, and any other value restores the original.
							int value;
							if(this.primarySpeedFeedbackIC.ParameterLinkID.Number == 5)
								value = Wizard.GetCachedParameter(new ParameterID(this.primarySpeedFeedbackIC.ParameterLinkID.Port, 6, ParameterType.RealParameter)).InternalValue;
							else
								value = Wizard.GetCachedParameter(new ParameterID(this.primarySpeedFeedbackIC.ParameterLinkID.Port, 36, ParameterType.RealParameter)).InternalValue;
							
							if(value == 0)
							{
								if (cp_motorControl.InternalValue == 10)	
								{
									PMConfig0CheckBox.Checked = false;
									PMConfig1CheckBox.Checked = false;
									PMConfig2CheckBox.Checked = true;
									PMConfig3CheckBox.Checked = false;
									PMConfig4CheckBox.Checked = false;
									PMConfig5CheckBox.Checked = true;
								}
								else
								{
									PMConfig0CheckBox.Checked = false;
									PMConfig1CheckBox.Checked = true;
									PMConfig2CheckBox.Checked = true;
									PMConfig3CheckBox.Checked = true;
									PMConfig4CheckBox.Checked = false;
									PMConfig5CheckBox.Checked = false;
								}
							}
							else if(value == 11 || value == 12 || value == 13)
							{
								if (cp_motorControl.InternalValue == 10)	
								{
									PMConfig0CheckBox.Checked = true;
									PMConfig1CheckBox.Checked = false;
									PMConfig2CheckBox.Checked = false;
									PMConfig3CheckBox.Checked = false;
									PMConfig4CheckBox.Checked = false;
									PMConfig5CheckBox.Checked = true;
								}
								else
								{
									PMConfig0CheckBox.Checked = true;
									PMConfig1CheckBox.Checked = true;
									PMConfig2CheckBox.Checked = false;
									PMConfig3CheckBox.Checked = false;
									PMConfig4CheckBox.Checked = false;
									PMConfig5CheckBox.Checked = false;
								}
							}
							else if(value >= 1 && value <= 8)
							{
								// For example, value 3 with mode 10 leaves only PMConfig5 checked,
								// and with mode 4 it leaves only PMConfig1 checked.
								if (cp_motorControl.InternalValue == 10)	
								{
									PMConfig0CheckBox.Checked = false;
									PMConfig1CheckBox.Checked = false;
									PMConfig2CheckBox.Checked = false;
									PMConfig3CheckBox.Checked = false;
									PMConfig4CheckBox.Checked = false;
									PMConfig5CheckBox.Checked = true;
								}
								else
								{
									PMConfig0CheckBox.Checked = false;
									PMConfig1CheckBox.Checked = true;
									PMConfig2CheckBox.Checked = false;
									PMConfig3CheckBox.Checked = false;
									PMConfig4CheckBox.Checked = false;
									PMConfig5CheckBox.Checked = false;
								}
							}
							else
								cp_pmConfig.SetInternalValue(cp_pmConfig.OriginalInternalValue);

						}
						else
							cp_pmConfig.SetInternalValue(cp_pmConfig.OriginalInternalValue);
					}
					else
					{
						if (cp_motorControl.InternalValue == 10)	
						{
							PMConfig0CheckBox.Checked = false;
							PMConfig1CheckBox.Checked = false;
							PMConfig2CheckBox.Checked = true;
							PMConfig3CheckBox.Checked = false;
							PMConfig4CheckBox.Checked = false;
							PMConfig5CheckBox.Checked = true;
						}
						else if (cp_motorControl.InternalValue == 4 || cp_motorControl.InternalValue == 5 || cp_motorControl.InternalValue == 6)
						{
							PMConfig0CheckBox.Checked = false;
							PMConfig1CheckBox.Checked = true;
							PMConfig2CheckBox.Checked = true;
							PMConfig3CheckBox.Checked = true;
							PMConfig4CheckBox.Checked = false;
							PMConfig5CheckBox.Checked = false;
						}
						else
							cp_pmConfig.SetInternalValue(cp_pmConfig.OriginalInternalValue);
					}
				}
				else
				{
					if (cp_motorControl.InternalValue == 10)	
					{
						PMConfig0CheckBox.Checked = false;
						PMConfig1CheckBox.Checked = false;
						PMConfig2CheckBox.Checked = true;
						PMConfig3CheckBox.Checked = false;
						PMConfig4CheckBox.Checked = false;
						PMConfig5CheckBox.Checked = true;
					}
					else if (cp_motorControl.InternalValue == 4 || cp_motorControl.InternalValue == 5 || cp_motorControl.InternalValue == 6)
					{
						PMConfig0CheckBox.Checked = false;
						PMConfig1CheckBox.Checked = true;
						PMConfig2CheckBox.Checked = true;
						PMConfig3CheckBox.Checked = true;
						PMConfig4CheckBox.Checked = false;
						PMConfig5CheckBox.Checked = false;
					}
					else
						cp_pmConfig.SetInternalValue(cp_pmConfig.OriginalInternalValue);
				}
			}
			else
			{
				// Any mode other than 4, 5, 6 and 10 puts parameter 80 back to the value it had
				// originally.
				cp_pmConfig.SetInternalValue(cp_pmConfig.OriginalInternalValue);
			}
		}
		
		#region ParameterValueChange events
		/// <summary>
		/// Maps the mode value onto motorControlModeCB1: 0 to index 0, 1 to 1, 3 to 2, 6 to 3, 10
		/// to 4, and anything else to index 5. It is also subscribed to the config-code-33 feedback
		/// parameter, so a change there reruns the PM config too.
		/// </summary>
		private void motorControlMode_ParameterChange(object sender, RADrvWizardControls.ParameterValueEventArgs e)
		{
			int myValue;
			CachedParameter cachedparameter = Wizard.GetCachedParameter(this.motorControlModeParamCB.ParameterID);
			myValue = cachedparameter.InternalValue;
			if(myValue == 0)
			{
				// Each index is set only when it differs, so SelectedIndexChanged fires only for
				// real changes.
				if(this.motorControlModeCB1.SelectedIndex != 0)
					motorControlModeCB1.SelectedIndex = 0;
			}
			else if(myValue == 1)
			{
				if(this.motorControlModeCB1.SelectedIndex != 1)
					motorControlModeCB1.SelectedIndex = 1;
			}
			else if(myValue == 3)
			{
				if(this.motorControlModeCB1.SelectedIndex != 2)
					motorControlModeCB1.SelectedIndex = 2;
			}
			else if(myValue == 6)
			{
				if(this.motorControlModeCB1.SelectedIndex != 3)
					motorControlModeCB1.SelectedIndex = 3;
			}
			else if(myValue == 10)
			{
				if(this.motorControlModeCB1.SelectedIndex != 4)
					motorControlModeCB1.SelectedIndex = 4;
			}
			else
			{
				// Item 5 shows the parameter's displayed Value; an existing item 5 is replaced,
				// otherwise the text is appended after the five fixed items. For example, value 7
				// puts its text in item 5 and stores 7.
				string strEnumValue = cachedparameter.Value;
				if(this.motorControlModeCB1.Items.Count > 5)
					this.motorControlModeCB1.Items[5] = strEnumValue;
				else
					this.motorControlModeCB1.Items.Add(strEnumValue);
				this.m_motorControlAdditionalEnum = myValue;
				if(this.motorControlModeCB1.SelectedIndex != 5)
					this.motorControlModeCB1.SelectedIndex = 5;

			}
			// The PM config is refreshed after every mode value, including the fixed ones.
			this.UpdatePMConfig_ParameterChange(sender, e);
		}


		#endregion

		#region Control events

		/// <summary>
		/// The designer wires this to motorControlModeParamCB.
		/// </summary>
		private void motorControlModeCB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// enable/disable controls depending on which of the values is selected.
			this.ModifyEnabled();
		}

		/// <summary>
		/// Reverse of the mapping in motorControlMode_ParameterChange; index 5 sends the stored
		/// extra value, which is -1 if none was seen.
		/// </summary>
		private void motorControlModeCB1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.motorControlModeCB1.SelectedIndex==0)
			{
				this.UpdateMotorControlModeParamCB(0);
			}
			else if(this.motorControlModeCB1.SelectedIndex==1)
			{
				this.UpdateMotorControlModeParamCB(1);
			}
			else if(this.motorControlModeCB1.SelectedIndex==2)
			{
				this.UpdateMotorControlModeParamCB(3);
			}
			else if(this.motorControlModeCB1.SelectedIndex==3)
			{
				this.UpdateMotorControlModeParamCB(6);
			}
			else if(this.motorControlModeCB1.SelectedIndex==4)
			{
				this.UpdateMotorControlModeParamCB(10);
			}
			else if(this.motorControlModeCB1.SelectedIndex==5)
			{
				this.UpdateMotorControlModeParamCB(this.m_motorControlAdditionalEnum);
			}
		}

		protected void UpdateMotorControlModeParamCB(int index)
		{
			// The PageLoaded test stops the initial sync in OnLoad from writing back, and the
			// inequality test stops the two combos from echoing each other; the argument is
			// assigned to SelectedIndex as given.
			if(this.PageLoaded && this.motorControlModeParamCB.SelectedIndex != index)
				this.motorControlModeParamCB.SelectedIndex = index;
		}

		/// <summary>
		/// A V/Hz curve change can toggle the five boost and voltage boxes, so enablement is
		/// recomputed.
		/// </summary>
		private void VHzCurveCB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// enable/disable controls depending on which of the values is selected.
			this.ModifyEnabled();
		}

		/// <summary>
		/// for the PM motor 
		/// make parameters visible depending on other controls
		/// </summary>
		protected void ModifyEnabled()
		{
			// Reads pi.nValue of the cached mode parameter; values not listed in the switch, such
			// as 9, leave every enable state as it was.
			int motorControlModeCBValue = Wizard.GetCachedParameter(motorControlModeParamCB.ParameterID).pi.nValue;

			switch (motorControlModeCBValue)	
			{
				// Modes 3, 6 and 10 enable only the speed/torque/position combo.
				case 3:
				case 6:
				{
					spdTrqPosModeCB.Enabled = true;
					VHzCurveCB.Enabled = false;
					runBoostTB.Enabled = false;
					startAccelBoostTB.Enabled = false;
					breakVoltageTB.Enabled = false;
					breakFrequencyTB.Enabled = false;
					maxVoltageTB.Enabled = false;
					break;
				}
				
				case 10:
				{
					spdTrqPosModeCB.Enabled = true;
					VHzCurveCB.Enabled = false;
					runBoostTB.Enabled = false;
					startAccelBoostTB.Enabled = false;
					breakVoltageTB.Enabled = false;
					breakFrequencyTB.Enabled = false;
					maxVoltageTB.Enabled = false;
					break;
				}

				// Modes 0, 4 and 7 enable the V/Hz curve, and the five voltage and boost boxes
				// follow its value.
				case 0:
				case 4:
				case 7:
				{
					spdTrqPosModeCB.Enabled = false;
					VHzCurveCB.Enabled = true;

					// Check if we are in user defined mode. If so, allow the different parameter boosts to
					//	be changed.
					int VHzType = Wizard.GetCachedParameter(this.VHzCurveCB.ParameterID).pi.nValue;
					if(VHzType == 0) // 0 is user defined.
					{
						runBoostTB.Enabled = true;
						startAccelBoostTB.Enabled = true;
						breakVoltageTB.Enabled = true;
						breakFrequencyTB.Enabled = true;
						maxVoltageTB.Enabled = true;
					}
					else	// Otherwise, disable all these parameters because they are based
						// off the VHz curve value and shouldn't be changed by the user.
					{
						runBoostTB.Enabled = false;
						startAccelBoostTB.Enabled = false;
						breakVoltageTB.Enabled = false;
						breakFrequencyTB.Enabled = false;
						maxVoltageTB.Enabled = false;
					}
					break;
				}
				// Modes 1, 2, 5 and 8 disable all seven controls.
				case 1:
				case 2:
				case 5:
				case 8:
				{
					spdTrqPosModeCB.Enabled = false;
					VHzCurveCB.Enabled = false;
					runBoostTB.Enabled = false;
					startAccelBoostTB.Enabled = false;
					breakVoltageTB.Enabled = false;
					breakFrequencyTB.Enabled = false;
					maxVoltageTB.Enabled = false;
					break;
				}
				
			}
	
		}

		#endregion

		#region Helper functions

		#endregion

		/// <summary>
		/// Runs on every value change of parameter 125 and once from OnLoad. If the link differs
		/// from the recorded one, it drops the old link's config-code-33 subscription, swaps
		/// encoder pages through the parent, records the new link and subscribes for it. The PM
		/// config is refreshed either way.
		/// </summary>
		private void primarySpeedFeedbackIC_ParameterLinkIDChange(object sender, RADrvWizardControls.ParameterValueEventArgs e)
		{
			if(this.m_pidOldPrimarySpeedFdbkLinked != this.primarySpeedFeedbackIC.ParameterLinkID)
			{
				// The unsubscribe uses the old link's port and number so it matches the handler
				// added for that link; a null or port-0 old link never had one.
				if(this.m_pidOldPrimarySpeedFdbkLinked != null)
				{
					if(this.m_pidOldPrimarySpeedFdbkLinked.Port > 0)
					{
						int nCFGCode;
						this.DeviceAccessObj.GetConfigCode(this.m_pidOldPrimarySpeedFdbkLinked.Port, out nCFGCode);

						if(nCFGCode == 33)
						{
							ParameterID pid;
							if(this.m_pidOldPrimarySpeedFdbkLinked.Number == 5)
								pid = new ParameterID(this.m_pidOldPrimarySpeedFdbkLinked.Port, 6, ParameterType.RealParameter);
							else
								pid = new ParameterID(this.m_pidOldPrimarySpeedFdbkLinked.Port, 36, ParameterType.RealParameter);
							
							Wizard.GetCachedParameter(pid).ParameterValueChangeEvent -= new RADrvWizardControls.ParameterValueEventHandler(this.motorControlMode_ParameterChange);
						}
					}
				}
				
				// Remove is called with the old link, which may be null, before the new link is
				// recorded and added.
				myparent.RemoveEncoderPage(this.primarySpeedFeedbackIC.ParameterID, this.m_pidOldPrimarySpeedFdbkLinked);
				// Updating the record before AddEncoderPage means a repeated event with the same
				// link does nothing further.
				this.m_pidOldPrimarySpeedFdbkLinked = this.primarySpeedFeedbackIC.ParameterLinkID;
				myparent.AddEncoderPage(this.primarySpeedFeedbackIC.ParameterID, this.primarySpeedFeedbackIC.ParameterLinkID, this);
				
				if(this.primarySpeedFeedbackIC.ParameterLinkID != null)
				{
					if(this.primarySpeedFeedbackIC.ParameterLinkID.Port > 0)
					{
						int nCFGCode;
						this.DeviceAccessObj.GetConfigCode(this.primarySpeedFeedbackIC.ParameterLinkID.Port, out nCFGCode);

						if(nCFGCode == 33)
						{
							ParameterID pid;
							if(this.primarySpeedFeedbackIC.ParameterLinkID.Number == 5)
								pid = new ParameterID(this.primarySpeedFeedbackIC.ParameterLinkID.Port, 6, ParameterType.RealParameter);
							else
								pid = new ParameterID(this.primarySpeedFeedbackIC.ParameterLinkID.Port, 36, ParameterType.RealParameter);
							
							// This subscription lets a change on the feedback device's parameter
							// rerun the mode handler and so the PM config.
							Wizard.GetCachedParameter(pid).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(this.motorControlMode_ParameterChange);
						}
					}
				}
				
			}
			this.UpdatePMConfig_ParameterChange(sender, e);
		}

		/// <summary>
		/// Same page swap as the speed feedback handler but for parameter 135, with no extra
		/// subscription and no PM config refresh.
		/// </summary>
		private void positionFeedbackIC_ParameterLinkIDChange(object sender, RADrvWizardControls.ParameterValueEventArgs e)
		{
			if(this.m_pidOldPositionFdbkkLinked != this.positionFeedbackIC.ParameterLinkID)
			{
				myparent.RemoveEncoderPage(this.positionFeedbackIC.ParameterID, this.m_pidOldPositionFdbkkLinked);
				this.m_pidOldPositionFdbkkLinked = this.positionFeedbackIC.ParameterLinkID;
				myparent.AddEncoderPage(this.positionFeedbackIC.ParameterID, this.positionFeedbackIC.ParameterLinkID, this);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on managed disposal; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_MotorControl));
			this.titleLabel = new System.Windows.Forms.Label();
			this.motorControlModeLabel = new System.Windows.Forms.Label();
			this.breakFrequencyLabel = new System.Windows.Forms.Label();
			this.spdTrqPosModeLabel = new System.Windows.Forms.Label();
			this.maxVoltageLabel = new System.Windows.Forms.Label();
			this.startAccelBoostLabel = new System.Windows.Forms.Label();
			this.feedbackLabel = new System.Windows.Forms.Label();
			this.runBoostLabel = new System.Windows.Forms.Label();
			this.breakVoltageLabel = new System.Windows.Forms.Label();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.spdTrqPosModeCB = new RADrvWizardControls.ParameterComboBox();
			this.motorControlModeParamCB = new RADrvWizardControls.ParameterComboBox();
			this.runBoostTB = new RADrvWizardControls.ParameterTextBox();
			this.startAccelBoostTB = new RADrvWizardControls.ParameterTextBox();
			this.breakVoltageTB = new RADrvWizardControls.ParameterTextBox();
			this.breakFrequencyTB = new RADrvWizardControls.ParameterTextBox();
			this.maxVoltageTB = new RADrvWizardControls.ParameterTextBox();
			this.runboostLabel2 = new System.Windows.Forms.Label();
			this.startAccelBoostLabel2 = new System.Windows.Forms.Label();
			this.maxVoltageLabel2 = new System.Windows.Forms.Label();
			this.breakvoltageLabel2 = new System.Windows.Forms.Label();
			this.breakfrequencyLabel2 = new System.Windows.Forms.Label();
			this.primarySpeedFeedbackIC = new RADrvWizardControls.ParameterIndirectControl();
			this.positionFeedbackIC = new RADrvWizardControls.ParameterIndirectControl();
			this.positionFeedbackHolder = new RADrvWizardControls.PopupParameterHolder();
			this.primarySpeedFeedbackHolder = new RADrvWizardControls.PopupParameterHolder();
			this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
			this.parameterDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
			this.VHzCurveCB = new RADrvWizardControls.ParameterComboBox();
			this.VHzCurveLabel = new System.Windows.Forms.Label();
			this.P_1SpeedUnitsDU = new RADrvWizardControls.ParameterDescUnits();
			this.P_1SpeedUnitsCB = new RADrvWizardControls.ParameterComboBox();
			this.motorControlModeCB1 = new System.Windows.Forms.ComboBox();
			this.PMConfig0CheckBox = new RADrvWizardControls.ParameterCheckBox();
			this.PMConfig1CheckBox = new RADrvWizardControls.ParameterCheckBox();
			this.PMConfig2CheckBox = new RADrvWizardControls.ParameterCheckBox();
			this.PMConfig3CheckBox = new RADrvWizardControls.ParameterCheckBox();
			this.PMConfig4CheckBox = new RADrvWizardControls.ParameterCheckBox();
			this.PMConfig5CheckBox = new RADrvWizardControls.ParameterCheckBox();
			this.parameterDescUnits1.SuspendLayout();
			this.parameterDescUnits2.SuspendLayout();
			this.P_1SpeedUnitsDU.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// motorControlModeLabel
			// 
			resources.ApplyResources(this.motorControlModeLabel, "motorControlModeLabel");
			this.motorControlModeLabel.Name = "motorControlModeLabel";
			// 
			// breakFrequencyLabel
			// 
			resources.ApplyResources(this.breakFrequencyLabel, "breakFrequencyLabel");
			this.breakFrequencyLabel.Name = "breakFrequencyLabel";
			// 
			// spdTrqPosModeLabel
			// 
			resources.ApplyResources(this.spdTrqPosModeLabel, "spdTrqPosModeLabel");
			this.spdTrqPosModeLabel.Name = "spdTrqPosModeLabel";
			// 
			// maxVoltageLabel
			// 
			resources.ApplyResources(this.maxVoltageLabel, "maxVoltageLabel");
			this.maxVoltageLabel.Name = "maxVoltageLabel";
			// 
			// startAccelBoostLabel
			// 
			resources.ApplyResources(this.startAccelBoostLabel, "startAccelBoostLabel");
			this.startAccelBoostLabel.Name = "startAccelBoostLabel";
			// 
			// feedbackLabel
			// 
			resources.ApplyResources(this.feedbackLabel, "feedbackLabel");
			this.feedbackLabel.Name = "feedbackLabel";
			// 
			// runBoostLabel
			// 
			resources.ApplyResources(this.runBoostLabel, "runBoostLabel");
			this.runBoostLabel.Name = "runBoostLabel";
			// 
			// breakVoltageLabel
			// 
			resources.ApplyResources(this.breakVoltageLabel, "breakVoltageLabel");
			this.breakVoltageLabel.Name = "breakVoltageLabel";
			// 
			// GroupBox1
			// 
			resources.ApplyResources(this.GroupBox1, "GroupBox1");
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.TabStop = false;
			// 
			// spdTrqPosModeCB
			// 
			this.spdTrqPosModeCB.AllowReserved = false;
			this.spdTrqPosModeCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.spdTrqPosModeCB.FormattingEnabled = true;
			this.spdTrqPosModeCB.HideReserved = true;
			this.spdTrqPosModeCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.spdTrqPosModeCB, "spdTrqPosModeCB");
			this.spdTrqPosModeCB.Name = "spdTrqPosModeCB";
			this.spdTrqPosModeCB.ParameterID = new ZenmeTro.ParameterID(0, 309, ZenmeTro.ParameterType.RealParameter);
			this.spdTrqPosModeCB.ParameterNumber = 309;
			this.spdTrqPosModeCB.PortNumber = 0;
			this.spdTrqPosModeCB.SelectedEnum = -1;
			// 
			// motorControlModeParamCB
			// 
			this.motorControlModeParamCB.AllowReserved = false;
			this.motorControlModeParamCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.motorControlModeParamCB.FormattingEnabled = true;
			this.motorControlModeParamCB.HideReserved = true;
			this.motorControlModeParamCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.motorControlModeParamCB, "motorControlModeParamCB");
			this.motorControlModeParamCB.Name = "motorControlModeParamCB";
			this.motorControlModeParamCB.ParameterID = new ZenmeTro.ParameterID(0, 35, ZenmeTro.ParameterType.RealParameter);
			this.motorControlModeParamCB.ParameterNumber = 35;
			this.motorControlModeParamCB.PortNumber = 0;
			this.motorControlModeParamCB.SelectedEnum = -1;
			this.motorControlModeParamCB.TabStop = false;
			this.motorControlModeParamCB.SelectedIndexChanged += new System.EventHandler(this.motorControlModeCB_SelectedIndexChanged);
			// 
			// runBoostTB
			// 
			this.runBoostTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.runBoostTB, "runBoostTB");
			this.runBoostTB.Name = "runBoostTB";
			this.runBoostTB.OverrideParameterBounds = false;
			this.runBoostTB.ParameterID = new ZenmeTro.ParameterID(0, 61, ZenmeTro.ParameterType.RealParameter);
			this.runBoostTB.ParameterNumber = 61;
			this.runBoostTB.PortNumber = 0;
			this.runBoostTB.UserEngMaxValue = "0";
			this.runBoostTB.UserEngMinValue = "0";
			this.runBoostTB.UserInternalMaxValue = 0;
			this.runBoostTB.UserInternalMinValue = 0;
			// 
			// startAccelBoostTB
			// 
			this.startAccelBoostTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.startAccelBoostTB, "startAccelBoostTB");
			this.startAccelBoostTB.Name = "startAccelBoostTB";
			this.startAccelBoostTB.OverrideParameterBounds = false;
			this.startAccelBoostTB.ParameterID = new ZenmeTro.ParameterID(0, 60, ZenmeTro.ParameterType.RealParameter);
			this.startAccelBoostTB.ParameterNumber = 60;
			this.startAccelBoostTB.PortNumber = 0;
			this.startAccelBoostTB.UserEngMaxValue = "0";
			this.startAccelBoostTB.UserEngMinValue = "0";
			this.startAccelBoostTB.UserInternalMaxValue = 0;
			this.startAccelBoostTB.UserInternalMinValue = 0;
			// 
			// breakVoltageTB
			// 
			this.breakVoltageTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.breakVoltageTB, "breakVoltageTB");
			this.breakVoltageTB.Name = "breakVoltageTB";
			this.breakVoltageTB.OverrideParameterBounds = false;
			this.breakVoltageTB.ParameterID = new ZenmeTro.ParameterID(0, 62, ZenmeTro.ParameterType.RealParameter);
			this.breakVoltageTB.ParameterNumber = 62;
			this.breakVoltageTB.PortNumber = 0;
			this.breakVoltageTB.UserEngMaxValue = "0";
			this.breakVoltageTB.UserEngMinValue = "0";
			this.breakVoltageTB.UserInternalMaxValue = 0;
			this.breakVoltageTB.UserInternalMinValue = 0;
			// 
			// breakFrequencyTB
			// 
			this.breakFrequencyTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.breakFrequencyTB, "breakFrequencyTB");
			this.breakFrequencyTB.Name = "breakFrequencyTB";
			this.breakFrequencyTB.OverrideParameterBounds = false;
			this.breakFrequencyTB.ParameterID = new ZenmeTro.ParameterID(0, 63, ZenmeTro.ParameterType.RealParameter);
			this.breakFrequencyTB.ParameterNumber = 63;
			this.breakFrequencyTB.PortNumber = 0;
			this.breakFrequencyTB.UserEngMaxValue = "0";
			this.breakFrequencyTB.UserEngMinValue = "0";
			this.breakFrequencyTB.UserInternalMaxValue = 0;
			this.breakFrequencyTB.UserInternalMinValue = 0;
			// 
			// maxVoltageTB
			// 
			this.maxVoltageTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.maxVoltageTB, "maxVoltageTB");
			this.maxVoltageTB.Name = "maxVoltageTB";
			this.maxVoltageTB.OverrideParameterBounds = false;
			this.maxVoltageTB.ParameterID = new ZenmeTro.ParameterID(0, 36, ZenmeTro.ParameterType.RealParameter);
			this.maxVoltageTB.ParameterNumber = 36;
			this.maxVoltageTB.PortNumber = 0;
			this.maxVoltageTB.UserEngMaxValue = "0";
			this.maxVoltageTB.UserEngMinValue = "0";
			this.maxVoltageTB.UserInternalMaxValue = 0;
			this.maxVoltageTB.UserInternalMinValue = 0;
			// 
			// runboostLabel2
			// 
			resources.ApplyResources(this.runboostLabel2, "runboostLabel2");
			this.runboostLabel2.Name = "runboostLabel2";
			// 
			// startAccelBoostLabel2
			// 
			resources.ApplyResources(this.startAccelBoostLabel2, "startAccelBoostLabel2");
			this.startAccelBoostLabel2.Name = "startAccelBoostLabel2";
			// 
			// maxVoltageLabel2
			// 
			resources.ApplyResources(this.maxVoltageLabel2, "maxVoltageLabel2");
			this.maxVoltageLabel2.Name = "maxVoltageLabel2";
			// 
			// breakvoltageLabel2
			// 
			resources.ApplyResources(this.breakvoltageLabel2, "breakvoltageLabel2");
			this.breakvoltageLabel2.Name = "breakvoltageLabel2";
			// 
			// breakfrequencyLabel2
			// 
			resources.ApplyResources(this.breakfrequencyLabel2, "breakfrequencyLabel2");
			this.breakfrequencyLabel2.Name = "breakfrequencyLabel2";
			// 
			// primarySpeedFeedbackIC
			// 
			this.primarySpeedFeedbackIC.HideReserved = true;
			this.primarySpeedFeedbackIC.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.primarySpeedFeedbackIC, "primarySpeedFeedbackIC");
			this.primarySpeedFeedbackIC.Name = "primarySpeedFeedbackIC";
			this.primarySpeedFeedbackIC.ParameterID = new ZenmeTro.ParameterID(0, 125, ZenmeTro.ParameterType.RealParameter);
			// 
			// positionFeedbackIC
			// 
			this.positionFeedbackIC.HideReserved = true;
			this.positionFeedbackIC.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.positionFeedbackIC, "positionFeedbackIC");
			this.positionFeedbackIC.Name = "positionFeedbackIC";
			this.positionFeedbackIC.ParameterID = new ZenmeTro.ParameterID(0, 135, ZenmeTro.ParameterType.RealParameter);
			// 
			// positionFeedbackHolder
			// 
			this.positionFeedbackHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.positionFeedbackHolder.CollapsibleControl = this.positionFeedbackIC;
			resources.ApplyResources(this.positionFeedbackHolder, "positionFeedbackHolder");
			this.positionFeedbackHolder.Name = "positionFeedbackHolder";
			// 
			// primarySpeedFeedbackHolder
			// 
			this.primarySpeedFeedbackHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.primarySpeedFeedbackHolder.CollapsibleControl = this.primarySpeedFeedbackIC;
			resources.ApplyResources(this.primarySpeedFeedbackHolder, "primarySpeedFeedbackHolder");
			this.primarySpeedFeedbackHolder.Name = "primarySpeedFeedbackHolder";
			// 
			// parameterDescUnits1
			// 
			this.parameterDescUnits1.Controls.Add(this.positionFeedbackHolder);
			resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
			this.parameterDescUnits1.Name = "parameterDescUnits1";
			this.parameterDescUnits1.ParameterID = new ZenmeTro.ParameterID(0, 135, ZenmeTro.ParameterType.RealParameter);
			// 
			// parameterDescUnits2
			// 
			this.parameterDescUnits2.Controls.Add(this.primarySpeedFeedbackHolder);
			resources.ApplyResources(this.parameterDescUnits2, "parameterDescUnits2");
			this.parameterDescUnits2.Name = "parameterDescUnits2";
			this.parameterDescUnits2.ParameterID = new ZenmeTro.ParameterID(0, 125, ZenmeTro.ParameterType.RealParameter);
			// 
			// VHzCurveCB
			// 
			this.VHzCurveCB.AllowReserved = false;
			this.VHzCurveCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.VHzCurveCB.FormattingEnabled = true;
			this.VHzCurveCB.HideReserved = true;
			this.VHzCurveCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.VHzCurveCB, "VHzCurveCB");
			this.VHzCurveCB.Name = "VHzCurveCB";
			this.VHzCurveCB.ParameterID = new ZenmeTro.ParameterID(0, 65, ZenmeTro.ParameterType.RealParameter);
			this.VHzCurveCB.ParameterNumber = 65;
			this.VHzCurveCB.PortNumber = 0;
			this.VHzCurveCB.SelectedEnum = -1;
			this.VHzCurveCB.SelectedIndexChanged += new System.EventHandler(this.VHzCurveCB_SelectedIndexChanged);
			// 
			// VHzCurveLabel
			// 
			resources.ApplyResources(this.VHzCurveLabel, "VHzCurveLabel");
			this.VHzCurveLabel.Name = "VHzCurveLabel";
			// 
			// P_1SpeedUnitsDU
			// 
			this.P_1SpeedUnitsDU.Controls.Add(this.P_1SpeedUnitsCB);
			resources.ApplyResources(this.P_1SpeedUnitsDU, "P_1SpeedUnitsDU");
			this.P_1SpeedUnitsDU.Name = "P_1SpeedUnitsDU";
			this.P_1SpeedUnitsDU.ParameterID = new ZenmeTro.ParameterID(0, 300, ZenmeTro.ParameterType.RealParameter);
			// 
			// P_1SpeedUnitsCB
			// 
			this.P_1SpeedUnitsCB.AllowReserved = false;
			this.P_1SpeedUnitsCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.P_1SpeedUnitsCB.FormattingEnabled = true;
			this.P_1SpeedUnitsCB.HideReserved = true;
			this.P_1SpeedUnitsCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.P_1SpeedUnitsCB, "P_1SpeedUnitsCB");
			this.P_1SpeedUnitsCB.Name = "P_1SpeedUnitsCB";
			this.P_1SpeedUnitsCB.ParameterID = new ZenmeTro.ParameterID(0, 300, ZenmeTro.ParameterType.RealParameter);
			this.P_1SpeedUnitsCB.ParameterNumber = 300;
			this.P_1SpeedUnitsCB.PortNumber = 0;
			this.P_1SpeedUnitsCB.SelectedEnum = -1;
			// 
			// motorControlModeCB1
			// 
			this.motorControlModeCB1.BackColor = System.Drawing.SystemColors.Window;
			this.motorControlModeCB1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.motorControlModeCB1.FormattingEnabled = true;
			this.motorControlModeCB1.Items.AddRange(new object[] {
            resources.GetString("motorControlModeCB1.Items"),
            resources.GetString("motorControlModeCB1.Items1"),
            resources.GetString("motorControlModeCB1.Items2"),
            resources.GetString("motorControlModeCB1.Items3"),
            resources.GetString("motorControlModeCB1.Items4")});
			resources.ApplyResources(this.motorControlModeCB1, "motorControlModeCB1");
			this.motorControlModeCB1.Name = "motorControlModeCB1";
			this.motorControlModeCB1.SelectedIndexChanged += new System.EventHandler(this.motorControlModeCB1_SelectedIndexChanged);
			// 
			// PMConfig0CheckBox
			// 
			resources.ApplyResources(this.PMConfig0CheckBox, "PMConfig0CheckBox");
			this.PMConfig0CheckBox.KeepFocusWhenInvalid = false;
			this.PMConfig0CheckBox.Name = "PMConfig0CheckBox";
			this.PMConfig0CheckBox.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
			this.PMConfig0CheckBox.ParameterNumber = 80;
			this.PMConfig0CheckBox.UseVisualStyleBackColor = true;
			// 
			// PMConfig1CheckBox
			// 
			resources.ApplyResources(this.PMConfig1CheckBox, "PMConfig1CheckBox");
			this.PMConfig1CheckBox.BitNumber = 1;
			this.PMConfig1CheckBox.KeepFocusWhenInvalid = false;
			this.PMConfig1CheckBox.Name = "PMConfig1CheckBox";
			this.PMConfig1CheckBox.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
			this.PMConfig1CheckBox.ParameterNumber = 80;
			this.PMConfig1CheckBox.UseVisualStyleBackColor = true;
			// 
			// PMConfig2CheckBox
			// 
			resources.ApplyResources(this.PMConfig2CheckBox, "PMConfig2CheckBox");
			this.PMConfig2CheckBox.BitNumber = 2;
			this.PMConfig2CheckBox.KeepFocusWhenInvalid = false;
			this.PMConfig2CheckBox.Name = "PMConfig2CheckBox";
			this.PMConfig2CheckBox.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
			this.PMConfig2CheckBox.ParameterNumber = 80;
			this.PMConfig2CheckBox.UseVisualStyleBackColor = true;
			// 
			// PMConfig3CheckBox
			// 
			resources.ApplyResources(this.PMConfig3CheckBox, "PMConfig3CheckBox");
			this.PMConfig3CheckBox.BitNumber = 3;
			this.PMConfig3CheckBox.KeepFocusWhenInvalid = false;
			this.PMConfig3CheckBox.Name = "PMConfig3CheckBox";
			this.PMConfig3CheckBox.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
			this.PMConfig3CheckBox.ParameterNumber = 80;
			this.PMConfig3CheckBox.UseVisualStyleBackColor = true;
			// 
			// PMConfig4CheckBox
			// 
			resources.ApplyResources(this.PMConfig4CheckBox, "PMConfig4CheckBox");
			this.PMConfig4CheckBox.BitNumber = 4;
			this.PMConfig4CheckBox.KeepFocusWhenInvalid = false;
			this.PMConfig4CheckBox.Name = "PMConfig4CheckBox";
			this.PMConfig4CheckBox.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
			this.PMConfig4CheckBox.ParameterNumber = 80;
			this.PMConfig4CheckBox.UseVisualStyleBackColor = true;
			// 
			// PMConfig5CheckBox
			// 
			resources.ApplyResources(this.PMConfig5CheckBox, "PMConfig5CheckBox");
			this.PMConfig5CheckBox.BitNumber = 5;
			this.PMConfig5CheckBox.KeepFocusWhenInvalid = false;
			this.PMConfig5CheckBox.Name = "PMConfig5CheckBox";
			this.PMConfig5CheckBox.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
			this.PMConfig5CheckBox.ParameterNumber = 80;
			this.PMConfig5CheckBox.UseVisualStyleBackColor = true;
			// 
			// PF755_MotorControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.PMConfig5CheckBox);
			this.Controls.Add(this.PMConfig4CheckBox);
			this.Controls.Add(this.PMConfig3CheckBox);
			this.Controls.Add(this.PMConfig2CheckBox);
			this.Controls.Add(this.PMConfig1CheckBox);
			this.Controls.Add(this.PMConfig0CheckBox);
			this.Controls.Add(this.motorControlModeCB1);
			this.Controls.Add(this.P_1SpeedUnitsDU);
			this.Controls.Add(this.feedbackLabel);
			this.Controls.Add(this.VHzCurveLabel);
			this.Controls.Add(this.VHzCurveCB);
			this.Controls.Add(this.parameterDescUnits2);
			this.Controls.Add(this.parameterDescUnits1);
			this.Controls.Add(this.runboostLabel2);
			this.Controls.Add(this.startAccelBoostLabel2);
			this.Controls.Add(this.maxVoltageLabel2);
			this.Controls.Add(this.breakvoltageLabel2);
			this.Controls.Add(this.breakfrequencyLabel2);
			this.Controls.Add(this.maxVoltageTB);
			this.Controls.Add(this.breakFrequencyTB);
			this.Controls.Add(this.breakVoltageTB);
			this.Controls.Add(this.startAccelBoostTB);
			this.Controls.Add(this.runBoostTB);
			this.Controls.Add(this.motorControlModeParamCB);
			this.Controls.Add(this.spdTrqPosModeCB);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.breakVoltageLabel);
			this.Controls.Add(this.runBoostLabel);
			this.Controls.Add(this.startAccelBoostLabel);
			this.Controls.Add(this.maxVoltageLabel);
			this.Controls.Add(this.spdTrqPosModeLabel);
			this.Controls.Add(this.breakFrequencyLabel);
			this.Controls.Add(this.motorControlModeLabel);
			this.Controls.Add(this.titleLabel);
			this.Name = "PF755_MotorControl";
			this.parameterDescUnits1.ResumeLayout(false);
			this.parameterDescUnits2.ResumeLayout(false);
			this.P_1SpeedUnitsDU.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
