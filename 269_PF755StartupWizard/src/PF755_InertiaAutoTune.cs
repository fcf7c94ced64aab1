/*
 * Runs an inertia autotune on a connected drive as a step machine driven by the drive control's
 * status messages. OnLoad records whether the drive is online, and OnPageShow checks the online,
 * read-only and motor control mode states. OnPageShow also collects the parameters whose cached
 * value differs from the drive, subscribes to driveControl events and starts drive control. A tune
 * button click snapshots those parameters, stops the drive and sets TuneStep to 1. Each status
 * message then advances TuneStep: wait for the stop, write values and start the test through
 * parameter 70, poll for the result, stop again, and build the change summary. OnPageUnshow stops
 * control and unsubscribes, and GetAppliedChanges reports the result and the changed values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PF755_StartupWizard.PF755_InertiaAutoTuneResources;
using PF755_StartupWizard.PF755_AutoTuneResources;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755_StartupWizard
{
	public class PF755_InertiaAutoTune : WizardPage
	{
		/// <summary>
		/// Set only by the wizard constructor; OnPageShow casts it to iPF750_encoderAddRemovable to
		/// find an encoder page.
		/// </summary>
		private TreeWizardForm myparent;
		/// <summary>
		/// Written as an integer to parameter 70 to start a test and compared with it while
		/// polling; Inertia (enum value 4) while a tune runs, Ready (0) otherwise.
		/// </summary>
		protected Tune_Type TuneType;
		/// <summary>
		/// Current state of driveControl_ReceivedStatusMessage: 0 is idle and 1 to 6 are the tune
		/// steps; the button click only acts at 0.
		/// </summary>
		protected int TuneStep;
		/// <summary>
		/// Counts status messages within a waiting step; stop waits give up above 200 and the test
		/// poll ends above 1000.
		/// </summary>
		protected int Counter;
		protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
		/// <summary>
		/// Button text loaded by InitializeComponent, put back when step 6 finishes.
		/// </summary>
		private string ButtonText_InertiaTune;
		/// <summary>
		/// Set once in OnLoad; OnPageShow and OnPageUnshow both branch on it, so subscribing and
		/// unsubscribing stay paired.
		/// </summary>
		protected bool m_IsOnline;
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.RichTextBox RichTextBox1;
		protected System.Windows.Forms.RichTextBox CautionText;
		protected DriveControl driveControl;
		protected System.Windows.Forms.Label titleLabel;
		protected System.Windows.Forms.Label Label6;
		protected System.Windows.Forms.Panel testPanel;
		protected System.Windows.Forms.Label infoLabel;
		protected System.Windows.Forms.Button InertiaTuneButton;
		protected System.Windows.Forms.Label Label1;
		protected System.Windows.Forms.Panel checkPanel;
		protected System.Windows.Forms.Label inertiacompletedLabel;
		protected System.Windows.Forms.PictureBox inertiacompletedPicture;
		protected System.Windows.Forms.Panel BandwidthPanel;
		protected ParameterTextBox speedBWTextBox;
		protected System.Windows.Forms.Label BWLabel;
		protected System.Windows.Forms.Panel TorquePanel;
		protected System.Windows.Forms.Label TorqueDescLabel;
		protected ParameterTextBox torqueTextBox;
		protected System.Windows.Forms.Label Label2;
		private ParameterDescUnits parameterDescUnits1;
		private ParameterDescUnits parameterDescUnits2;
		private ParameterTextBox PsnRegKpTB;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label afterTuneLabel;
		private System.Windows.Forms.Label beforeTuneLabel;
		protected System.Windows.Forms.Button abortTuneButton;
		/// <summary>
		/// APPLIEDCHANGESTESTS holds the test result line, and an empty string means no line is
		/// reported; APPLIEDCHANGESCHANGES is rebuilt by CreatePendingChanges(false).
		/// </summary>
		protected String APPLIEDCHANGESTESTS = "", APPLIEDCHANGESCHANGES = "";
		/// <summary>
		/// Snapshot of parametersToWrite taken at the first tune click; cleared on each page show
		/// so the next tune takes a fresh snapshot.
		/// </summary>
		private List<StoredValue> STOREDVALUES = new List<StoredValue>();
		/// <summary>
		/// Parameters whose cached value differs from the drive value, each listed once.
		/// </summary>
		protected List<ParameterID> parametersToWrite = new List<ParameterID>();
		/// <summary>
		/// Keyed by parameter so repeated tunes record each written parameter once for
		/// GetAppliedChanges.
		/// </summary>
		protected Dictionary<ParameterID, StoredValue> m_ChangedParamValues = new Dictionary<ParameterID, StoredValue>(64);
		/// <summary>
		/// Parameter 324 with a value and a flag; OnPageUnshow writes it only when NeedToWrite is
		/// set.
		/// </summary>
		protected ParamIDValNeedwrite P_LogicMask = new ParamIDValNeedwrite(new ParameterID(0, 324, ParameterType.RealParameter), 0, false);

		/// <summary>
		/// Members take values 0 to 4 in order; step 4 treats a parameter 70 reading of 0 (Ready)
		/// as success.
		/// </summary>
		public enum Tune_Type
		{
			Ready,
			Calculate,
			Static,
			Rotate,
			Inertia
		}

		/// <summary>
		/// Used by the designer; myparent stays null here.
		/// </summary>
		public PF755_InertiaAutoTune()
		{
			InitializeComponent();
			ButtonText_InertiaTune = InertiaTuneButton.Text;
		}

		/// <summary>
		/// InitializeComponent must run before the button text is read, because it creates the
		/// button.
		/// </summary>
		public PF755_InertiaAutoTune(TreeWizardForm mywizard)
		{
			if (!DesignMode)
			{
				myparent = mywizard;
			}
			InitializeComponent();
			ButtonText_InertiaTune = InertiaTuneButton.Text;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Online state is read once at load; later page shows reuse it.
			DeviceAccessObj.IsDeviceOnline(out m_IsOnline);
			if (m_IsOnline)
			{
				this.APPLIEDCHANGESTESTS = PF755_InertiaAutoTune_page2.InertiaNotRun;
			}
			else
			{
				this.APPLIEDCHANGESTESTS = "";
			}
			base.OnLoad(e);
			// Keeps the position regulator Kp box in step with the speed bandwidth parameter
			// whenever its cached value changes.
			Wizard.GetCachedParameter(speedBWTextBox.ParameterID).ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(speedBWTextBox_ParameterValue_IDChangeEvent);
		}

		private void speedBWTextBox_ParameterValue_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
		{
			double dBWval = 0;
			// Parses the engineering string with current culture; Kp is a fifth of the bandwidth,
			// so 10 gives 2. If parsing fails, the Kp box keeps its text.
			if (double.TryParse(Wizard.GetCachedParameter(speedBWTextBox.ParameterID).piEng.strEngValue, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out dBWval))
			{
				PsnRegKpTB.Text = (dBWval * 0.2).ToString();
			}
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
			// Each show restarts the step machine and forgets the previous snapshot and pending
			// list.
			TuneStep = 0;
			parametersToWrite.Clear();
			STOREDVALUES.Clear();
			this.infoLabel.Visible = false;
			CachedParameter cpMotorControlMode = Wizard.GetCachedParameter(new ParameterID(0, 35, ParameterType.RealParameter));
			CachedParameter cpMotorFeedbackType = Wizard.GetCachedParameter(new ParameterID(0, 125, ParameterType.RealParameter));
			bool ReadOnlyMode = false;
			ReadOnlyMode = base.DeviceAccessObj.ReadOnlyMode;
			// Offline returns before the events are subscribed and drive control starts;
			// OnPageUnshow skips unsubscribing for the same state.
			if (m_IsOnline == false)
			{
				this.testPanel.Enabled = false;
				this.infoLabel.Visible = true;
				this.infoLabel.Text = PF755_AutoTune_Page2.DriveOffline;
				return;
			}
			else if (ReadOnlyMode == true)
			{
				this.testPanel.Enabled = false;
				this.infoLabel.Visible = true;
				this.infoLabel.Text = PF755_AutoTune_Page2.ReadOnlyMode;
			}
			else
			{
				bool motorControlModeSensitive = false;
				// Motor control modes 0, 1, 2, 4, 5, 7 and 8 disable the test panel and show a
				// not-sensitive message; every other mode enables the tune button and disables
				// abort.
				if ((cpMotorControlMode.pi.nValue == 0) || (cpMotorControlMode.pi.nValue == 1) || (cpMotorControlMode.pi.nValue == 2) || (cpMotorControlMode.pi.nValue == 4) || (cpMotorControlMode.pi.nValue == 5) || (cpMotorControlMode.pi.nValue == 7) || (cpMotorControlMode.pi.nValue == 8))
				{
					motorControlModeSensitive = false;
					this.testPanel.Enabled = false;
					this.inertiacompletedLabel.Text = PF755_InertiaAutoTune_page2.MotorControlModeNotSensitiveInertia;
				}
				else
				{
					motorControlModeSensitive = true;
					this.testPanel.Enabled = true;
					this.InertiaTuneButton.Enabled = true;
					this.abortTuneButton.Enabled = false;
				}
				// Modes 4, 5, 6 and 10 get the decrease-torque hint, all others the increase hint.
				if ((cpMotorControlMode.pi.nValue == 4) || (cpMotorControlMode.pi.nValue == 5) || (cpMotorControlMode.pi.nValue == 6) || (cpMotorControlMode.pi.nValue == 10))
				{
					TorqueDescLabel.Text = PF755_InertiaAutoTune_page2.DecreaseAutotuneTorque;
				}
				else
				{
					TorqueDescLabel.Text = PF755_InertiaAutoTune_page2.IncreaseAutotuneTorque;
				}
				TorquePanel.Visible = motorControlModeSensitive;
				TorquePanel.Enabled = motorControlModeSensitive;
				ToolTip ATuneToolTip = new ToolTip();
				ToolTip BWToolTip = new ToolTip();
				ToolTip InertiaToolTip = new ToolTip();
				ATuneToolTip.SetToolTip(this.torqueTextBox, "[P71 - Autotune Torque]");
				BWToolTip.SetToolTip(this.speedBWTextBox, "[P636 - Speed Reg BW]");
				InertiaToolTip.SetToolTip(this.label10, "[P76 - Total Inertia]");
				if (motorControlModeSensitive)
				{
					// Only a tunable mode collects parameters; these are the ones snapshotted on
					// the first click and rewritten in step 2.
					AddToParametersToWriteIfChanged(new ParameterID(0, 35, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 309, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 60, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 61, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 62, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 63, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 36, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 125, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 135, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 80, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 30, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 29, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 26, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 25, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 27, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 28, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 413, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 31, ParameterType.RealParameter));
					CachedParameter feedbackID = Wizard.GetCachedParameter(new ParameterID(0, 125, false, false));
					// A value above 10000 packs a port and a parameter number, so 30012 gives port
					// 3 and parameter 12; the matching encoder page's parameters are then added.
					if (feedbackID.InternalValue > 10000)
					{
						ParameterID encoderPID = new ParameterID((feedbackID.InternalValue / 10000), (feedbackID.InternalValue % 10000), false, true);
						WizardPage encoderPage = ((myparent as iPF750_encoderAddRemovable).GetExistingEncoderPage(encoderPID));
						AddToParametersToWriteIfChanged(encoderPage);
					}
				}
			}
			InertiaTuneButton.Text = PF755_InertiaAutoTune_page2.InertiaAutoTune_ButtonText;
			// Handlers are added on every online show and removed in OnPageUnshow, so each show
			// has one live pair.
			driveControl.ReceivedErrorMessage += new LostControlEventHandler(driveControl_ReceivedErrorMessage);
			driveControl.ReceivedStatusMessage += new StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
			EnableDriveControl();
		}

		/// <summary>
		/// Adds a parameter only when its drive value differs from the cached value and it is not
		/// already listed.
		/// </summary>
		private void AddToParametersToWriteIfChanged(ParameterID pid)
		{
			CachedParameter cp = this.Wizard.GetCachedParameter(pid);
			if ((cp.DriveInternalValue != cp.InternalValue) && (!this.parametersToWrite.Contains(pid)))
			{
				this.parametersToWrite.Add(pid);
			}
		}

		/// <summary>
		/// A null page adds nothing; otherwise every parameter ID used by any parameter control on
		/// the page goes through the single-ID overload.
		/// </summary>
		private void AddToParametersToWriteIfChanged(WizardPage page)
		{
			if (page == null)
				return;
			List<IParameterControl> pcs;
			RADrvAPIForm.GetParameterControlsInControl(page, out pcs);
			foreach (IParameterControl p in pcs)
			{
				foreach (ParameterID pid in p.GetUsedParameterIDs())
				{
					AddToParametersToWriteIfChanged(pid);
				}
			}
		}

		/// <summary>
		/// Re-enables the tune button, stops the control thread if it runs, writes P_LogicMask only
		/// when flagged and not read-only, and removes the event handlers. Removal with new
		/// delegate instances works because delegates compare by target and method.
		/// </summary>
		public override void OnPageUnshow()
		{
			InertiaTuneButton.Enabled = true;
			if (m_IsOnline)
			{
				if (driveControl.ControlThreadIsRunning)
				{
					DisableDriveControl();
				}
				if (!DeviceAccessObj.ReadOnlyMode) //Double check readonly state before writing value
				{
					if (P_LogicMask.NeedToWrite)
					{
						Wizard.WriteInternalValueToParameter((long)P_LogicMask.Value, P_LogicMask.PID, false);
					}
				}
				driveControl.ReceivedErrorMessage -= new LostControlEventHandler(driveControl_ReceivedErrorMessage);
				driveControl.ReceivedStatusMessage -= new StatusFeedbackEventHandler(driveControl_ReceivedStatusMessage);
			}
			base.OnPageUnshow();
		}

		/// <summary>
		/// Reference and feedback info is set before drive control starts; CheckStartInhibit
		/// afterwards may disable the test panel.
		/// </summary>
		protected void EnableDriveControl()
		{

			base.DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
			driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);
			driveControl.SetDriveReferenceText("5");
			driveControl.StartDriveControl(DeviceAccessObj, 5);
			CheckStartInhibit();
		}

		/// <summary>
		/// Sets logic command 1 and reference 0 before stopping the control, showing a wait cursor
		/// meanwhile.
		/// </summary>
		protected void DisableDriveControl()
		{
			Cursor.Current = Cursors.WaitCursor;
			driveControl.DriveLogicCommand = 1;
			driveControl.DriveReference = 0;
			driveControl.StopDriveControl();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Writes command 18 and then returns the command to 0.
		/// </summary>
		protected void StartDrive()
		{
			driveControl.DriveLogicCommand = 18;
			driveControl.DriveLogicCommand = 0;
		}

		/// <summary>
		/// Writes command 9 and then returns the command to 0; steps 1 and 5 wait for the drive to
		/// respond to it.
		/// </summary>
		protected void StopDrive()
		{
			driveControl.DriveLogicCommand = 9;
			driveControl.DriveLogicCommand = 0;
		}

		// Event: ReceivedErrorMessage - Called when there is an error with the drive control
		private void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
		{
			// The tune button stays disabled until OnPageUnshow enables it again.
			MessageBox.Show(PF755_AutoTune_Page2.ControlErrorMessage, PF755_AutoTune_Page2.ControlError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			InertiaTuneButton.Enabled = false;
			DisableDriveControl();
		}
		/// <summary>
		/// Runs on every status message from driveControl, so each TuneStep branch is one poll and
		/// waiting steps are counted in messages.
		/// </summary>
		protected void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
		{
			int autotuneResult = 0, status = 0;
			if (TuneStep == 0)
			{
			}
			else if (TuneStep == 1)
			{
				// Step 1 waits for bit 0x0002 of parameter 935 to clear after StopDrive; above 200
				// messages it resets to Ready, restores the button and reports that the drive did
				// not stop.
				base.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out status);
				if ((status & 0x0002) == 0)
				{
					TuneStep = 2;
				}
				else if (Counter > 200)
				{
					if (TuneType == Tune_Type.Inertia)
					{
						InertiaTuneButton.Text = PF755_InertiaAutoTune_page2.InertiaAutoTune_ButtonText;
						InertiaTuneButton.Enabled = true;
					}
					TuneStep = 0;
					TuneType = Tune_Type.Ready;
					Counter = 0;
					Cursor.Current = Cursors.Default;
					MessageBox.Show(PF755_AutoTune_Page2.UnableToStop);
				}
				Counter += 1;
			}
			else if (TuneStep == 2)
			{
				// Step 2 writes each snapshot parameter's cached value to the drive and records it
				// once. Exceptions are caught so the test still starts.
				try
				{
					foreach (StoredValue sv in STOREDVALUES)
					{
						Wizard.WriteInternalValueToParameter((long)Wizard.GetCachedParameter(sv.savedParameter).pi.nValue, sv.savedParameter);

						if (!m_ChangedParamValues.ContainsKey(sv.savedParameter))
							m_ChangedParamValues.Add(sv.savedParameter, sv);
					}
				}
				catch (Exception)
				{
				}
				// Writes TuneType (4 for Inertia) to parameter 70, applies changes and starts the
				// drive, so step 3 begins polling.
				base.DeviceAccessObj.SetParameterValue(portNumber, 70, (int)TuneType);
				ApplyChanges();
				Counter = 0;
				TuneStep = 3;
				StartDrive();
			}
			else if (TuneStep == 3)
			{
				autotuneResult = (int)TuneType;
				base.DeviceAccessObj.GetParameterValue(portNumber, 70, out autotuneResult);
				base.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out status);
				// Step 3 keeps polling while parameter 70 still equals TuneType, Counter is at
				// most 1000 and bit 0x0080 of parameter 935 is clear; any other reading moves to
				// step 4. The read overwrites the initial assignment.
				if ((autotuneResult == (int)TuneType) && (Counter <= 1000) && ((status & 0x0080) != 0x0080))
				{
					Counter += 1;
				}
				else
				{
					TuneStep = 4;
				}
			}
			else if (TuneStep == 4)
			{
				base.DeviceAccessObj.GetParameterValue(portNumber, 70, out autotuneResult);
				base.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out status);
				InertiaTuneButton.Text = PF755_InertiaAutoTune_page2.InertiaTest;
				this.BandwidthPanel.Visible = true;
				this.BandwidthPanel.Enabled = true;
				// Success needs parameter 70 read back as 0 with bit 0x0080 clear. A set bit
				// clears the device fault and reports a fault; anything else is reported as a
				// timeout.
				if ((autotuneResult == 0) && ((status & 0x0080) != 0x0080))
				{
					inertiacompletedLabel.Text = PF755_AutoTune_Page2.TestCompleteYes;
					inertiacompletedPicture.Visible = true;
					this.APPLIEDCHANGESTESTS = PF755_InertiaAutoTune_page2.InertiaSuccess;
				}
				else
				{
					// 0x80 is the same mask as the 0x0080 tested above.
					byte bit7saved = 0x80;
					if ((status & bit7saved) == bit7saved)
					{
						base.DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
						inertiacompletedLabel.Text = PF755_AutoTune_Page2.TestCompleteFault;
						this.APPLIEDCHANGESTESTS = PF755_InertiaAutoTune_page2.InertiaFault;
					}
					else
					{
						inertiacompletedLabel.Text = PF755_AutoTune_Page2.TestCompleteTimeout;
						this.APPLIEDCHANGESTESTS = PF755_InertiaAutoTune_page2.InertiaTimeout;
					}
					inertiacompletedPicture.Visible = false;
				}
				TuneStep = 5;
				Counter = 0;
				StopDrive();
			}
			else if (TuneStep == 5)
			{
				// Step 5 repeats step 1's stop wait after the test, with the same 200-message
				// limit.
				base.DeviceAccessObj.GetParameterValue(portNumber, 935, out status);
				if ((status & 0x0002) == 0)
				{
					TuneStep = 6;
				}
				else if (Counter > 200)
				{
					InertiaTuneButton.Text = PF755_InertiaAutoTune_page2.InertiaAutoTune_ButtonText;
					InertiaTuneButton.Enabled = true;
					TuneStep = 0;
					TuneType = Tune_Type.Ready;
					Counter = 0;
					Cursor.Current = Cursors.Default;
					MessageBox.Show(PF755_AutoTune_Page2.UnableToStop);
				}
				Counter += 1;
			}
			else if (TuneStep == 6)
			{
				// Step 6 builds the change summary, shows the new P76 value as the after value and
				// returns to idle.
				CreatePendingChanges(false);
				String LabelVal;
				base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 76, ParameterType.RealParameter), out LabelVal);
				afterTuneLabel.Text = LabelVal;
				InertiaTuneButton.Text = ButtonText_InertiaTune;
				InertiaTuneButton.Enabled = true;
				TuneStep = 0;
				TuneType = Tune_Type.Ready;
				Counter = 0;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Parameter 933 equal to 0 shows the test and check panels; any other value disables the
		/// test panel and shows the start-inhibit message.
		/// </summary>
		protected void CheckStartInhibit()
		{
			int startInhibit = 0;
			base.DeviceAccessObj.GetParameterValue(new ParameterID(0, 933, ParameterType.RealParameter), out startInhibit);
			if (startInhibit == 0)
			{
				this.testPanel.Visible = true;
				this.checkPanel.Visible = true;
			}
			else
			{
				this.testPanel.Enabled = false;
				this.infoLabel.Visible = true;
				this.infoLabel.Text = PF755_AutoTune_Page2.StartInhibits;
			}
		}

		private void InertiaTuneButton_Click(object sender, EventArgs e)
		{
			// Acts only when idle; clicks during a tune do nothing.
			if (TuneStep == 0)
			{
				TuneType = Tune_Type.Inertia;
				String LabelVal;
				base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 76, ParameterType.RealParameter), out LabelVal);
				InertiaTuneButton.Text = PF755_AutoTune_Page2.PleaseWait;
				InertiaTuneButton.Refresh();
				InertiaTuneButton.Enabled = false;
				abortTuneButton.Enabled = true;
				Cursor.Current = Cursors.WaitCursor;
				CreatePendingChanges(true);
				Counter = 0;
				// A single space in the after label means no tune has finished yet, so the current
				// P76 value becomes the before value. Otherwise the last after value moves to
				// before and the after label is blanked.
				if (afterTuneLabel.Text == " ")
					beforeTuneLabel.Text = LabelVal;
				else
				{
					beforeTuneLabel.Text = afterTuneLabel.Text;
					afterTuneLabel.Text = " ";
				}
				TuneStep = 1;
				// StopDrive is called with TuneStep at 1 so the status handler waits for the stop
				// before writing values.
				StopDrive();
			}
		}
		/// <summary>
		/// With first set, the snapshot is taken only while STOREDVALUES is empty, once per page
		/// show. With first clear, the summary is built from each stored value with a non-empty
		/// update string, and Dirty is set only when there is at least one.
		/// </summary>
		protected void CreatePendingChanges(bool first)
		{
			if (first && STOREDVALUES.Count == 0)
			{
				//Store original values.
				foreach (ParameterID pid in parametersToWrite)
					STOREDVALUES.Add(new StoredValue(pid, Wizard, DeviceAccessObj));
			}
			else if (!first)
			{
				APPLIEDCHANGESCHANGES = "";
				foreach (StoredValue sv in STOREDVALUES)
				{
					if (sv.CreateUpdatedString().Length > 0)
						APPLIEDCHANGESCHANGES += "   " + sv.CreateUpdatedString() + Environment.NewLine;
				}
				if (APPLIEDCHANGESCHANGES == "")
				{
					base.Dirty = false;
					APPLIEDCHANGESCHANGES = PF755_AutoTune_Page2.NoChanges + Environment.NewLine;
				}
				else
				{
					base.Dirty = true;
					APPLIEDCHANGESCHANGES = PF755_AutoTune_Page2.ChangesMade + Environment.NewLine + APPLIEDCHANGESCHANGES;
				}
			}
		}


		/// <summary>
		/// Lists the test result line if any, then each recorded parameter whose cached value
		/// differs from its original, then the base page's changes.
		/// </summary>
		public override ArrayList GetAppliedChanges()
		{
			ArrayList changeStrings = new ArrayList();
			if (APPLIEDCHANGESTESTS != "")
			{
				changeStrings.Add(APPLIEDCHANGESTESTS);
			}
			CachedParameter cachedParam;
			foreach (StoredValue sv in m_ChangedParamValues.Values)
			{
				cachedParam = Wizard.GetCachedParameter(sv.savedParameter);
				if ((cachedParam != null) &&
					(cachedParam.OriginalInternalValue != cachedParam.InternalValue))
				{
					changeStrings.Add(sv.CreateUpdatedString());
				}
			}

			changeStrings.AddRange(base.GetAppliedChanges());
			return changeStrings;
		}

		/// <summary>
		/// Shows the current P76 value and stops the drive but leaves TuneStep alone, so the status
		/// handler continues from its current step.
		/// </summary>
		private void abortTuneButton_Click(object sender, EventArgs e)
		{
			string LabelVal;
			base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 76, ParameterType.RealParameter), out LabelVal);
			afterTuneLabel.Text = LabelVal;
			StopDrive();
			abortTuneButton.Enabled = false;
			InertiaTuneButton.Enabled = true;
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
		/// Binds the bandwidth and Kp boxes to parameters 636 and 839 and the torque box to
		/// parameter 71, all on port 0, and wires both button clicks.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_InertiaAutoTune));
			this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
			this.CautionText = new System.Windows.Forms.RichTextBox();
			this.driveControl = new RADrvWizardControls.DriveControl();
			this.titleLabel = new System.Windows.Forms.Label();
			this.Label6 = new System.Windows.Forms.Label();
			this.testPanel = new System.Windows.Forms.Panel();
			this.infoLabel = new System.Windows.Forms.Label();
			this.InertiaTuneButton = new System.Windows.Forms.Button();
			this.Label1 = new System.Windows.Forms.Label();
			this.checkPanel = new System.Windows.Forms.Panel();
			this.inertiacompletedLabel = new System.Windows.Forms.Label();
			this.inertiacompletedPicture = new System.Windows.Forms.PictureBox();
			this.BandwidthPanel = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.afterTuneLabel = new System.Windows.Forms.Label();
			this.beforeTuneLabel = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.PsnRegKpTB = new RADrvWizardControls.ParameterTextBox();
			this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
			this.speedBWTextBox = new RADrvWizardControls.ParameterTextBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.BWLabel = new System.Windows.Forms.Label();
			this.TorquePanel = new System.Windows.Forms.Panel();
			this.abortTuneButton = new System.Windows.Forms.Button();
			this.parameterDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
			this.torqueTextBox = new RADrvWizardControls.ParameterTextBox();
			this.TorqueDescLabel = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.testPanel.SuspendLayout();
			this.checkPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inertiacompletedPicture)).BeginInit();
			this.BandwidthPanel.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.parameterDescUnits1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.TorquePanel.SuspendLayout();
			this.parameterDescUnits2.SuspendLayout();
			this.SuspendLayout();
			// 
			// RichTextBox1
			// 
			this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
			this.RichTextBox1.Name = "RichTextBox1";
			this.RichTextBox1.ReadOnly = true;
			// 
			// CautionText
			// 
			resources.ApplyResources(this.CautionText, "CautionText");
			this.CautionText.BackColor = System.Drawing.SystemColors.Control;
			this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CautionText.Name = "CautionText";
			this.CautionText.ReadOnly = true;
			// 
			// driveControl
			// 
			resources.ApplyResources(this.driveControl, "driveControl");
			this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
			this.driveControl.DriveLogicCommand = ((ushort)(0));
			this.driveControl.Name = "driveControl";
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// Label6
			// 
			resources.ApplyResources(this.Label6, "Label6");
			this.Label6.Name = "Label6";
			// 
			// testPanel
			// 
			resources.ApplyResources(this.testPanel, "testPanel");
			this.testPanel.Controls.Add(this.infoLabel);
			this.testPanel.Controls.Add(this.InertiaTuneButton);
			this.testPanel.Controls.Add(this.Label1);
			this.testPanel.Controls.Add(this.checkPanel);
			this.testPanel.Controls.Add(this.BandwidthPanel);
			this.testPanel.Controls.Add(this.TorquePanel);
			this.testPanel.Name = "testPanel";
			// 
			// infoLabel
			// 
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.infoLabel.Name = "infoLabel";
			// 
			// InertiaTuneButton
			// 
			resources.ApplyResources(this.InertiaTuneButton, "InertiaTuneButton");
			this.InertiaTuneButton.Name = "InertiaTuneButton";
			this.InertiaTuneButton.Click += new System.EventHandler(this.InertiaTuneButton_Click);
			// 
			// Label1
			// 
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// checkPanel
			// 
			resources.ApplyResources(this.checkPanel, "checkPanel");
			this.checkPanel.Controls.Add(this.inertiacompletedLabel);
			this.checkPanel.Controls.Add(this.inertiacompletedPicture);
			this.checkPanel.Name = "checkPanel";
			// 
			// inertiacompletedLabel
			// 
			resources.ApplyResources(this.inertiacompletedLabel, "inertiacompletedLabel");
			this.inertiacompletedLabel.Name = "inertiacompletedLabel";
			// 
			// inertiacompletedPicture
			// 
			resources.ApplyResources(this.inertiacompletedPicture, "inertiacompletedPicture");
			this.inertiacompletedPicture.Name = "inertiacompletedPicture";
			this.inertiacompletedPicture.TabStop = false;
			// 
			// BandwidthPanel
			// 
			resources.ApplyResources(this.BandwidthPanel, "BandwidthPanel");
			this.BandwidthPanel.Controls.Add(this.label3);
			this.BandwidthPanel.Controls.Add(this.tableLayoutPanel2);
			this.BandwidthPanel.Controls.Add(this.PsnRegKpTB);
			this.BandwidthPanel.Controls.Add(this.parameterDescUnits1);
			this.BandwidthPanel.Controls.Add(this.tableLayoutPanel1);
			this.BandwidthPanel.Controls.Add(this.BWLabel);
			this.BandwidthPanel.Name = "BandwidthPanel";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.BackColor = System.Drawing.SystemColors.ControlDark;
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.afterTuneLabel, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.beforeTuneLabel, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label10, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.label9, 3, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// afterTuneLabel
			// 
			resources.ApplyResources(this.afterTuneLabel, "afterTuneLabel");
			this.afterTuneLabel.Name = "afterTuneLabel";
			// 
			// beforeTuneLabel
			// 
			resources.ApplyResources(this.beforeTuneLabel, "beforeTuneLabel");
			this.beforeTuneLabel.Name = "beforeTuneLabel";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// PsnRegKpTB
			// 
			this.PsnRegKpTB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.PsnRegKpTB, "PsnRegKpTB");
			this.PsnRegKpTB.Name = "PsnRegKpTB";
			this.PsnRegKpTB.OverrideParameterBounds = false;
			this.PsnRegKpTB.ParameterID = new ZenmeTro.ParameterID(0, 839, ZenmeTro.ParameterType.RealParameter);
			this.PsnRegKpTB.ParameterNumber = ((ushort)(839));
			this.PsnRegKpTB.PortNumber = ((ushort)(0));
			this.PsnRegKpTB.UserEngMaxValue = "0";
			this.PsnRegKpTB.UserEngMinValue = "0";
			this.PsnRegKpTB.UserInternalMaxValue = ((long)(0));
			this.PsnRegKpTB.UserInternalMinValue = ((long)(0));
			// 
			// parameterDescUnits1
			// 
			this.parameterDescUnits1.Controls.Add(this.speedBWTextBox);
			resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
			this.parameterDescUnits1.Name = "parameterDescUnits1";
			this.parameterDescUnits1.ParameterID = new ZenmeTro.ParameterID(0, 636, ZenmeTro.ParameterType.RealParameter);
			// 
			// speedBWTextBox
			// 
			this.speedBWTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.speedBWTextBox, "speedBWTextBox");
			this.speedBWTextBox.Name = "speedBWTextBox";
			this.speedBWTextBox.OverrideParameterBounds = false;
			this.speedBWTextBox.ParameterID = new ZenmeTro.ParameterID(0, 636, ZenmeTro.ParameterType.RealParameter);
			this.speedBWTextBox.ParameterNumber = ((ushort)(636));
			this.speedBWTextBox.PortNumber = ((ushort)(0));
			this.speedBWTextBox.UserEngMaxValue = "0";
			this.speedBWTextBox.UserEngMinValue = "0";
			this.speedBWTextBox.UserInternalMaxValue = ((long)(0));
			this.speedBWTextBox.UserInternalMinValue = ((long)(0));
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.ControlLight;
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label8, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.label7, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.label5, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label4, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// BWLabel
			// 
			resources.ApplyResources(this.BWLabel, "BWLabel");
			this.BWLabel.Name = "BWLabel";
			// 
			// TorquePanel
			// 
			resources.ApplyResources(this.TorquePanel, "TorquePanel");
			this.TorquePanel.Controls.Add(this.abortTuneButton);
			this.TorquePanel.Controls.Add(this.parameterDescUnits2);
			this.TorquePanel.Controls.Add(this.TorqueDescLabel);
			this.TorquePanel.Name = "TorquePanel";
			// 
			// abortTuneButton
			// 
			resources.ApplyResources(this.abortTuneButton, "abortTuneButton");
			this.abortTuneButton.Name = "abortTuneButton";
			this.abortTuneButton.Click += new System.EventHandler(this.abortTuneButton_Click);
			// 
			// parameterDescUnits2
			// 
			this.parameterDescUnits2.Controls.Add(this.torqueTextBox);
			resources.ApplyResources(this.parameterDescUnits2, "parameterDescUnits2");
			this.parameterDescUnits2.Name = "parameterDescUnits2";
			this.parameterDescUnits2.ParameterID = new ZenmeTro.ParameterID(0, 71, ZenmeTro.ParameterType.RealParameter);
			// 
			// torqueTextBox
			// 
			this.torqueTextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.torqueTextBox, "torqueTextBox");
			this.torqueTextBox.Name = "torqueTextBox";
			this.torqueTextBox.OverrideParameterBounds = false;
			this.torqueTextBox.ParameterID = new ZenmeTro.ParameterID(0, 71, ZenmeTro.ParameterType.RealParameter);
			this.torqueTextBox.ParameterNumber = ((ushort)(71));
			this.torqueTextBox.PortNumber = ((ushort)(0));
			this.torqueTextBox.UserEngMaxValue = "0";
			this.torqueTextBox.UserEngMinValue = "0";
			this.torqueTextBox.UserInternalMaxValue = ((long)(0));
			this.torqueTextBox.UserInternalMinValue = ((long)(0));
			// 
			// TorqueDescLabel
			// 
			resources.ApplyResources(this.TorqueDescLabel, "TorqueDescLabel");
			this.TorqueDescLabel.Name = "TorqueDescLabel";
			// 
			// Label2
			// 
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			// 
			// PF755_InertiaAutoTune
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.RichTextBox1);
			this.Controls.Add(this.CautionText);
			this.Controls.Add(this.driveControl);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.Label6);
			this.Controls.Add(this.testPanel);
			this.Controls.Add(this.Label2);
			this.Name = "PF755_InertiaAutoTune";
			this.testPanel.ResumeLayout(false);
			this.checkPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inertiacompletedPicture)).EndInit();
			this.BandwidthPanel.ResumeLayout(false);
			this.BandwidthPanel.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.parameterDescUnits1.ResumeLayout(false);
			this.parameterDescUnits1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.TorquePanel.ResumeLayout(false);
			this.parameterDescUnits2.ResumeLayout(false);
			this.parameterDescUnits2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
