/*
 * Runs a motor direction test for a drive: the user runs the motor from the drive-control panel,
 * says whether it turned the right way, and the page reverses motor or encoder direction by
 * toggling parameter bits. When the page is shown online and writable, OnPageShow sends the
 * wizard's pending values to the drive. WritePreRunParams then saves the drive's own values of
 * nine parameters into the ParamIDValNeedwrite fields and writes temporary ones, and OnPageUnshow
 * stops the drive and has RestorePreRunParams write the saved values back. Drive-control events
 * and the Yes, No and Again controls capture reference and feedback text into the compare fields,
 * which IsEncoderDirectionReversed judges by sign. An acquisition update keeps the encoder
 * feedback label current, and GetAppliedChanges builds the summary from the status label, the
 * change strings and the values sent to the drive.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Security;
using System.Diagnostics;
using System.Globalization;

using ZenmeTro;
using RADrvWizardControls;

using PF755_StartupWizard.PF755_DirectionTestResources;
#endregion
namespace PF755_StartupWizard
{
	/// <summary>
	/// Wizard page whose state lives in the fields below, so the order of show, test and unshow
	/// calls matters.
	/// </summary>
	public class PF755_DirectionTest : WizardPage
	{
		#region Member variables
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Owning wizard, used when building StoredValue entries and when looking up an existing
		/// encoder page. It is set only by the second constructor, and only outside design mode.
		/// </summary>
		TreeWizardForm myparent;
		/// <summary>
		/// Summary lines for the motor and encoder swaps. GetAppliedChanges adds each one only when
		/// it is not empty.
		/// </summary>
		string m_AppliedChangesMotor = String.Empty;
		string m_AppliedChangesEncoder = String.Empty;
		/// <summary>
		/// Holds the designer text of completedLabel, so the label can be set back to "not yet
		/// tested" after a swap or a retry.
		/// </summary>
		string m_sTestStatusUnknown = String.Empty;

		private bool m_IsOnline = false;
		private bool m_IsReadOnly = false;
		/// <summary>
		/// True between WritePreRunParams and RestorePreRunParams. It stops a second show from
		/// overwriting the saved original values with temporary ones.
		/// </summary>
		private bool m_bHasWrittenPreRunParams = false;
		private bool m_bSwappedMotorWires = false;
		private bool m_bSwappedEncoderWires = false;
		/// <summary>
		/// When true, IsEncoderDirectionReversed flips the sign of the open-loop feedback, because
		/// the motor leads have just been reversed after the values were captured.
		/// </summary>
		private bool m_bShouldSwapMotorWires = false;
		/// <summary>
		/// Set by the swap methods so the radio-button handlers can tell whether the user declined
		/// a swap or the write failed.
		/// </summary>
		private bool m_bFailedToSwapEncoderWires = false;
		private bool m_bFailedToSwapMotorWires = false;

		/// <summary>
		/// Each of these holds a parameter ID, the drive value read before the test, and a flag
		/// saying whether a temporary value was written over it. RestoreParam writes Value back
		/// only when the flag is set.
		/// </summary>
		private ParamIDValNeedwrite P_MtrCtlMode		= new ParamIDValNeedwrite(new ParameterID(0, 35, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_PriVelFdbkSel		= new ParamIDValNeedwrite(new ParameterID(0, 125, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_AuxVelFdbkSel		= new ParamIDValNeedwrite(new ParameterID(0, 132, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_LogicMask			= new ParamIDValNeedwrite(new ParameterID(0, 324, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_AutoMask			= new ParamIDValNeedwrite(new ParameterID(0, 325, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_ManCmdMask		= new ParamIDValNeedwrite(new ParameterID(0, 326, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_ManRefMask		= new ParamIDValNeedwrite(new ParameterID(0, 327, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_SpeedRefSel		= new ParamIDValNeedwrite(new ParameterID(0, 545, ParameterType.RealParameter), 0, false);
		private ParamIDValNeedwrite P_AccellTime1		= new ParamIDValNeedwrite(new ParameterID(0, 535, ParameterType.RealParameter), 0, false);
		/// <summary>
		/// Parameter IDs whose wizard value differs from the drive value. The list is rebuilt on
		/// each show and sent to the drive by WritePreRunParams.
		/// </summary>
		protected List<ParameterID> parametersToWrite = new List<ParameterID>(20);
		/// <summary>
		/// One StoredValue for each parameter sent to the drive. Only the first write of a given ID
		/// is recorded, and GetAppliedChanges reads these entries.
		/// </summary>
		protected Dictionary<ParameterID, StoredValue> m_ChangedParamValues = new Dictionary<ParameterID, StoredValue>(64);
		/// <summary>
		/// Parameter 134 on port 0. The encoder feedback label is fed from this parameter, and
		/// StartAuxVelFdbkUpdate first checks that it exists.
		/// </summary>
		protected ParameterID PID_AuxVelFdbk = new ParameterID(0, 134, ParameterType.RealParameter);

		/// <summary>
		/// Created on first use by StartAuxVelFdbkUpdate and disposed and cleared by
		/// StopAuxVelFdbkUpdate.
		/// </summary>
		protected IRAAcquisitionUpdate m_AcqUpdate = null;
		/// <summary>
		/// Update period, in milliseconds, that the update handler restarts polling with after the
		/// first 501 ms poll.
		/// </summary>
		private const int m_UpdateMS = 1002;
		private ZenmeTro.UpdatePriority m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
		/// <summary>
		/// Counters changed only by the update and comm-loss handlers; they appear only in trace
		/// output.
		/// </summary>
		protected int m_commLossTotal = 0;
		protected int m_commLossSinceLastGood = 0;
		protected int m_totalUpdates = 0;

		/// <summary>
		/// True once aux feedback updates have started. When it is false,
		/// IsEncoderDirectionReversed returns 0 and CaptureRefFdbks stores NaN for the encoder
		/// value.
		/// </summary>
		private bool m_bEncoderUpdateStarted = false;
		/// <summary>
		/// Cleared on each start or jog press and set by CaptureRefFdbks. The radio and Again
		/// handlers use it to capture values only if none were taken since the last start.
		/// </summary>
		private bool m_bCapturedFeedbackValuesSinceStart = false;
		/// <summary>
		/// Numbers parsed from the encoder feedback label, the drive feedback text and the
		/// reference text at capture time. NaN means they were captured while the drive status bit
		/// was clear.
		/// </summary>
		private double m_dEncoderFdbkkCompare = 0.0;
		private double m_dOpenLoopFdbkCompare = 0.0;
		private double m_dReferenceCompare = 0.0;

		private DriveControlUI driveControlUI1;
        internal Label Label1;
        internal Label label4;
        protected RichTextBox MotorDataTextBox;
        protected RichTextBox CautionText;
        protected Label Label3;
        protected Label Label2;
        protected PictureBox completedPicture;
        protected Label completedLabel;
        protected Label motorDirectionQuestionLabel;
        protected RadioButton yesRadioButton;
        protected RadioButton noRadioButton;
		private ParameterCheckBox motorLeadReverseCheckBox;
		internal Button AgainButton;
		internal Label AgainLabel;
		internal Label offlineLabel;
		internal Label encoderFeedback;
		internal Label encoderFdbkLabel;
		private ParameterCheckBox EncoderLeadReverseCheckBox;
		internal Label motorDataLabel;
		#endregion


		#region Constructors
		/// <summary>
		/// Designer constructor. completedLabel.Text can only be read after InitializeComponent has
		/// created the label.
		/// </summary>
		public PF755_DirectionTest()
		{
			InitializeComponent();
			m_sTestStatusUnknown = completedLabel.Text;
		}

		/// <summary>
		/// Runtime constructor. The parent is stored only outside design mode, so design-time
		/// hosting leaves myparent null.
		/// </summary>
		public PF755_DirectionTest(TreeWizardForm mywizard)
		{
			if (!DesignMode)
			{
				myparent = mywizard;
			}
			InitializeComponent();
			m_sTestStatusUnknown = completedLabel.Text;
		}
		#endregion

		#region OnPageShow and OnPageUnshow
		/// <summary>
		/// Sets up the page each time it is shown. The test controls are disabled until a start or
		/// jog press enables them. Drive writes happen only when the device is online and not
		/// read-only.
		/// </summary>
		public override void OnPageShow()
		{
			Cursor.Current = Cursors.WaitCursor;
			base.OnPageShow();
			// Cleared on every show so that parameters already sent on an earlier show are queued
			// again only if they still differ.
			parametersToWrite.Clear();

			((RADrvAPIForm)this.Wizard).DeviceAccessObj.IsDeviceOnline(out m_IsOnline);
			m_IsReadOnly = this.DeviceAccessObj.ReadOnlyMode;

			AgainLabel.Visible = false;
			AgainButton.Visible = false;

			noRadioButton.Enabled = false;
			yesRadioButton.Enabled = false;
			motorDirectionQuestionLabel.Enabled = false;
			encoderFeedback.Enabled = false;
			EncoderLeadReverseCheckBox.Enabled = false;
			encoderFeedback.Visible = false;
			encoderFdbkLabel.Visible = false;

			if (m_IsOnline)
			{
				driveControlUI1.Visible = true;
				if (!m_IsReadOnly)
				{
					offlineLabel.Visible = false;
					// checkError fails when any of seven motor parameters is outside its min/max.
					// The drive panel is then disabled, but the pre-run writes below still take
					// place.
					if (!checkError())
					{
						driveControlUI1.Enabled = false;
						motorDataLabel.Visible = true;
						MessageBox.Show("Please enter the correct values for the Motor Data page and the Motor Control page.");
					}
					else
					{
						driveControlUI1.Enabled = true;
						motorDataLabel.Visible = false;
					}

					RADrvWizardControls.CachedParameter l_VelocityFeedback = ((RADrvAPIForm)this.Wizard).GetCachedParameter(P_PriVelFdbkSel.PID);
					// A primary feedback selection above 10000 encodes a port and a parameter
					// number. For example, 40005 gives port 4 (40005 / 10000) and parameter 5
					// (40005 % 10000).
					if (l_VelocityFeedback.InternalValue > 10000)
					{
						ParameterID feedbackPID = new ParameterID(l_VelocityFeedback.InternalValue / 10000, l_VelocityFeedback.InternalValue % 10000, false, true);
						ParameterID encoderGoodPID = null;
						WizardPage encoderPage = null;
						int l_familyCode;
						this.DeviceAccessObj.GetFamilyCode(feedbackPID.Port, out l_familyCode);
						int l_configCode;
						this.DeviceAccessObj.GetConfigCode(feedbackPID.Port, out l_configCode);

                        // Picks the parameter and bit that the encoder reverse checkbox toggles,
                        // from the family and config codes of the feedback port. For example, with
                        // config 33 and feedback parameter 5, the checkbox uses parameter 8 on
                        // that port with bit 0. Any other combination leaves the checkbox ID
                        // unchanged.
                        if (l_familyCode == 160 && l_configCode == 33)
						{
							if (feedbackPID.Number == 5)
							{
								encoderGoodPID = new ParameterID(feedbackPID.Port, 8, feedbackPID.Type);
							}
							else
							{
								encoderGoodPID = new ParameterID(feedbackPID.Port, 38, feedbackPID.Type);
							}
							EncoderLeadReverseCheckBox.ParameterID = encoderGoodPID;
							EncoderLeadReverseCheckBox.BitNumber = 0; 
						}
                        else if (l_familyCode == 160 && l_configCode == 36)
						{
							if (feedbackPID.Number == 4)
							{
								encoderGoodPID = new ParameterID(feedbackPID.Port, 1, feedbackPID.Type);
							}
							else
							{
								encoderGoodPID = new ParameterID(feedbackPID.Port, 11, feedbackPID.Type);
							}
							EncoderLeadReverseCheckBox.ParameterID = encoderGoodPID;
							EncoderLeadReverseCheckBox.BitNumber = 5;
						}
						else if (l_familyCode == 160 && l_configCode == 32)
						{
							encoderGoodPID = new ParameterID(feedbackPID.Port, 1, feedbackPID.Type);
							EncoderLeadReverseCheckBox.ParameterID = encoderGoodPID;
							EncoderLeadReverseCheckBox.BitNumber = 5;
						}

						// Encoder updates start, and the encoder controls appear, only when the
						// checkbox points at a valid ID and parameter 134 exists.
						if(EncoderLeadReverseCheckBox.ParameterID.IsValid)
						{
							if (StartAuxVelFdbkUpdate())
							{
								encoderFeedback.Visible = true;
								encoderFdbkLabel.Visible = true;
								EncoderLeadReverseCheckBox.Enabled = true;
							}
						}
						else
						{
							EncoderLeadReverseCheckBox.Enabled = false;
						}
						// Also queues any changed parameter used by the wizard's encoder page for
						// that feedback port. A null page is ignored by the overload.
						encoderPage = (myparent as iPF750_encoderAddRemovable).GetExistingEncoderPage(feedbackPID);
						AddToParametersToWriteIfChanged(encoderPage);
					}

					// Queues these port 0 parameters only when the wizard's cached value differs
					// from the drive value. Duplicates are skipped by the overload.
					AddToParametersToWriteIfChanged(new ParameterID(0, 300, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 35, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 309, ParameterType.RealParameter));
					AddToParametersToWriteIfChanged(new ParameterID(0, 65, ParameterType.RealParameter));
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

					// Runs after the queue is complete, because WritePreRunParams sends the queued
					// values and then sets its own temporary values on top.
					WritePreRunParams();
					driveControlUI1.StartDriveControl();
				}
				else
				{
				   offlineLabel.Text = PF755_DirectionTest_Page2.ReadOnlyMode;
				   offlineLabel.Visible = true;
				}
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Compares the wizard's cached value with the drive's value for one parameter, and adds
		/// the ID to parametersToWrite at most once.
		/// </summary>
		private void AddToParametersToWriteIfChanged(ParameterID pid)
		{
			RADrvWizardControls.CachedParameter cachedParam = ((RADrvAPIForm)(this.Wizard)).GetCachedParameter(pid);
			if (cachedParam.DriveInternalValue != cachedParam.InternalValue)
			{
				if (!parametersToWrite.Contains(pid))
					parametersToWrite.Add(pid);
			}
		}
		/// <summary>
		/// Collects every parameter ID used by the parameter controls on the given page and queues
		/// the changed ones.
		/// </summary>
		private void AddToParametersToWriteIfChanged(RADrvWizardControls.WizardPage page)
		{
			if (page == null)
				return;
			List<RADrvWizardControls.IParameterControl> CPC_List;
			RADrvAPIForm.GetParameterControlsInControl(page, out CPC_List);
			foreach (RADrvWizardControls.IParameterControl CPC in CPC_List)
			{
				foreach (ParameterID pid in CPC.GetUsedParameterIDs())
					AddToParametersToWriteIfChanged(pid);
			}
		}

		/// <summary>
		/// Stops the drive and restores the pre-run parameters. Nothing is done when the page was
		/// shown offline.
		/// </summary>
		public override void OnPageUnshow()
		{
			base.OnPageUnshow();
			if (m_IsOnline)
			{
				Cursor.Current = Cursors.WaitCursor;
				driveControlUI1.Stop();
				driveControlUI1.StopDriveControl();
				driveControlUI1.Visible = false;
				int counter = 0;
				int lm;
				// Polls bit value 2 of parameter 935 every 500 ms. It gives up after 120 polls,
				// about 60 seconds. A nonzero read result sets counter to 120, which ends the loop
				// at once.
				this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm);
				while (((lm & 2) == 2) && counter < 120)
				{
						System.Threading.Thread.Sleep(500);
						if (this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm) != 0)
							counter = 120;

						counter++;
				}

				// Runs after the wait, so the saved values are written only once the bit has
				// cleared or the wait has ended.
				RestorePreRunParams();
				noRadioButton.Enabled = false;
				yesRadioButton.Enabled = false;
				noRadioButton.Checked = false;
				yesRadioButton.Checked = false;
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// First sends every queued wizard value to the drive as its engineering string. Then, for
		/// each of nine parameters, it reads the drive's value into Value, writes a temporary value
		/// when needed, and sets NeedToWrite so RestorePreRunParams can put Value back.
		/// </summary>
		private void WritePreRunParams()
		{
			if (m_bHasWrittenPreRunParams)
				return;

			foreach (ParameterID pid in parametersToWrite)
			{
				// The StoredValue is built before the write. It is kept only for the first
				// occurrence of the ID.
				StoredValue paramvalue = new StoredValue(pid, this.myparent, this.DeviceAccessObj);
				((RADrvAPIForm)(this.Wizard)).WriteStringValueToParameter(((RADrvAPIForm)(this.Wizard)).GetCachedParameter(pid).piEng.strEngValue, pid);
				if (!m_ChangedParamValues.ContainsKey(pid))
				{
					m_ChangedParamValues.Add(pid, paramvalue);
				}
			}

			// Motor Control Mode
			this.DeviceAccessObj.GetParameterValue(P_MtrCtlMode.PID, out P_MtrCtlMode.Value);
			// Control modes 4, 5, 6 and 10 are set to 5; modes 0, 2, 3, 7, 8 and 9 are set to 1.
			// Any other mode is left as it is and is not restored.
			if (P_MtrCtlMode.Value == 4 || P_MtrCtlMode.Value == 5 || P_MtrCtlMode.Value == 6 || P_MtrCtlMode.Value == 10)
			{
				P_MtrCtlMode.NeedToWrite = true;
				this.DeviceAccessObj.SetParameterValue(P_MtrCtlMode.PID, 5);
			}
			else if (P_MtrCtlMode.Value == 0 || P_MtrCtlMode.Value == 2 || P_MtrCtlMode.Value == 3 || P_MtrCtlMode.Value == 7 || P_MtrCtlMode.Value == 8 || P_MtrCtlMode.Value == 9)
			{
				P_MtrCtlMode.NeedToWrite = true;
				this.DeviceAccessObj.SetParameterValue(P_MtrCtlMode.PID, 1);
			}

			// Primary Velocity Feedback Select
			this.DeviceAccessObj.GetParameterValue(P_PriVelFdbkSel.PID, out P_PriVelFdbkSel.Value);
			// Forced to 137 unless the drive already holds 137.
			if (P_PriVelFdbkSel.Value == 137)
				P_PriVelFdbkSel.NeedToWrite = false;
			else
				P_PriVelFdbkSel.NeedToWrite = true;
			if (P_PriVelFdbkSel.NeedToWrite == true)
				this.DeviceAccessObj.SetParameterValue(P_PriVelFdbkSel.PID, 137);

			// Auxiliary Velocity Feedback Select
			this.DeviceAccessObj.GetParameterValue(P_AuxVelFdbkSel.PID, out P_AuxVelFdbkSel.Value);
			// The aux selection is set to the wizard's cached value of the primary selection,
			// which is the value the user chose before the primary was forced to 137.
			RADrvWizardControls.CachedParameter originalAux = ((RADrvAPIForm)(this.Wizard)).GetCachedParameter(P_PriVelFdbkSel.PID);
			if (P_AuxVelFdbkSel.Value == originalAux.InternalValue)
				P_AuxVelFdbkSel.NeedToWrite =false;
			else
				P_AuxVelFdbkSel.NeedToWrite = true;
			if (P_AuxVelFdbkSel.NeedToWrite == true)
				this.DeviceAccessObj.SetParameterValue(P_AuxVelFdbkSel.PID, originalAux.InternalValue);

			// Logic Mask
			int port;
			this.DeviceAccessObj.GetParameterValue(P_LogicMask.PID, out P_LogicMask.Value);
			this.DeviceAccessObj.GetConnectedPortValue(out port);
			// Each mask gets the bit for the connected port OR-ed in. For example, with port 3 the
			// bit is 0x0001 << 3 = 8, so a mask of 5 becomes 5 | 8 = 13. A mask that already has
			// the bit is left alone.
			if ((P_LogicMask.Value & 0x0001 << port) == 0x0001 << port)
				P_LogicMask.NeedToWrite = false;
			else
				P_LogicMask.NeedToWrite = true;
			if (P_LogicMask.NeedToWrite == true)
				this.DeviceAccessObj.SetParameterValue(P_LogicMask.PID, P_LogicMask.Value | (0x0001 << port));

			// Automatic Control Bits Mask
			this.DeviceAccessObj.GetParameterValue(P_AutoMask.PID, out P_AutoMask.Value);
			if ((P_AutoMask.Value & 0x0001 << port) == 0x0001 << port)
				P_AutoMask.NeedToWrite = false;
			else
				P_AutoMask.NeedToWrite = true;
			if (P_AutoMask.NeedToWrite == true)
				this.DeviceAccessObj.SetParameterValue(P_AutoMask.PID, P_AutoMask.Value | (0x0001 << port));

			// Manual Control Bits Mask
			this.DeviceAccessObj.GetParameterValue(P_ManCmdMask.PID, out P_ManCmdMask.Value);
			if ((P_ManCmdMask.Value & 0x0001 << port) == 0x0001 << port)
				P_ManCmdMask.NeedToWrite = false;
			else
				P_ManCmdMask.NeedToWrite = true;
			if (P_ManCmdMask.NeedToWrite == true)
				this.DeviceAccessObj.SetParameterValue(P_ManCmdMask.PID, P_ManCmdMask.Value | (0x0001 << port));

			// Manual Reference
			this.DeviceAccessObj.GetParameterValue(P_ManRefMask.PID, out P_ManRefMask.Value);
			if ((P_ManRefMask.Value & 0x0001 << port) == 0x0001 << port)
				P_ManRefMask.NeedToWrite = false;
			else
				P_ManRefMask.NeedToWrite = true;
			if (P_ManRefMask.NeedToWrite == true)
				this.DeviceAccessObj.SetParameterValue(P_ManRefMask.PID, P_ManRefMask.Value | (0x0001 << port));

			// Velocity Reference Select
			this.DeviceAccessObj.GetParameterValue(P_SpeedRefSel.PID, out P_SpeedRefSel.Value);
			// The expected reference is derived from the port. Ports 1 to 6 give 870 + port, so
			// port 4 gives 874. Ports 13 and 14 give 864 + port, so port 13 gives 877. Only the
			// last three digits of the current value are compared, so 2874 matches port 4.
			if (port > 0 && port <= 6)
			{
				if (P_SpeedRefSel.Value % 1000 == (875 - 5 + port))
					P_SpeedRefSel.NeedToWrite = false;
				else
					P_SpeedRefSel.NeedToWrite = true;
			}
			else if (port >= 13 && port <= 14)
			{
				if (P_SpeedRefSel.Value % 1000 == (871 - 7 + port))
					P_SpeedRefSel.NeedToWrite = false;
				else
					P_SpeedRefSel.NeedToWrite = true;
			}
			else
			{
				// For any other port, nothing is written and the user is told the setting could
				// not be checked, with the parameter number and name.
				P_SpeedRefSel.NeedToWrite = false;
				structFullParameterInfo nonValOnlParamInfo;
				this.DeviceAccessObj.GetNonValueOnlineParameterInfo(P_SpeedRefSel.PID, out nonValOnlParamInfo);
				MessageBox.Show(string.Format(PF755_DirectionTest_Page2.UnableToVerifyParamSet, (P_SpeedRefSel.PID.Number.ToString() + " - " + nonValOnlParamInfo.strName)));
			}
			if (P_SpeedRefSel.NeedToWrite == true)
			{
				if (port > 0 && port <= 6)
				{
					this.DeviceAccessObj.SetParameterValue(P_SpeedRefSel.PID, (875 - 5 + port));
				}
				else if (port >= 13 && port <= 14)
				{
					this.DeviceAccessObj.SetParameterValue(P_SpeedRefSel.PID, (871 - 7 + port));
				}
			}

			// Acceleration Time 1
			this.DeviceAccessObj.GetParameterValue(P_AccellTime1.PID, out P_AccellTime1.Value);
			// The raw integer is reinterpreted as an IEEE float. Values below 100.0 are raised to
			// 100.0, written back as the same bit pattern.
			float fTemp = BitConverter.ToSingle(BitConverter.GetBytes(P_AccellTime1.Value), 0);
			if (fTemp < 100.0)
				P_AccellTime1.NeedToWrite = true;
			else
				P_AccellTime1.NeedToWrite = false;
			if (P_AccellTime1.NeedToWrite == true)
				this.DeviceAccessObj.SetParameterValue(P_AccellTime1.PID, BitConverter.ToInt32(BitConverter.GetBytes(100.0f), 0));

			m_bHasWrittenPreRunParams = true;
		}

		/// <summary>
		/// Writes back each saved value whose NeedToWrite flag is set, then clears the guard so the
		/// next show saves fresh values. The queued wizard values sent earlier are not undone.
		/// </summary>
		private void RestorePreRunParams()
		{
			if (m_bHasWrittenPreRunParams)
			{
				RestoreParam(P_MtrCtlMode);

				RestoreParam(P_PriVelFdbkSel);
				RestoreParam(P_AuxVelFdbkSel);

				RestoreParam(P_LogicMask);
				RestoreParam(P_AutoMask);
				RestoreParam(P_ManCmdMask);
				RestoreParam(P_ManRefMask);

				RestoreParam(P_SpeedRefSel);
				RestoreParam(P_AccellTime1);

				m_bHasWrittenPreRunParams = false;
			}
		}

		/// <summary>
		/// Returns the SetParameterValue result, or 0 when nothing was written. The flag is cleared
		/// so a second call does nothing.
		/// </summary>
		private int RestoreParam(ParamIDValNeedwrite pVal)
		{
			int retVal = 0;
			if (pVal.NeedToWrite == true)
			{
				retVal = this.DeviceAccessObj.SetParameterValue(pVal.PID, pVal.Value);
				pVal.NeedToWrite = false;
			}
			return retVal;
		}

		/// <summary>
		/// Returns 0 when the encoder agrees with the open-loop feedback or no encoder is being
		/// read, 1 when they disagree, and -1 when no comparison is possible. For example, with
		/// open-loop 30.2 and encoder -29.8 the signs differ and the result is 1. If the motor
		/// leads were just swapped, the open-loop value becomes -30.2 and the result is 0.
		/// </summary>
		private int IsEncoderDirectionReversed()
		{
			if (!m_bEncoderUpdateStarted)
				return 0;

			// An encoder value within ±0.0001 (including the 0 left by a failed parse) or NaN, or
			// an open-loop value of NaN, cannot be compared.
			if ((m_dEncoderFdbkkCompare < 0.0001 && m_dEncoderFdbkkCompare > -0.0001) || double.IsNaN(m_dEncoderFdbkkCompare) || double.IsNaN(m_dOpenLoopFdbkCompare))
			{
					MessageBox.Show(PF755_DirectionTest_Page2.UnableToCompareNoEncFdbk);
					return -1;
			}

			if ((m_dReferenceCompare < 0.0001 && m_dReferenceCompare > -0.0001) || double.IsNaN(m_dReferenceCompare))
			{
					MessageBox.Show(PF755_DirectionTest_Page2.UnableToCompareRefTooSmall);
					return -1;
			}

			if (m_bShouldSwapMotorWires)
			{
					// This negation changes the stored field itself, so a second call without a
					// new capture flips the sign back.
					m_dOpenLoopFdbkCompare = -m_dOpenLoopFdbkCompare;
			}

			// A zero open-loop value matches neither branch, so with a nonzero encoder value the
			// result is 1.
			if ((m_dOpenLoopFdbkCompare > 0 && m_dEncoderFdbkkCompare > 0) || (m_dOpenLoopFdbkCompare < 0 && m_dEncoderFdbkkCompare < 0))
			{
					return 0;
			}
			else
			{
					return 1;
			}
		}

		/// <summary>
		/// Asks the user to confirm reversing the motor, toggles the checkbox bit (bit 4 of
		/// parameter 40, set in the designer) and writes it. Every path sets
		/// m_bFailedToSwapMotorWires and the status text.
		/// </summary>
		private WriteResult SwapMotorDirection()
		{
			WriteResult retVal = new WriteResult();
			DialogResult ShouldContinue;
			int lm;
			this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm);
			// When bit value 2 of parameter 935 is set, a different prompt is shown. On Yes the
			// drive is stopped and the panel's status is polled, using the same 120 × 500 ms limit
			// as OnPageUnshow.
			if ((lm & 2) == 2)
			{
				ShouldContinue = MessageBox.Show(string.Format(PF755_DirectionTest_Page2.AskReverseMotorStop, Environment.NewLine + Environment.NewLine), PF755_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (ShouldContinue == DialogResult.Yes)
				{
					driveControlUI1.Stop();
					int counter = 0;
					this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm);
					while (((driveControlUI1.DriveLogicStatus & 2) == 2) && counter < 120)
					{
							System.Threading.Thread.Sleep(500);
							// Refresh keeps the page painted, because this loop blocks the UI
							// thread.
							Refresh();
							if (this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm) != 0)
								counter = 120;

							counter++;
					}
				}
			}
			else
			{
				ShouldContinue = MessageBox.Show(string.Format(PF755_DirectionTest_Page2.AskReverseMotor, Environment.NewLine + Environment.NewLine), PF755_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}

			if (ShouldContinue == DialogResult.No)
			{
				m_bFailedToSwapMotorWires = true;
				completedPicture.Visible = false;
				completedLabel.Text = PF755_DirectionTest_Page2.TestFailed;
				m_AppliedChangesMotor = PF755_DirectionTest_Page2.DirectionTestWire;
				return retVal;
			}

			// The toggled state is what WriteToParameter sends, so each successful swap flips the
			// stored bit relative to its last state.
			motorLeadReverseCheckBox.Checked = !motorLeadReverseCheckBox.Checked;
			retVal = motorLeadReverseCheckBox.WriteToParameter();

			if (retVal.HasMajorErrors)
			{
				m_bFailedToSwapMotorWires = true;
				completedPicture.Visible = false;
				completedLabel.Text = PF755_DirectionTest_Page2.TestFailed;
				MessageBox.Show(PF755_DirectionTest_Page2.FailedSwapMessage, PF755_DirectionTest_Page2.FailedSwapTitle);
				m_AppliedChangesMotor = PF755_DirectionTest_Page2.FailedSwap + Environment.NewLine;
			}
			else
			{
				m_bFailedToSwapMotorWires = false;
				m_bSwappedMotorWires = !m_bSwappedMotorWires;
				completedPicture.Visible = false;
				completedLabel.Text = m_sTestStatusUnknown;
				MessageBox.Show(PF755_DirectionTest_Page2.SucessSwapMessage, PF755_DirectionTest_Page2.SucessSwapTitle);
				m_AppliedChangesMotor = PF755_DirectionTest_Page2.SucessSwap + Environment.NewLine;
			}

			return retVal;
		}

		/// <summary>
		/// Same flow as SwapMotorDirection but for the encoder checkbox chosen in OnPageShow. The
		/// failure flag is cleared at the start.
		/// </summary>
		private WriteResult SwapEncoderDirection()
		{
			WriteResult retVal = new WriteResult();
			m_bFailedToSwapEncoderWires = false;
			DialogResult ShouldContinue;
			int lm;
			this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm);
			if ((lm & 2) == 2)
			{
					ShouldContinue = MessageBox.Show(string.Format(PF755_DirectionTest_Page2.AskReverseEncoderStop, Environment.NewLine + Environment.NewLine), PF755_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (ShouldContinue == DialogResult.Yes)
					{
						driveControlUI1.Stop();
						int counter = 0;
						this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm);
						while (((driveControlUI1.DriveLogicStatus & 2) == 2) && counter < 120)
						{
								System.Threading.Thread.Sleep(500);
								Refresh();
								if (this.DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out lm) != 0)
									counter = 120;

								counter++;
						}
					}
			}
			else
			{
					ShouldContinue = MessageBox.Show(string.Format(PF755_DirectionTest_Page2.AskReverseEncoder, Environment.NewLine + Environment.NewLine), PF755_DirectionTest_Page2.TestFailed, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}

			if (ShouldContinue == DialogResult.No)
			{
				m_bFailedToSwapEncoderWires = true;
				completedPicture.Visible = false;
				completedLabel.Text = PF755_DirectionTest_Page2.TestFailed;
				m_AppliedChangesEncoder = PF755_DirectionTest_Page2.DirectionTestEncoder;
				return retVal;
			}

			EncoderLeadReverseCheckBox.Checked = !EncoderLeadReverseCheckBox.Checked;
			retVal = EncoderLeadReverseCheckBox.WriteToParameter();

			if (retVal.HasMajorErrors)
			{
					m_bFailedToSwapEncoderWires = true;
					completedPicture.Visible = false;
					completedLabel.Text = PF755_DirectionTest_Page2.TestFailed;
					MessageBox.Show(PF755_DirectionTest_Page2.FailedSwapMessageEncoder, PF755_DirectionTest_Page2.FailedSwapTitle);
					m_AppliedChangesEncoder = PF755_DirectionTest_Page2.FailedSwapEncoder + Environment.NewLine;
			}
			else
			{
				m_bFailedToSwapEncoderWires = false;
				m_bSwappedEncoderWires = !m_bSwappedEncoderWires;
				string lineNumber = string.Empty;

				int l_familyCode;
				this.DeviceAccessObj.GetFamilyCode(EncoderLeadReverseCheckBox.ParameterID.Port, out l_familyCode);

				int l_configCode;
				this.DeviceAccessObj.GetConfigCode(EncoderLeadReverseCheckBox.ParameterID.Port, out l_configCode);

				// For family 160 with config 33 or 36, a line label is chosen from the aux
				// selection for the success message. A parameter part of 5 or less gives "0 ",
				// otherwise "1 " (40012 gives "1 "). Other cases leave the label empty.
				if (l_familyCode == 160)
				{
                    if (l_configCode == 33 || l_configCode == 36)
					{
						RADrvWizardControls.CachedParameter l_VelocityFeedback = ((RADrvAPIForm)(this.Wizard)).GetCachedParameter(P_AuxVelFdbkSel.PID);
						if (l_VelocityFeedback.InternalValue > 10000)
						{
							if (l_VelocityFeedback.InternalValue % 10000 <= 5)
							{
								lineNumber = "0 ";
							}
							else
							{
								lineNumber = "1 ";
							}
						}
					}
				}
				completedPicture.Visible = false;
				// The status text is reset only when the last motor swap did not fail, so a motor
				// failure message stays on screen.
				if (!m_bFailedToSwapMotorWires)
				{
					completedLabel.Text = m_sTestStatusUnknown;
				}
				MessageBox.Show(String.Format(PF755_DirectionTest_Page2.SucessSwapMessageEncoder, lineNumber, EncoderLeadReverseCheckBox.ParameterID.Port, EncoderLeadReverseCheckBox.ParameterID), PF755_DirectionTest_Page2.SucessSwapTitle);
				m_AppliedChangesEncoder = PF755_DirectionTest_Page2.SucessSwapEncoder + Environment.NewLine;
			}

			return retVal;
		}
		#endregion

		#region GetAppliedChanges

		/// <summary>
		/// Builds the summary lines. The test counts as completed only when completedLabel shows
		/// exactly the TestPassed text. Motor and encoder swap lines follow, then each stored
		/// parameter whose cached current value differs from its cached original value, then the
		/// base page's changes.
		/// </summary>
		public override ArrayList GetAppliedChanges()
		{
			ArrayList AppliedChanges = new ArrayList();

			if (completedLabel.Text == PF755_DirectionTest_Page2.TestPassed)
				AppliedChanges.Add(PF755_DirectionTest_Page2.DirectionTestCompleted);
			else
				AppliedChanges.Add(PF755_DirectionTest_Page2.DirectionTestNotCompleted);

			if (m_AppliedChangesMotor.Length > 0)
				AppliedChanges.Add(m_AppliedChangesMotor);

			if (m_AppliedChangesEncoder.Length > 0)
				AppliedChanges.Add(m_AppliedChangesEncoder);

			foreach (StoredValue s in m_ChangedParamValues.Values)
			{
				RADrvWizardControls.CachedParameter cachedParam = ((RADrvAPIForm)(this.Wizard)).GetCachedParameter(s.savedParameter);
				if (cachedParam != null && cachedParam.OriginalInternalValue != cachedParam.InternalValue)
				{
					AppliedChanges.Add(s.CreateUpdatedString());
				}
			}

		
			AppliedChanges.AddRange(base.GetAppliedChanges());

			return AppliedChanges;
		}
		#endregion

		#region Drive Control UI events

		/// <summary>
		/// "Yes" means the motor turned correctly. Feedback is captured here if it was not taken
		/// since the last start and the status bit is still set. Then the encoder direction is
		/// checked and, if it disagrees, swapped.
		/// </summary>
		private void yesRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (yesRadioButton.Checked)
			{
				if (!m_bCapturedFeedbackValuesSinceStart && (driveControlUI1.DriveLogicStatus & 2) == 2)
				{
					CaptureRefFdbks(false);
				}

					m_bShouldSwapMotorWires = false;
					int retVal = IsEncoderDirectionReversed();
					if (retVal == -1)
					{
							completedPicture.Visible = false;
							completedLabel.Text = PF755_DirectionTest_Page2.TestFailed;
							m_AppliedChangesEncoder = PF755_DirectionTest_Page2.UnableToCompareRefTooSmall;
							// Unchecking re-raises CheckedChanged, but the outer if then skips the
							// body.
							yesRadioButton.Checked = false;
							return;
					}
					else if (retVal == 1)
					{
							SwapEncoderDirection();
							if (m_bFailedToSwapEncoderWires)
							{
									return;
							}
					}

					// Reached when the encoder agreed or was swapped successfully, so the test is
					// marked passed and the Again controls appear.
					AgainLabel.Visible = true;
					AgainButton.Visible = true;
					completedPicture.Visible = true;
					completedLabel.Text = PF755_DirectionTest_Page2.TestPassed;
					m_AppliedChangesMotor = String.Empty;
			}
		}

		/// <summary>
		/// "No" means the motor turned the wrong way. The motor leads are swapped, and
		/// m_bShouldSwapMotorWires stays true only if that swap succeeded, so the encoder
		/// comparison uses the corrected motor sign.
		/// </summary>
		private void noRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (noRadioButton.Checked)
			{
				if (!m_bCapturedFeedbackValuesSinceStart && (driveControlUI1.DriveLogicStatus & 2) == 2)
				{
						CaptureRefFdbks(false);
				}

				completedPicture.Visible = false;
				completedLabel.Text = m_sTestStatusUnknown;
				m_bShouldSwapMotorWires = true;
				SwapMotorDirection();
				m_bShouldSwapMotorWires = !m_bFailedToSwapMotorWires;
				int retVal = IsEncoderDirectionReversed();
				if (retVal == -1)
				{
						completedPicture.Visible = false;
						completedLabel.Text = PF755_DirectionTest_Page2.TestFailed;
						m_AppliedChangesEncoder = PF755_DirectionTest_Page2.UnableToCompareRefTooSmall;
						return;
				}
				else if (retVal == 1)
				{
						SwapEncoderDirection();
				}
			}
		}

		/// <summary>
		/// Repeats the motor swap and encoder check, the same as the "No" path. Both radio buttons
		/// are then cleared so the user must answer again, but only when the comparison did not
		/// return -1.
		/// </summary>
		private void AgainButton_Click(object sender, System.EventArgs e)
		{
			if (!m_bCapturedFeedbackValuesSinceStart && (driveControlUI1.DriveLogicStatus & 2) == 2)
			{
					CaptureRefFdbks(false);
			}

			completedPicture.Visible = false;
			completedLabel.Text = m_sTestStatusUnknown;
			m_bShouldSwapMotorWires = true;
			SwapMotorDirection();
			m_bShouldSwapMotorWires = !m_bFailedToSwapMotorWires;
			int retVal = IsEncoderDirectionReversed();
			if (retVal == -1)
			{
					completedPicture.Visible = false;
					completedLabel.Text = PF755_DirectionTest_Page2.TestFailed;
					m_AppliedChangesEncoder = PF755_DirectionTest_Page2.UnableToCompareRefTooSmall;
					return;
			} else if (retVal == 1)
			{
					SwapEncoderDirection();
			}

			yesRadioButton.Checked = false;
			noRadioButton.Checked = false;
		}

		/// <summary>
		/// A start or jog press enables the question and marks the captured values as stale. The
		/// stop and jog-release handlers capture fresh ones.
		/// </summary>
		private void driveControlUI1_BeforeJogPressed(object sender, CancelEventArgs e)
		{
			yesRadioButton.Enabled = true;
			noRadioButton.Enabled = true;
			motorDirectionQuestionLabel.Enabled = true;
			m_bCapturedFeedbackValuesSinceStart = false;
		}

		private void driveControlUI1_BeforeStartPressed(object sender, CancelEventArgs e)
		{
			yesRadioButton.Enabled = true;
			noRadioButton.Enabled = true;
			motorDirectionQuestionLabel.Enabled = true;
			m_bCapturedFeedbackValuesSinceStart = false;
		}

		private void driveControlUI1_BeforeStopPressed(object sender, CancelEventArgs e)
		{
			CaptureRefFdbks(false);
		}

		private void driveControlUI1_BeforeJogReleased(object sender, CancelEventArgs e)
		{
			 // Jog release captures against the jog reference text instead of the drive reference.
			 CaptureRefFdbks(true);
		}

		/// <summary>
		/// Parses the panel texts into the compare fields, but only while bit value 2 of
		/// DriveLogicStatus is set; otherwise all three become NaN. A TryParse failure leaves 0,
		/// and any exception is ignored, which keeps whatever values were already assigned.
		/// </summary>
		private void CaptureRefFdbks(bool useJog)
		{
			if ((driveControlUI1.DriveLogicStatus & 2) == 2)
			{
				try
				{
					m_bCapturedFeedbackValuesSinceStart = true;
					if (m_bEncoderUpdateStarted)
					{
						double.TryParse(encoderFeedback.Text, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out m_dEncoderFdbkkCompare);
					}
					else
					{
						m_dEncoderFdbkkCompare = double.NaN;
					}
					// Trailing text after the last digit or '.' is cut off first. For example,
					// "12.5 Hz" has its last digit at index 3, so "12.5" is parsed. Text with no
					// digit gives an empty string and a value of 0.
					double.TryParse(driveControlUI1.DriveFeedbackText.Substring(0, driveControlUI1.DriveFeedbackText.LastIndexOfAny(new char[] { '0','1','2','3','4','5','6','7','8','9','.' }) + 1), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.CurrentInfo, out m_dOpenLoopFdbkCompare);
					if (useJog)
					{
						double.TryParse(driveControlUI1.DriveJogReferenceText, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out m_dReferenceCompare);
					}
					else
					{
						string referenceString;
						driveControlUI1.GetDriveReferenceText(out referenceString);
						double.TryParse(referenceString, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out m_dReferenceCompare);
					}
				}
				catch (Exception) { /* ignore */ }
			}
			else 
			{
				m_dReferenceCompare = double.NaN;
				m_dOpenLoopFdbkCompare = double.NaN;
				m_dEncoderFdbkkCompare = double.NaN;
			}
		}

		/// <summary>
		/// Every parameter is checked even after a failure, and the result is true only when all
		/// seven are inside their limits.
		/// </summary>
		private bool checkError()
		{
				bool ok = true;

				if (!checkLimits(new ParameterID(0, 30, ParameterType.RealParameter)))
						ok = false;

				if (!checkLimits(new ParameterID(0, 26, ParameterType.RealParameter)))
						ok = false;

				if (!checkLimits(new ParameterID(0, 25, ParameterType.RealParameter)))
						ok = false;

				if (!checkLimits(new ParameterID(0, 27, ParameterType.RealParameter)))
						ok = false;

				if (!checkLimits(new ParameterID(0, 28, ParameterType.RealParameter)))
						ok = false;

				if (!checkLimits(new ParameterID(0, 413, ParameterType.RealParameter)))
						ok = false;

				if (!checkLimits(new ParameterID(0, 31, ParameterType.RealParameter)))
						ok = false;

				return (ok);
		}

		/// <summary>
		/// Compares the raw cached value with the cached min and max; a value equal to a limit
		/// passes.
		/// </summary>
		private bool checkLimits(ParameterID pID)
		{
				RADrvWizardControls.CachedParameter cachedParam = ((RADrvAPIForm)(this.Wizard)).GetCachedParameter(pID);
				if (cachedParam.pi.nValue < cachedParam.pi.nMinValue || cachedParam.pi.nValue > cachedParam.pi.nMaxValue)
				{
						return false;
				}

				return (true);
		}

		/// <summary>
		/// Starts polling parameter 134 only if it exists on the drive. The acquisition object and
		/// its handler are created once and reused by later calls. The label is filled at once, and
		/// the first poll comes at 501 ms.
		/// </summary>
		public bool StartAuxVelFdbkUpdate()
		{
				bool IsEncoderPort = false;
				this.DeviceAccessObj.GetDoesParameterExists(PID_AuxVelFdbk, out IsEncoderPort);
				if (IsEncoderPort)
				{
						List<ParameterID> piCollection = new List<ParameterID>();
						piCollection.Add(PID_AuxVelFdbk);
						if (m_AcqUpdate == null)
						{
								m_AcqUpdate = this.DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(LostCommEvent));
								m_AcqUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
						}

						m_AcqUpdate.Parameters.AddUpdate(piCollection);
						m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
						string pValueString = string.Empty;
						this.DeviceAccessObj.GetParameterEngineerValueString(this.PID_AuxVelFdbk, out pValueString);
						this.encoderFeedback.Text = pValueString;
						m_AcqUpdate.Parameters.StartUpdates(501, m_UpdatePriority);
						m_bEncoderUpdateStarted = true;
				}

				return (m_bEncoderUpdateStarted);
		}

		/// <summary>
		/// Stops polling, unregisters the parameter and handler, disposes the acquisition object,
		/// and clears the started flag even when no object existed.
		/// </summary>
		public void StopAuxVelFdbkUpdate()
		{
				if (m_AcqUpdate != null)
				{
						List<ParameterID> parametersCollection = new List<ParameterID>();
						m_AcqUpdate.Parameters.GetUpdate(out parametersCollection);
						if (parametersCollection.Count >= 1)
						{
								m_AcqUpdate.Parameters.StopUpdates();
						}
						if (PID_AuxVelFdbk != null)
						{
								List<ParameterID> piCollection = new List<ParameterID>();
								piCollection.Add(PID_AuxVelFdbk);
								m_AcqUpdate.Parameters.RemoveUpdate(piCollection);
						}
						m_AcqUpdate.ParametersUpdate -= new Parameters_ValIDEventHandler(m_AcqUpdate_ParametersUpdate);
						m_AcqUpdate.Dispose();
						m_AcqUpdate = null;
				}
				m_bEncoderUpdateStarted = false;
		}

		/// <summary>
		/// Copies the engineering value of parameter 134 into the label and resets the
		/// consecutive-loss count. Updates are then restarted at m_UpdateMS, since the priority
		/// field holds UpdateAllAtRate wherever it is set.
		/// </summary>
		private void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
		{
			if (this.PID_AuxVelFdbk == null)
			{
				this.encoderFeedback.Text = string.Empty;
				m_totalUpdates++;
				m_commLossSinceLastGood = 0;
				return;
			}

			foreach (ParameterValue_ID val in e.ParameterInfo)
			{
				// Matching is done by hash code of the parameter IDs; the first match ends the
				// scan.
				if (this.PID_AuxVelFdbk.GetHashCode() == val.ParameterID.GetHashCode())
				{
						this.encoderFeedback.Text = val.EngineeringValue;
						m_totalUpdates++;
						m_commLossSinceLastGood = 0;
						break;
				}
			}
			if (m_UpdatePriority == ZenmeTro.UpdatePriority.UpdateAllAtRate)
			{
				m_AcqUpdate.Parameters.StopUpdates();
				m_UpdatePriority = ZenmeTro.UpdatePriority.UpdateAllAtRate;
				m_AcqUpdate.Parameters.StartUpdates(m_UpdateMS, m_UpdatePriority);
			}
		 }

		/// <summary>
		/// Counts comm losses for trace output only. A loss increments the total and the
		/// consecutive counts, and a regain resets the consecutive count after tracing it.
		/// </summary>
		private void LostCommEvent(object sender, CommLostEventArgs e)
		{
			string sID = "port = " + e.PortNumber.ToString();
			if (this.PID_AuxVelFdbk != null)
				sID = "ParamID = " + this.PID_AuxVelFdbk.ToString();
			if (e.CommLossType == CommLostTypes.CommLost)
			{
				m_totalUpdates++;
				m_commLossSinceLastGood++;
				m_commLossTotal++;
				Trace.WriteLine("Comm Loss in ParameterIndirectsLinkedTextBox, " + sID + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString());
			}
			else
			{
				m_totalUpdates++;
				Trace.WriteLine("Comm Regained in ParameterIndirectsLinkedTextBox, " + sID + ", CommLosEventArgs = " + e.CommLossType + ", " + m_totalUpdates.ToString() + ", " + m_commLossTotal.ToString() + ", " + m_commLossSinceLastGood.ToString());
				m_commLossSinceLastGood = 0;
			}
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes designer components only when disposing is true; base.Dispose runs in both
			// cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_DirectionTest));
            this.driveControlUI1 = new RADrvWizardControls.DriveControlUI();
            this.Label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.MotorDataTextBox = new System.Windows.Forms.RichTextBox();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.completedPicture = new System.Windows.Forms.PictureBox();
            this.completedLabel = new System.Windows.Forms.Label();
            this.motorDirectionQuestionLabel = new System.Windows.Forms.Label();
            this.yesRadioButton = new System.Windows.Forms.RadioButton();
            this.noRadioButton = new System.Windows.Forms.RadioButton();
            this.motorLeadReverseCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.AgainButton = new System.Windows.Forms.Button();
            this.AgainLabel = new System.Windows.Forms.Label();
            this.offlineLabel = new System.Windows.Forms.Label();
            this.encoderFeedback = new System.Windows.Forms.Label();
            this.encoderFdbkLabel = new System.Windows.Forms.Label();
            this.EncoderLeadReverseCheckBox = new RADrvWizardControls.ParameterCheckBox();
            this.motorDataLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // driveControlUI1
            // 
            this.driveControlUI1.DriveJogReferenceText = "0";
            this.driveControlUI1.DriveLogicCommand = 0;
            this.driveControlUI1.JogParameterID = new ZenmeTro.ParameterID(0, 556, ZenmeTro.ParameterType.RealParameter);
            resources.ApplyResources(this.driveControlUI1, "driveControlUI1");
            this.driveControlUI1.Name = "driveControlUI1";
            this.driveControlUI1.BeforeStartPressed += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeStartPressed);
            this.driveControlUI1.BeforeStopPressed += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeStopPressed);
            this.driveControlUI1.BeforeJogPressed += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeJogPressed);
            this.driveControlUI1.BeforeJogReleased += new System.ComponentModel.CancelEventHandler(this.driveControlUI1_BeforeJogReleased);
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // MotorDataTextBox
            // 
            resources.ApplyResources(this.MotorDataTextBox, "MotorDataTextBox");
            this.MotorDataTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MotorDataTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MotorDataTextBox.Name = "MotorDataTextBox";
            this.MotorDataTextBox.ReadOnly = true;
            // 
            // CautionText
            // 
            resources.ApplyResources(this.CautionText, "CautionText");
            this.CautionText.BackColor = System.Drawing.SystemColors.Control;
            this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CautionText.Name = "CautionText";
            this.CautionText.ReadOnly = true;
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // completedPicture
            // 
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            // 
            // completedLabel
            // 
            resources.ApplyResources(this.completedLabel, "completedLabel");
            this.completedLabel.Name = "completedLabel";
            // 
            // motorDirectionQuestionLabel
            // 
            resources.ApplyResources(this.motorDirectionQuestionLabel, "motorDirectionQuestionLabel");
            this.motorDirectionQuestionLabel.Name = "motorDirectionQuestionLabel";
            // 
            // yesRadioButton
            // 
            resources.ApplyResources(this.yesRadioButton, "yesRadioButton");
            this.yesRadioButton.Name = "yesRadioButton";
            this.yesRadioButton.TabStop = true;
            this.yesRadioButton.CheckedChanged += new System.EventHandler(this.yesRadioButton_CheckedChanged);
            // 
            // noRadioButton
            // 
            resources.ApplyResources(this.noRadioButton, "noRadioButton");
            this.noRadioButton.Name = "noRadioButton";
            this.noRadioButton.TabStop = true;
            this.noRadioButton.CheckedChanged += new System.EventHandler(this.noRadioButton_CheckedChanged);
            // 
            // motorLeadReverseCheckBox
            // 
            resources.ApplyResources(this.motorLeadReverseCheckBox, "motorLeadReverseCheckBox");
            this.motorLeadReverseCheckBox.BitNumber = 4;
            this.motorLeadReverseCheckBox.KeepFocusWhenInvalid = false;
            this.motorLeadReverseCheckBox.Name = "motorLeadReverseCheckBox";
            this.motorLeadReverseCheckBox.ParameterID = new ZenmeTro.ParameterID(0, 40, ZenmeTro.ParameterType.RealParameter);
            this.motorLeadReverseCheckBox.ParameterNumber = 40;
            this.motorLeadReverseCheckBox.UseVisualStyleBackColor = true;
            // 
            // AgainButton
            // 
            resources.ApplyResources(this.AgainButton, "AgainButton");
            this.AgainButton.Name = "AgainButton";
            this.AgainButton.Click += new System.EventHandler(this.AgainButton_Click);
            // 
            // AgainLabel
            // 
            resources.ApplyResources(this.AgainLabel, "AgainLabel");
            this.AgainLabel.Name = "AgainLabel";
            // 
            // offlineLabel
            // 
            resources.ApplyResources(this.offlineLabel, "offlineLabel");
            this.offlineLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.offlineLabel.Name = "offlineLabel";
            // 
            // encoderFeedback
            // 
            resources.ApplyResources(this.encoderFeedback, "encoderFeedback");
            this.encoderFeedback.Name = "encoderFeedback";
            // 
            // encoderFdbkLabel
            // 
            resources.ApplyResources(this.encoderFdbkLabel, "encoderFdbkLabel");
            this.encoderFdbkLabel.Name = "encoderFdbkLabel";
            // 
            // EncoderLeadReverseCheckBox
            // 
            resources.ApplyResources(this.EncoderLeadReverseCheckBox, "EncoderLeadReverseCheckBox");
            this.EncoderLeadReverseCheckBox.KeepFocusWhenInvalid = false;
            this.EncoderLeadReverseCheckBox.Name = "EncoderLeadReverseCheckBox";
            this.EncoderLeadReverseCheckBox.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.EncoderLeadReverseCheckBox.UseVisualStyleBackColor = true;
            // 
            // motorDataLabel
            // 
            resources.ApplyResources(this.motorDataLabel, "motorDataLabel");
            this.motorDataLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.motorDataLabel.Name = "motorDataLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.motorDataLabel);
            this.Controls.Add(this.EncoderLeadReverseCheckBox);
            this.Controls.Add(this.offlineLabel);
            this.Controls.Add(this.AgainButton);
            this.Controls.Add(this.encoderFdbkLabel);
            this.Controls.Add(this.AgainLabel);
            this.Controls.Add(this.encoderFeedback);
            this.Controls.Add(this.motorLeadReverseCheckBox);
            this.Controls.Add(this.completedPicture);
            this.Controls.Add(this.completedLabel);
            this.Controls.Add(this.motorDirectionQuestionLabel);
            this.Controls.Add(this.yesRadioButton);
            this.Controls.Add(this.noRadioButton);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.MotorDataTextBox);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.driveControlUI1);
            this.Name = "PF755_DirectionTest";
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
