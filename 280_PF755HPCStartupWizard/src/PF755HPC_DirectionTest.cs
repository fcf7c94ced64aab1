using System;
using System.Reflection;
using System.Text;

using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
	/// <summary>
	/// Determine the motor direction: forward or reverse, by running the motor in the positive direction, and determining which direction the motor runs
	/// </summary>
	public partial class PF755HPC_DirectionTest : RADrvWizardControls.WizardPageHPC
	{
		/// <summary>
		/// Test being performed
		/// </summary>
		private Tune_Type	m_tuneType;
		
		private ParameterID	m_paramAuxVelFdbk = null;

		/// <summary>
		/// Update in milliseconds, not quite 1Hz just to make sure we dont 'beat'
		/// </summary>
		private const Int32		m_UpdateMS = 1002;

		/// <summary>
		/// Update object for acquiring parameters
		/// </summary>
		private IRAAcquisitionUpdate			m_acqUpdate = null;	

		/// <summary>
		/// The Modal form with Cancel and Start Over setting.
		/// </summary>
		private ReverseDirectionTestModal		m_reverseDirectionTestModal;
	
		/// <summary>
		/// Class Member Variable.
		/// </summary>
		private bool	m_isEncoderFeedbackNegative;

		/// <summary>
		/// The Parameter ID for the Motor forward parameter.
		/// </summary>
		private ParameterID	m_paramReverse = new ParameterID(10,420, ParameterType.RealParameter);

		/// <summary>
		/// The Parameter ID for the Reverse Feedback Polarity parameter.
		/// </summary>
		private ParameterID m_paramReverseFeedback;

		private int 		m_paramReverseFeedbackBit;
		
		/// <summary>
		/// There is feedback available.
		/// </summary>
		private bool		m_paramFeedbackAvailable;

		private int			m_cachedReverseOriginal;

		private int			m_cachedReverseFeedbackOriginal;

		#region Components
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button ButtonStop;
		private System.Windows.Forms.Label SpeedValueLabel;
		private System.Windows.Forms.Label SpeedFeedbackLabel;
		private System.Windows.Forms.Label StatusValueLabel;
		private RADrvWizardControls.DriveControl driveControl;
		private System.Windows.Forms.Label LabelHeader;
		private System.Windows.Forms.Label StatusLabel;
		private System.Windows.Forms.Label SpeedUnitsLabel2;
		private System.Windows.Forms.Label RunMotorDirectionLabel;
		private System.Windows.Forms.Label LinePerform;
		private System.Windows.Forms.Label PerformTestLabel;
		private System.Windows.Forms.Label LabelEFValue;
		private System.Windows.Forms.Label LabelEncoderFeedback;
		private RADrvWizardControls.ParameterDescUnits ParameterUnitsTorque;
		private RADrvWizardControls.ParameterTextBox ParameterATTorque;
		private System.Windows.Forms.Button MotorApplyButton;
		private System.Windows.Forms.Label LineTestSettings;
		private System.Windows.Forms.Label TestSettingsLabel;
		private System.Windows.Forms.Label ResultsLine;
		private System.Windows.Forms.Label ResultsLabel;
		private HPCWizardTabControl DirectionTestTabControl;
		private System.Windows.Forms.TabPage MotorForwardTab;
		private System.Windows.Forms.TabPage TestSuccessTab;
		private System.Windows.Forms.TabPage ChangedDirectionTab;
		private System.Windows.Forms.TabPage NotChangedDirectionTab;
		private System.Windows.Forms.TabPage FeedbackPolarityInverted;
		private System.Windows.Forms.TabPage NotChangedPolarityTab;
		private System.Windows.Forms.TabPage NoChangeNegativeTab;
		private System.Windows.Forms.GroupBox MotorForwardGroupBox;
		private System.Windows.Forms.RadioButton MotorForwardRadioNo;
		private System.Windows.Forms.RadioButton MotorForwardRadioYes;
		private System.Windows.Forms.Label MotorForwardLabel;
		private System.Windows.Forms.PictureBox InfoIcon;
		private System.Windows.Forms.Label TestCompleteLabel;
		private System.Windows.Forms.Label ChangedDirectionLabel;
		private System.Windows.Forms.Label NotChangedDirectionLabel;
		private System.Windows.Forms.Label InvertedPolarityLabel;
		private System.Windows.Forms.Label NotInvertPolarityLabel;
		private System.Windows.Forms.Label NoChangedEncNegativeLabel;
		private System.Windows.Forms.PictureBox InfoIcon2;
		private System.Windows.Forms.PictureBox InfoIcon3;
		private System.Windows.Forms.PictureBox InfoIcon4;
		private System.Windows.Forms.PictureBox InfoIcon5;
		private System.Windows.Forms.PictureBox InfoIcon6;
		private System.Windows.Forms.Panel ResultsPanel;
		private System.Windows.Forms.Label LabelEFUnits;
		private System.Windows.Forms.Button ClearFaultsButton;
		private System.Windows.Forms.Button ButtonStart;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public PF755HPC_DirectionTest() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.VisibleOffline = false;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PF755HPC_DirectionTest(TreeWizardFormHPC t) : base(t)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.VisibleOffline = false;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Now we can determine the original (internal) state of the reverse parameter.
			m_cachedReverseOriginal = ((RADrvAPIForm)wizardForm).GetCachedParameter(m_paramReverse).OriginalInternalValue;

			DirectionTestTabControl.SelectedTab = this.MotorForwardTab;

			if(!DesignMode)
			{
				// A 0 x 1 item size hides the tab headers, so tabs switch only in code. This is
				// skipped in design mode so the designer can still show them.
				this.DirectionTestTabControl.ItemSize = new System.Drawing.Size(0, 1);
			}

			InfoIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap();
			InfoIcon2.Image = Properties.Resources.SuccessCheck;
			InfoIcon3.Image = System.Drawing.SystemIcons.Information.ToBitmap();
			InfoIcon4.Image = System.Drawing.SystemIcons.Information.ToBitmap();
			InfoIcon5.Image = System.Drawing.SystemIcons.Information.ToBitmap();
			InfoIcon6.Image = System.Drawing.SystemIcons.Information.ToBitmap();
		}

		/// <summary>
		/// Called when the wizard is about to show this page.  Connects events for this page.  
		/// </summary>
		public override void OnPageShow()
		{
			//warning about pressing start will turn the motor
			this.WizardHPC.ShowMovementWarning();
			
			// This subscription is matched by the removal in OnPageUnshow. Removing with a new
			// delegate works because delegates compare by target and method.
			driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(DriveControl_ReceivedStatusMessage);
			
			Int32 selection, port, iCommControl;
			
			DeviceAccessObj.GetParameterValue(new ParameterID(10, 1000, ParameterType.RealParameter), out selection);
			DeviceAccessObj.GetParameterValue(new ParameterID(0, 65, ParameterType.RealParameter), out iCommControl);
			

			this.LabelEncoderFeedback.Visible = false;
			this.LabelEFValue.Visible = false;
			this.LabelEFUnits.Visible = false;
			m_paramFeedbackAvailable = false;

			// The selection packs board and port as board * 10000 + port. Example: 100005 gives
			// board 10, port 5.
			port = selection % 10000;
			int board = selection / 10000;

			if (iCommControl == 4)
			{
				// Feedback is shown only when the comm control value is 4 and the selection is not
				// board 10 with port 1048 or 1050.
				if ((port != 1048 && port !=1050) || board !=10)//don't select No Feedback or None
				{
							
					m_paramAuxVelFdbk = new ParameterID(10, 1040, ParameterType.RealParameter);
					this.LabelEncoderFeedback.Visible = true;
					this.LabelEFValue.Visible = true;
					this.LabelEFUnits.Visible = true;
					SelectFeedbackDevice(selection);
					m_paramFeedbackAvailable = true;
				}
			}

			//get ready condition
			m_tuneType = Tune_Type.Ready;
			//send value to SST
			DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), 0);
			driveControl.StartDriveControl(DeviceAccessObj, 5);

			StructReferenceOrFeedBackInfo	ri;

			DeviceAccessObj.GetReferenceOrFeedBackInfo(out ri);
			driveControl.SetReferenceAndFeedbackInfo(ri);

			Int32	iUnits;

			DeviceAccessObj.GetParameterValue(new ParameterID(0, 46, ParameterType.RealParameter), out iUnits);

			// A units value of 1 selects RPM; any other value selects Hz.
			SpeedUnitsLabel2.Text = iUnits == 1 ? Resources.PF755HPC_MotorTestsPage.RPMText : Resources.PF755HPC_MotorTestsPage.HZText;
			LabelEFUnits.Text = iUnits == 1 ? Resources.PF755HPC_MotorTestsPage.RPMText : Resources.PF755HPC_MotorTestsPage.HZText;
			
			// Start the Speed Update
			StartAuxVelFdbkUpdate();

			base.OnPageShow();
		}
		
		/// <summary>
		/// Called when leaving this page.  Used to clean up page.
		/// </summary>
		public override void OnPageUnshow()
		{
			// Updates are stopped before the drive control so no value arrives for a page that is
			// closing.
			StopAuxVelFdbkUpdate();
			
			//stop the drive control
			driveControl.ReceivedStatusMessage -= new ZenmeTro.StatusFeedbackEventHandler(DriveControl_ReceivedStatusMessage);
			driveControl.StopDriveControl();
			//get ready condition
			//send value to SST
			DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), 0);
			
			if (m_acqUpdate != null)
			{			
				((IDisposable)m_acqUpdate).Dispose();
				m_acqUpdate = null;
			}			
			
			//remove warning, we are no longer going to control the drive
			this.WizardHPC.HideMovementWarning();
			base.OnPageUnshow();
		}

		/// <summary>
		/// Must implement here.
		/// </summary>
		/// <returns>Is the drive control running</returns>
		public override bool IsControlling()
		{
			return driveControl.ControlThreadIsRunning;			
		}
		
		/// <summary>
		/// Must implement here.
		/// </summary>
		/// <returns>help text for this page</returns>
		public override string HelpInfo()
		{
			return Properties.Resources.DirectionTestRTF;
		}
		
		#region Event Handlers
		
		private void ButtonStart_Click(object sender, System.EventArgs e)
		{
			this.TestRunning = true;
			
			m_tuneType = Tune_Type.Direction;

			// Now start the test.
			DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), (Int32)m_tuneType);

			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			
			Int32 status;
			Int32 timeout = 0;

			//wait while the SST completes
			do
			{
				//wait for 1/2 second
				System.Threading.Thread.Sleep(500);
				//check status
				DeviceAccessObj.GetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), out status);

				// Polls every 500 ms until parameter 910 echoes the Direction value, or until 10
				// reads (about 5 seconds) have passed. The motor is started after the loop either
				// way.
				timeout++;
			}while(status != (Int32)Tune_Type.Direction && timeout < 10);

			System.Windows.Forms.Cursor.Current = Cursors.Default;
			
			//start the motor
			driveControl.DriveLogicCommand = 2;
			ButtonStart.Enabled = false;
			ClearFaultsButton.Enabled = false;
			ParameterUnitsTorque.Enabled = false;
			
			this.DirectionTestTabControl.SelectedTab = this.MotorForwardTab;
			this.ResultsPanel.Visible = true;
		}

		private void ButtonStop_Click(object sender, System.EventArgs e)
		{
			if(this.TestRunning)
			{
				this.ResultsPanel.Visible = false;
			}

			PerformStop();
		}

		private void PerformStop()
		{
			// Clears the test selection in 910 before the motor is stopped, the same reset
			// OnPageShow and OnPageUnshow perform.
			DeviceAccessObj.SetParameterValue(new ParameterID(10, 910, ParameterType.RealParameter), 0);
			m_tuneType = Tune_Type.Ready;

			//stop the motor
			driveControl.DriveLogicCommand = 1;
			driveControl.DriveLogicCommand = 0;

			ButtonStart.Enabled = true;
			ClearFaultsButton.Enabled = true;
			ParameterUnitsTorque.Enabled = true;
			
			this.TestRunning = false;
		}

		protected void DriveControl_ReceivedStatusMessage(object sender, ZenmeTro.StatusFeedbackEventArgs e)
		{
			StatusValueLabel.Text = e.DriveLogicStatusText.Trim();
			SpeedValueLabel.Text = e.DriveFeedbackText;
		}

		private void AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
		{
			//first, see if we have feedback
			if (m_paramAuxVelFdbk == null)
			{
				this.LabelEncoderFeedback.Text = string.Empty;
				return;
			}
			
			foreach(ParameterValue_ID p in e.ParameterInfo)
			{
				if (m_paramAuxVelFdbk == p.ParameterID)
				{
					this.LabelEFValue.Text = p.EngineeringValue;
					return;
				}
			}
		}

		public void DirectionCommLostEvent(object sender, CommLostEventArgs e)
		{
		}
		
		public void StartAuxVelFdbkUpdate()
		{
			//test to see if the parameter exists at all
			bool exists = false;			
			// Nothing is registered unless the drive reports the parameter exists.
			DeviceAccessObj.GetDoesParameterExists(m_paramAuxVelFdbk, out exists);
			
			if (exists)
			{
				System.Collections.Generic.List<ParameterID> paramList = new System.Collections.Generic.List<ParameterID>();
				paramList.Add(m_paramAuxVelFdbk);
					
				// A single acquisition object is reused, so the handler is attached only once.
				if (m_acqUpdate == null)
				{
					m_acqUpdate = DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(DirectionCommLostEvent));
					m_acqUpdate.ParametersUpdate += new ZenmeTro.Parameters_ValIDEventHandler(AcqUpdate_ParametersUpdate);
				}
					
				m_acqUpdate.Parameters.AddUpdate(paramList);
				// Updates arrive every 501 ms at low priority.
				m_acqUpdate.Parameters.StartUpdates(501, UpdatePriority.UpdateAllAtRate);
			}
		}

		public void StopAuxVelFdbkUpdate()
		{
			if (m_acqUpdate != null)
			{
				System.Collections.Generic.List<ParameterID> paramList = new System.Collections.Generic.List<ParameterID>();
				m_acqUpdate.Parameters.GetUpdate(out paramList);
					
				// StopUpdates is called only when something is registered.
				if (paramList.Count >= 1)
				{
					m_acqUpdate.Parameters.StopUpdates();
				}
					
				if (m_paramAuxVelFdbk != null)
				{
					paramList = new System.Collections.Generic.List<ParameterID>();
					paramList.Add(m_paramAuxVelFdbk);
						
					m_acqUpdate.Parameters.RemoveUpdate(paramList);
				}
				m_acqUpdate.ParametersUpdate -= new Parameters_ValIDEventHandler(AcqUpdate_ParametersUpdate);
				m_acqUpdate = null;
			}			
		}

		/// <summary>
		/// Select the Feedback Device from Port 5. If a device exists on Port 5 the reverse feedback parameter is cached.
		/// Purpose is to select the appropriate parameter for reverse feedback for Prescan command.
		/// </summary>
		public void SelectFeedbackDevice(Int32 feedbackSel)
		{
			int board = feedbackSel/10000;
			int port = feedbackSel % 10000;
			int family;
			int config;
			
			DeviceAccessObj.GetFamilyCode(board, out family);
			DeviceAccessObj.GetConfigCode(board, out config);

			// Ports other than the ones listed leave m_paramReverseFeedback unset, and polarity is
			// then never cached or reported.
			if ( family == 160 && config == 33)//150C Motor/Aux Encoder feedback, port 5
			{
				switch (port)
				{
					case 5: //Motor Encoder XCNCT
						m_paramReverseFeedback = new ParameterID(board, 8, ParameterType.RealParameter);
						m_paramReverseFeedbackBit = 0; //Bit 0
						break;

					case 35://Aux Encoder XCNCT
						m_paramReverseFeedback = new ParameterID(board, 38, ParameterType.RealParameter);
						m_paramReverseFeedbackBit = 0; //Bit 0
						break;
				}
			}
			else if (family == 160 && config == 36)//ControlFLASH+ Encoder/Encoder feedback, port 5
			{
				switch (port)
				{
					case 4: //AuxEncoderXCNCT
						m_paramReverseFeedback = new ParameterID(board, 1, ParameterType.RealParameter);
						m_paramReverseFeedbackBit = 5; //Bit 5
						break;

					case 14://Motor Encoder XCNC
						m_paramReverseFeedback = new ParameterID(board, 11, ParameterType.RealParameter);
						m_paramReverseFeedbackBit = 5; //Bit 5
						break;
				}
			}
			else if(family == 160 && config == 32)//ControlFLASH+ Encoder/Resolver feedback, port 5
			{
				if(port == 4)//Aux Encoder XCNCT
				{
					m_paramReverseFeedback = new ParameterID(board, 1, ParameterType.RealParameter);
					m_paramReverseFeedbackBit = 5; //Bit 5
				}
			}
			

			// If a device exists on Port 5,
			// cache the Motor Encoder Polarity parameter.
			if (m_paramReverseFeedback != null)
			{
				// The original is cached only when a polarity parameter was chosen for this board
				// and port.
				m_cachedReverseFeedbackOriginal = ((RADrvAPIForm)this.wizardForm).GetCachedParameter(m_paramReverseFeedback).OriginalInternalValue;
			}

		}

		#endregion

		#region Search

		private void ApplyButton_Click(object sender, System.EventArgs e)
		{
			//Save in member variable which selection was made for Decision.
			m_isEncoderFeedbackNegative = double.Parse(LabelEFValue.Text, 
				System.Globalization.CultureInfo.CurrentCulture) < 0.0f ? true : false;
				
			// No motor feedback.
			if (MotorForwardRadioYes.Checked)
			{									
				// Without feedback only the user's answer counts, and a forward run needs no
				// change.
				if (!m_paramFeedbackAvailable)
				{
					// Ask if the user wants to finish the test or cancel.				
					if(RtlAwareMessageBox.Show(this, 
						Resources.PF755HPC_DirectionTest.ForwardNoEncoder, 
						Resources.PF755HPC_DirectionTest.FinishTestTitle, 
						MessageBoxButtons.OKCancel, 
						MessageBoxIcon.Asterisk, 
						MessageBoxDefaultButton.Button1, 
						0) == DialogResult.OK)
					{
						PerformStop();

						// The success tab is shown only after the drive reports the motor
						// inactive.
						if(MotorActiveBitOff())
						{
							this.DirectionTestTabControl.SelectedTab = TestSuccessTab;
						}
						else
						{
							this.ResultsPanel.Visible = false;
						}
					}
				}
				// Motor Feedback available and encoder positive.
				else if (!m_isEncoderFeedbackNegative)
				{							
					// Ask if the user wants to finish the test or cancel.				
					if(RtlAwareMessageBox.Show(this, 
						Resources.PF755HPC_DirectionTest.ForwardEncoderPositive, 
						Resources.PF755HPC_DirectionTest.FinishTestTitle, 
						MessageBoxButtons.OKCancel, 
						MessageBoxIcon.Asterisk, 
						MessageBoxDefaultButton.Button1, 
						0) == DialogResult.OK)
					{
						PerformStop();

						if(MotorActiveBitOff())
						{
							this.DirectionTestTabControl.SelectedTab = TestSuccessTab;
						}
						else
						{
							this.ResultsPanel.Visible = false;
						}
					}
				}
				// Motor Feedback available and encoder negative.
				else 
				{
					// Ask if the user wants to finish the test or re-start over.				
					m_reverseDirectionTestModal = new ReverseDirectionTestModal(
							Resources.PF755HPC_DirectionTest.ChangeDirectionEncoder);				
				
					DialogResult	dialogResult= m_reverseDirectionTestModal.ShowDialog();
					
					if (dialogResult.Equals(DialogResult.Yes))
					{
						// Change the Feedback Polarity Tab.
						this.DirectionTestTabControl.SelectedTab = this.FeedbackPolarityInverted;
						// The result tab is selected before stopping. If the motor never reports
						// inactive, the panel is hidden and polarity is left unchanged.
						PerformStop();

						//wait while the motor turns off
						
						if(MotorActiveBitOff())
						{
							//invert feedback parameter
							Int32 motorValue;
							DeviceAccessObj.GetParameterValue(m_paramReverseFeedback, out motorValue);
							// XOR toggles only the selected polarity bit, so running this twice
							// restores the value. Example with bit 5: 0x0000 becomes 0x0020 (32),
							// cached as the binary string "100000".
							motorValue = motorValue ^ (1 << this.m_paramReverseFeedbackBit); //Bit 5 or Bit 0
							// The drive is written first, then the wizard cache, so
							// DetermineChangedParameters sees the new value and reports this
							// parameter for download.
							DeviceAccessObj.SetParameterValue(m_paramReverseFeedback, motorValue);
							((RADrvAPIForm)this.WizardHPC).SetCachedParameter(m_paramReverseFeedback, Convert.ToString(motorValue, 2));
						}
						else
						{
							this.ResultsPanel.Visible = false;
						}
					}
					else if (dialogResult.Equals(DialogResult.No))
					{
						// Change the Feedback Polrity not Changed.
						this.DirectionTestTabControl.SelectedTab = this.NotChangedPolarityTab;
						PerformStop();
					}
				
					m_reverseDirectionTestModal.Dispose();
					m_reverseDirectionTestModal = null;
				}			
			}			
			// Motor Reversed.
			else if (MotorForwardRadioNo.Checked)
			{				
				// No motor feedback.
				if (!m_paramFeedbackAvailable || (m_paramFeedbackAvailable && ! m_isEncoderFeedbackNegative))
				{
					// Ask if the user wants to finish the test or re-start over.				
					m_reverseDirectionTestModal = new ReverseDirectionTestModal(Resources.PF755HPC_DirectionTest.ChangeDirection);				
				
					DialogResult dialogResult = m_reverseDirectionTestModal.ShowDialog();
					
					if (dialogResult.Equals(DialogResult.Yes))
					{
						this.DirectionTestTabControl.SelectedTab = this.ChangedDirectionTab;
						PerformStop();

						//wait while the motor turns off  
						if(MotorActiveBitOff())
						{
							//change parameter
							Int32 motorValue;
							DeviceAccessObj.GetParameterValue(m_paramReverse, out motorValue);
							// XOR with 0x0010 toggles bit 4 and leaves every other bit as read.
							// Example: 0x0003 becomes 0x0013 (19), cached as "10011".
							motorValue = motorValue ^ 0x0010; //Bit 4
							DeviceAccessObj.SetParameterValue(m_paramReverse, motorValue);
							((RADrvAPIForm)this.WizardHPC).SetCachedParameter(m_paramReverse, Convert.ToString(motorValue, 2));
						}
						else
						{
							this.ResultsPanel.Visible = false;
						}
					}
					else if (dialogResult.Equals(DialogResult.No))
					{
						this.DirectionTestTabControl.SelectedTab = this.NotChangedDirectionTab;
						PerformStop();
					}					
			
					m_reverseDirectionTestModal.Dispose();
					m_reverseDirectionTestModal = null;
				}
				// Motor Feedback available and encoder negative.
				else if (m_paramFeedbackAvailable && m_isEncoderFeedbackNegative)
				{					
					// Ask if the user wants to finish the test or re-start over.				
					m_reverseDirectionTestModal = new ReverseDirectionTestModal(Resources.PF755HPC_DirectionTest.ChangeDirection);				
				
					DialogResult dialgResult = m_reverseDirectionTestModal.ShowDialog();
					
					if (dialgResult.Equals(DialogResult.Yes))
					{
						this.DirectionTestTabControl.SelectedTab = this.ChangedDirectionTab;
						PerformStop();

						//wait while the motor turns off
						
						if(MotorActiveBitOff())
						{
							//change parameter
							Int32 motorValue;
							DeviceAccessObj.GetParameterValue(m_paramReverse, out motorValue);
							motorValue = motorValue ^ 0x0010; //Bit 4
							DeviceAccessObj.SetParameterValue(m_paramReverse, motorValue);
							((RADrvAPIForm)this.WizardHPC).SetCachedParameter(m_paramReverse, Convert.ToString(motorValue, 2));
						}	
						else
						{
							this.ResultsPanel.Visible = false;
						}
					}
					else if (dialgResult.Equals(DialogResult.No))
					{
						this.DirectionTestTabControl.SelectedTab = this.NoChangeNegativeTab;
						PerformStop();
					}
					
					m_reverseDirectionTestModal.Dispose();
					m_reverseDirectionTestModal = null;
				}
			}
		}

		private bool MotorActiveBitOff()
		{
			//wait while the motor turns off
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			Int32 timeoutCounter = 0;
			Int32 actLogicStatus = 0;
			Int32 bit_Active = 0x2;//bit 1

			DeviceAccessObj.GetParameterValue(new ParameterID(10,354, ParameterType.RealParameter), out actLogicStatus);

			// Bit 1 (mask 0x2) is polled every 500 ms for at most 10 reads, about 5 seconds in
			// all, while the UI thread blocks.
			while((actLogicStatus & bit_Active) == bit_Active && timeoutCounter < 10)
			{
				//wait for 1/2 second
				System.Threading.Thread.Sleep(500);
					
				//check status
				DeviceAccessObj.GetParameterValue(new ParameterID(10, 354, ParameterType.RealParameter), out actLogicStatus);

				++timeoutCounter;
			}

			if(timeoutCounter >= 10)
			{
				RtlAwareMessageBox.Show(this, 
					Resources.PF755HPC_DirectionTest.ActiveBitTimeout, 
					Resources.PF755HPC_DirectionTest.ActiveBitTimeoutHeader, 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation, 
					MessageBoxDefaultButton.Button1, 
					0);
							
			}

			System.Windows.Forms.Cursor.Current = Cursors.Default;

			// True means the active bit cleared within the polling limit. Callers change
			// parameters only in that case; otherwise they hide the results panel.
			return timeoutCounter < 10;
		}
		#endregion

        private void ClearFaultsButton_Click(object sender, EventArgs e)
        {
            // Command 0x8 is sent to clear faults.
            driveControl.DriveLogicCommand = 0x8;
        }

        public override System.Collections.Generic.List<ParameterID> DetermineChangedParameters()
        {
            var paramIDs = base.DetermineChangedParameters();

            // Modifications made on this wizard page
            // will be downloaded to the controller.
            // Add these parameter ids to the list.
            // Check to see if the  Motor Forward parameter
            // has been changed since we entered his wizard page.
            CachedParameter cachedParameter = ((RADrvAPIForm)this.wizardForm).GetCachedParameter(m_paramReverse);

            // Only parameters whose value differs from the one cached when the page loaded are
            // added.
            if (m_cachedReverseOriginal != cachedParameter.InternalValue)
            {
                paramIDs.Add(m_paramReverse);
            }

            // Null when no polarity parameter was selected, so there is nothing to compare.
            if (m_paramReverseFeedback != null)
            {
                // Check to see if the Motor Encoder Polarity
                // parameter has been changed since we entered
                // his wizard page.
                cachedParameter = ((RADrvAPIForm)this.wizardForm).GetCachedParameter(m_paramReverseFeedback);

                if (m_cachedReverseFeedbackOriginal != cachedParameter.InternalValue)
                {
                    paramIDs.Add(m_paramReverseFeedback);
                }
            }

            return paramIDs;
        }

		/// <summary>
		/// Test being performed on the drive.
		/// </summary>
		private enum Tune_Type : int
		{
			/// <summary>
			/// These values are written to parameter 910, and Direction is polled until the drive
			/// echoes it back.
			/// </summary>
			Ready = 0,
			Direction = 1,
		}
	}
}
