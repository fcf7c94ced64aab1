/*
 * Drives a wizard page for a drive's speed (and, for family code 50, torque) control settings.
 * OnLoad adapts the title, encoder controls, tooltips and value bounds to the connected device's
 * family code and revision. Controls bound to single parameters are handled by the base page,
 * while parameters 320, 321 and 194 are assembled from combo-box choices by the ReturnParam
 * methods and fed into validation, writing and the pending-change list. InitializePageParameters
 * does the reverse for 320 and 194, turning their bits back into combo selections. While the page
 * is shown, a background thread polls the selected analog input and marshals its reading to a
 * label through the Invoke helpers.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using RADrvWizardControls;
using System.Globalization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;
namespace PF70ECStartupWizard
{
	public partial class PF70_PF70EC_SpeedTorqueControl_Page : WizardPage
	{
		protected override void OnLoad(EventArgs e)
		{
			int iFamilyCode = 0;
			int revMajor = 0;
			int revMinor = 0;
			string revBuildID = "0";
			
			// In the designer there is no device to query, so only the base load runs and every
			// device call below is skipped.
			if (DesignMode)
			{
				base.OnLoad(e);
				return;
			}
            DeviceAccessObj.GetFamilyCode(portNumber, out iFamilyCode);
            DeviceAccessObj.GetProductRev(portNumber, out revMajor, out revMinor, out revBuildID);

			// Family code 50 gets the speed/torque title and any other family gets the speed-only
			// title, and the same text also names the page's tree entry.
			if (iFamilyCode == 50)
			{
                titleLabel.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.SpeedTorqueControlTitle;
                TreeItemText = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.SpeedTorqueControlTitle;
			}
			else
			{
                titleLabel.Text = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.SpeedControlTitle;
                TreeItemText = My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.SpeedControlTitle;
			}
			
			
			// The encoder controls are bound to parameters 413 and 412 only for family code 50
			// with a major revision above 1. Otherwise they are hidden and disabled, so they do
			// not show and cannot be edited.
			if (iFamilyCode == 50 & revMajor > 1)
			{
				encoderpprTextBox.ParameterNumber = 413;
				motorfeedbackComboBox.ParameterNumber = 412;
				encoderpprTextBox.Visible = true;
				encoderpprTextBox.Enabled = true;
				motorfeedbackComboBox.Visible = true;
				motorfeedbackComboBox.Enabled = true;
				motorfeedbackLabel.Visible = true;
				encoderPPRLabel.Visible = true;
				encoderPPRLabel2.Visible = true;
                Wizard.WizardToolTip.SetToolTip(motorfeedbackLabel, "[P412 - " + Wizard.GetCachedParameter(portNumber, 412).pi.strName + "]");
                Wizard.WizardToolTip.SetToolTip(encoderPPRLabel, "[P413 - " + Wizard.GetCachedParameter(portNumber, 413).pi.strName + "]");
			}
			else
			{
				encoderpprTextBox.Visible = false;
				encoderpprTextBox.Enabled = false;
				motorfeedbackComboBox.Visible = false;
				motorfeedbackComboBox.Enabled = false;
				motorfeedbackLabel.Visible = false;
				encoderPPRLabel.Visible = false;
				encoderPPRLabel2.Visible = false;
			}
			
			
			// Bar heights are forced to 2 pixels at load time, whatever the designer set.
			number1bar.Height = 2;
			number2bar.Height = 2;
			number3bar.Height = 2;
			number4bar.Height = 2;
			number5bar.Height = 2;
			number6bar.Height = 2;
			number7bar.Height = 2;
			number8bar.Height = 2;


			// Each tooltip shows the parameter number and the name taken from the cached
			// parameter, for example "[P90 - <name>]". Both save labels point at P194 because both
			// choices are packed into that one parameter.
			Wizard.WizardToolTip.SetToolTip(speedcontrolLabel, "[P90 - " + Wizard.GetCachedParameter(portNumber, 90).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(signaltypeLabel, "[P320 - " + Wizard.GetCachedParameter(portNumber, 320).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(squarerootLabel, "[P321 - " + Wizard.GetCachedParameter(portNumber, 321).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(lossLabel, "[P324 - " + Wizard.GetCachedParameter(portNumber, 324).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(lnhiLabel, "[P322 - " + Wizard.GetCachedParameter(portNumber, 322).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(analoglnhiLabel2, "[P91 - " + Wizard.GetCachedParameter(portNumber, 91).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(lnloLabel, "[P323 - " + Wizard.GetCachedParameter(portNumber, 323).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(analoglnloLabel2, "[P92 - " + Wizard.GetCachedParameter(portNumber, 92).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(savepowerdownLabel, "[P194 - " + Wizard.GetCachedParameter(portNumber, 194).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(savestopLabel, "[P194 - " + Wizard.GetCachedParameter(portNumber, 194).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(moprateLabel, "[P195 - " + Wizard.GetCachedParameter(portNumber, 195).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(presetspeed1Label, "[P101 - " + Wizard.GetCachedParameter(portNumber, 101).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(presetspeed2Label, "[P102 - " + Wizard.GetCachedParameter(portNumber, 102).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(presetspeed3Label, "[P103 - " + Wizard.GetCachedParameter(portNumber, 103).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(presetspeed4Label, "[P104 - " + Wizard.GetCachedParameter(portNumber, 104).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(presetspeed5Label, "[P105 - " + Wizard.GetCachedParameter(portNumber, 105).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(presetspeed6Label, "[P106 - " + Wizard.GetCachedParameter(portNumber, 106).pi.strName + "]");
			Wizard.WizardToolTip.SetToolTip(presetspeed7Label, "[P107 - " + Wizard.GetCachedParameter(portNumber, 107).pi.strName + "]");
			
			
			// The dirty flag is cleared before the base load and before ModifyMinMax, which can
			// still change text and cached values when it clamps them.
			Dirty = false;			
			// These are the same boxes that ModifyMinMax later gives
			// UserEngMaxValue/UserEngMinValue.
			analogln1hiTextBox.OverrideParameterBounds = true;
			analogln2hiTextBox.OverrideParameterBounds = true;
			analogln1loTextBox.OverrideParameterBounds = true;
			analogln2loTextBox.OverrideParameterBounds = true;
			speedrefahiTextBox.OverrideParameterBounds = true;
			speedrefaloTextBox.OverrideParameterBounds = true;
			moprateTextBox.OverrideParameterBounds = true;
			presetspeed1TextBox.OverrideParameterBounds = true;
			presetspeed2TextBox.OverrideParameterBounds = true;
			presetspeed3TextBox.OverrideParameterBounds = true;
			presetspeed4TextBox.OverrideParameterBounds = true;
			presetspeed5TextBox.OverrideParameterBounds = true;
			presetspeed6TextBox.OverrideParameterBounds = true;
			presetspeed7TextBox.OverrideParameterBounds = true;
			
			base.OnLoad(e);
			// ModifyMinMax runs after base.OnLoad, so it works on values the base load has already
			// placed in the controls. ModifyVisible then adjusts which controls are shown.
			ModifyMinMax();
			ModifyVisible();
		}
		
		/// <summary>
		/// Returns false until the page has loaded; after that it combines the base checks with
		/// manual checks of the three combo-box-built parameters.
		/// </summary>
		public override bool IsPageLegal()
		{
			if (!WizardPageLoaded)
			{
				return false;
			}
			
			bool legal = true;
			// Bounds are refreshed first because they depend on the current signal-type
			// selections, and clamping may rewrite values before the base check sees them.
			ModifyMinMax();
			//force execute
			legal = base.IsPageLegal();			
			
			// Each check assigns false rather than returning early, so every parameter is still
			// evaluated after one fails.
			if (!Wizard.IsParameterInternalValueLegal(ReturnParam320(), 320, portNumber))
			{
				legal = false;
			}

			if (!Wizard.IsParameterInternalValueLegal(ReturnParam321(), 321, portNumber))
			{
				legal = false;
			}
			
			if (!Wizard.IsParameterInternalValueLegal(ReturnParam194(), 194, portNumber))
			{
				legal = false;
			}
			
			return legal;
		}
		
		/// <summary>
		/// Writes the base page's parameters first and then 320, 321 and 194 in that order, adding
		/// each result into retWR. The method stops at the first result that reports major errors,
		/// so later parameters are left unwritten.
		/// </summary>
		public override WriteResult ApplyChanges()
		{
			if (!WizardPageLoaded)
			{
				return new WriteResult();
			}
			WriteResult retWR = base.ApplyChanges();
			if (retWR.HasMajorErrors)
			{
				return retWR;
			}
			
            retWR += Wizard.WriteInternalValueToParameter(ReturnParam320(), 320, portNumber, false);
            if (retWR.HasMajorErrors)
            {
                return retWR;
            }
			
            retWR += Wizard.WriteInternalValueToParameter(ReturnParam321(), 321, portNumber, false);
			if (retWR.HasMajorErrors)
			{
				return retWR;
			}
			
            // No major-error check follows because this is the last write; its result is returned
            // either way.
            retWR += Wizard.WriteInternalValueToParameter(ReturnParam194(), 194, portNumber, false);


			return retWR;
		}
		
		/// <summary>
		/// Pending changes for the three built parameters are passed to the wizard as bit strings
		/// from IntToBinaryString, one character per bit, most significant bit first. They are
		/// listed in the order 320, 194, 321.
		/// </summary>
		public override ArrayList GetPendingChanges()
		{
			var tmp = new ArrayList();
			tmp.AddRange(base.GetPendingChanges());
			
            tmp.AddRange(Wizard.GetPendingChangesForParameter(320, IntToBinaryString(ReturnParam320()), portNumber));
            tmp.AddRange(Wizard.GetPendingChangesForParameter(194, IntToBinaryString(ReturnParam194()), portNumber));
            tmp.AddRange(Wizard.GetPendingChangesForParameter(321, IntToBinaryString(ReturnParam321()), portNumber));
			return tmp;
		}
		
		/// <summary>
		/// Loads the bound controls through the base, then sets the combo boxes from the cached
		/// bits of 194 and 320. With Bits at 16, string index 15 is bit 0 and index 14 is bit 1,
		/// matching the masks that ReturnParam194 and ReturnParam320 use.
		/// </summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			ModifyVisible();

            var param194Value = Wizard.GetCachedParameter(portNumber, 194).InternalValue;
			var param194Bits = IntToBinaryString(param194Value);
			
			// A set bit selects index 0, and ReturnParam194 sets the bit again for any index other
			// than 1, so a value read in and written back without edits keeps its bits.
			if (((string)param194Bits.Substring(14, 1)) == "1")
			{
				savestopComboBox.SelectedIndex = 0;
			}
			else
			{
				savestopComboBox.SelectedIndex = 1;
			}
			
			if (((string)param194Bits.Substring(15, 1)) == "1")
			{
				savepowerdownComboBox.SelectedIndex = 0;
			}
			else
			{
				savepowerdownComboBox.SelectedIndex = 1;
			}
			
            var param320Value = Wizard.GetCachedParameter(portNumber, 320).InternalValue;
			var param320Bits = IntToBinaryString(param320Value);
			
			if (((string)param320Bits.Substring(15, 1)) == "0")
			{
				signaltype1ComboBox.SelectedIndex = 0; // 0-10 V
			}
			else
			{
				signaltype1ComboBox.SelectedIndex = 1; // 4-20 mA
			}
			
			if (((string)param320Bits.Substring(14, 1)) == "0")
			{
				signaltype2ComboBox.SelectedIndex = 0; // 0-10 V
			}
			else
			{
				signaltype2ComboBox.SelectedIndex = 1; // 4-20 mA
			}
			
		}
		
		
		/// <summary>
		/// Runs on the background thread started by OnPageShow until UpdateAnalogValue is cleared.
		/// When the selected item's late-bound EnumValue equals ANALOG1INDEX it reads parameter 16;
		/// for ANALOG2INDEX it reads parameter 17. A successful read updates AnalogValue and waits
		/// 500 ms before the next poll.
		/// </summary>
		protected void AnalogValueUpdate()
		{
			

			string strValue = "";

			// Only a failed read or CloseThread clears the flag, so this is the loop's only exit.
			while (UpdateAnalogValue)
			{
				if (GetSpeedControlComboBox_SelIndex() >= 0)
				{

					// EnumValue is read by late binding, so any item type exposing that member
					// works; the comparison is done through the Visual Basic runtime helpers.
					if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(GetSpeedControlComboBox_SelItem(), null, "EnumValue", new object[0], null, null, null), ANALOG1INDEX, false))
					{
                        if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 16, out strValue) == 0)
						{
                            Label label1 = AnalogValue;
                            // The label is passed by ref through a local and then stored back into
                            // AnalogValue.
                            SetLabelText(ref label1, ref strValue);
                            AnalogValue = label1;
							Thread.Sleep(500);
						}
						else
						{
							// A nonzero return ends polling, and the device's last error text, if
							// there is any, is shown in a message box raised from this worker
							// thread.
							UpdateAnalogValue = false;
                            if (DeviceAccessObj.LastError.Length > 0)
							{
                                Interaction.MsgBox(DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
							}
						}
					}
					else if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(GetSpeedControlComboBox_SelItem(), null, "EnumValue", new object[0], null, null, null), ANALOG2INDEX, false))
					{
                        if (DeviceAccessObj.GetParameterEngineerValueString(portNumber, 17, out strValue) == 0)
						{
                            Label label1 = AnalogValue;
                            SetLabelText(ref label1, ref strValue);
                            AnalogValue = label1;
							Thread.Sleep(500);
						}
						else
						{
							UpdateAnalogValue = false;
                            if (DeviceAccessObj.LastError.Length > 0)
							{
                                Interaction.MsgBox(DeviceAccessObj.LastError, MsgBoxStyle.OkOnly, null);
							}
						}
					}
					else
					{
						// Any other selection still waits 500 ms per pass, so the thread keeps
						// running until the selection changes or the page is hidden.
						Thread.Sleep(500);
					}
				}
			}
		}
			
		
		/// <summary>
		/// Called from the polling thread. It marshals to the UI thread, and returns -1 (no
		/// selection) if the handle does not exist yet.
		/// </summary>
		protected int GetSpeedControlComboBox_SelIndex()
		{
			int retInt = -1;

			if ((speedcontrolComboBox.InvokeRequired))
			{
				if (IsHandleCreated)
				{
                    // The method invokes itself on the UI thread, where InvokeRequired is false,
                    // and converts the boxed result to an int.
                    retInt = Conversions.ToInteger(Invoke(new GetSpeedControlComboBox_SelIndex_Del(GetSpeedControlComboBox_SelIndex)));
				}
			}
			else
			{
				retInt = this.speedcontrolComboBox.SelectedIndex;
			}

			return retInt;
		}
		
		/// <summary>
		/// Same marshalling pattern as GetSpeedControlComboBox_SelIndex: when called from the
		/// worker thread before the handle exists, it returns null.
		/// </summary>
		protected object GetSpeedControlComboBox_SelItem()
		{
			object retObj = null;

			if (speedcontrolComboBox.InvokeRequired)
			{
				if (IsHandleCreated)
				{
					retObj = this.Invoke(new GetSpeedControlComboBox_SelItem_Del(GetSpeedControlComboBox_SelItem));
				}
			}
			else
			{
				retObj = speedcontrolComboBox.SelectedItem;
			}

			return retObj;
		}
		
		/// <summary>
		/// From a non-UI thread the call is re-invoked on the UI thread with the same label and
		/// text. If the handle does not exist yet, the text is dropped without error.
		/// </summary>
		protected void SetLabelText(ref Label label, ref string Text)
		{
			if (label.InvokeRequired)
			{
				if (IsHandleCreated)
				{
					this.Invoke(new SetLabelText_Del(SetLabelText), new object[] {label, Text});
				}
			}
			else
			{
				label.Text = Text;
			}
		}

		/// <summary>
		/// Only the flag is set if a thread object already exists; a new poller is created only
		/// after CloseThread has nulled the reference. The thread takes the UI culture so any
		/// culture-dependent work on it matches the UI thread.
		/// </summary>
		public override void OnPageShow()
		{

			UpdateAnalogValue = true;
			if (AnalogValueUpdater == null)
			{
                AnalogValueUpdater = new Thread(AnalogValueUpdate);
                AnalogValueUpdater.CurrentUICulture = CultureInfo.CurrentUICulture;
                AnalogValueUpdater.Start();
			}
		}
		
		
		public override void OnPageUnshow()
		{
			CloseThread();
		}

		/// <summary>
		/// Clears the flag so the loop ends after its current sleep, then waits up to 1000 ms.
		/// Abort is a last resort, and any exception it throws is ignored.
		/// </summary>
		public void CloseThread()
		{
			UpdateAnalogValue = false;
			if ((AnalogValueUpdater != null))
			{
				if ((AnalogValueUpdater.IsAlive))
				{
					if (!(AnalogValueUpdater.Join(1000)))
					{
                        try { AnalogValueUpdater.Abort(); }
                        catch (Exception) { }
					}
				}
                // Nulling the reference lets the next OnPageShow start a fresh thread.
                AnalogValueUpdater = null;
			}
		}

		
		
		/// <summary>
		/// Clamps a box's cached engineering value into newMin..newMax and then records those as
		/// the box's user bounds. Boxes with ParameterNumber 0 or below are skipped. For example, a
		/// cached value of 60.0 with newMax 50.0 gives an info message, and both the text and the
		/// cache become 50.0.
		/// </summary>
		protected void SetMinMax(ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0)
			{
                if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
				{
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
				}
                else if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
				{
                    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_SpeedTorqueControl_Page2.NewMinChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
				}
				
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}
		
		/// <summary>
		/// Recomputes the bounds of the speed-reference, MOP-rate, preset-speed and analog-input
		/// boxes from cached parameters and the current signal-type selections. It runs on load and
		/// again on every legality check.
		/// </summary>
		protected void ModifyMinMax()
		{
			
			int iFamilyCode;
			
			//'SpeedControlLimit
            SetMinMax(speedrefahiTextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
            // Speed bounds are symmetric around zero, taken from parameter 82; a value of "60.0"
            // gives "-60.0" to "60.0".
            SetMinMax(speedrefaloTextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
			
			//'AccelDecelControl
            SetMinMax(moprateTextBox, Wizard.GetCachedParameter(portNumber, 55).piEng.strEngValue, "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "2");
			
			//'PresetSpeeds
            SetMinMax(presetspeed1TextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
            SetMinMax(presetspeed2TextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
            SetMinMax(presetspeed3TextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
            SetMinMax(presetspeed4TextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
            SetMinMax(presetspeed5TextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
            SetMinMax(presetspeed6TextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
            SetMinMax(presetspeed7TextBox, Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue, "-" + Wizard.GetCachedParameter(portNumber, 82).piEng.strEngValue);
			
			//'AnalogInput
            DeviceAccessObj.GetFamilyCode(portNumber, out iFamilyCode);
			// Signal-type index 0 gives -10.000 to 10.000. Otherwise family 48 gives 4.000 to
			// 20.000 and family 50 gives 0.000 to 20.000. Any other family keeps its earlier
			// bounds for analog input 1.
			if (signaltype1ComboBox.SelectedIndex == 0)
			{
				//'0-10V
				SetMinMax(analogln1hiTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				SetMinMax(analogln1loTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
			}
			else
			{
				//PF70
                if (iFamilyCode == 48)
				{
					//'4-20mA
					SetMinMax(analogln1hiTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					SetMinMax(analogln1loTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				}
                else if (iFamilyCode == 50)
				{
					//'P70EC
					SetMinMax(analogln1hiTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					SetMinMax(analogln1loTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				}
			}

			// Analog input 2 follows the same rules, driven by signaltype2ComboBox.
			if (signaltype2ComboBox.SelectedIndex == 0)
			{
				//'0-10V
				SetMinMax(analogln2hiTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				SetMinMax(analogln2loTextBox, "10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "-10" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
			}
			else
			{
                if (iFamilyCode == 48)
				{
					//'4-20mA
					SetMinMax(analogln2hiTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					SetMinMax(analogln2loTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "4" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				}
                else if (iFamilyCode == 50)
				{
					//'P70ec
					SetMinMax(analogln2hiTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
					SetMinMax(analogln2loTextBox, "20" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000", "0" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "000");
				}
			}

		}
		
		/// <summary>
		/// Clears the info message on the control that raised the event, such as one SetMinMax left
		/// after clamping.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
			Wizard.WizardInfoProvider.SetError((Control)sender, "");
		}
		
		/// <summary>
		/// Builds a Bits-character string, most significant bit first, by halving a power of two
		/// and subtracting it when it fits. With Bits 16 and input 5, the weights go 32768 down to
		/// 1, giving "0000000000000101". A negative input produces all zeros.
		/// </summary>
		protected string IntToBinaryString(long initialInt)
		{
			long iTmp = (long)Math.Round(Math.Pow(2, Bits));
			string retStr = "";
			for (int i = (Bits - 1); i >= 0; i--)
			{
				iTmp = (long) Math.Round(iTmp / 2.0);
				
				if (initialInt >= iTmp)
				{
					retStr += "1";
					initialInt -= iTmp;
					
				}
				else
				{
					retStr += "0";
				}
			}
			return retStr;
		}
		
		/// <summary>
		/// Starts from the cached value and changes only bits the enabled combos control. Signal
		/// type 1 index 0 ANDs with 254 to clear bit 0, and any other index sets bit 0. Signal type
		/// 2 uses bit 1 the same way. For example, raw 2 with combo 1 at index 1 and combo 2 at
		/// index 0 gives 2|1 = 3, then 3&amp;253 = 1.
		/// </summary>
		protected int ReturnParam320()
		{
			//'get the raw value & convert to string
            int rawValue = Wizard.GetCachedParameter(portNumber, 320).InternalValue;

			// A disabled combo leaves its bit as cached.
			if (signaltype1ComboBox.Enabled)
			{
				if (signaltype1ComboBox.SelectedIndex == 0)
				{
					rawValue = rawValue & (254);
				}
				else
				{
					rawValue = rawValue | 1;
				}
			}
			
			if (signaltype2ComboBox.Enabled)
			{
				if (signaltype2ComboBox.SelectedIndex == 0)
				{
					rawValue = rawValue & (253);
				}
				else
				{
					rawValue = rawValue | (2);
				}
			}
			
			return rawValue;
		}
		
		/// <summary>
		/// Bits change only when a speed-control item is selected and its EnumValue equals
		/// MOPINDEX; otherwise the cached value is returned as is. Save-on-stop drives bit 1 and
		/// save-on-power-down drives bit 0, with index 1 clearing the bit and any other index
		/// setting it.
		/// </summary>
		protected int ReturnParam194()
		{
			//'get the raw value & convert to string
            int rawValue = Wizard.GetCachedParameter(portNumber, 194).InternalValue;

			if ((speedcontrolComboBox.SelectedIndex >= 0))
			{
				
				if (Operators.ConditionalCompareObjectEqual(NewLateBinding.LateGet(speedcontrolComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null), MOPINDEX, false))
				{
                    
					if ( savestopComboBox.SelectedIndex == 1)
					{
						rawValue = rawValue & (253);
					}
					else
					{
						rawValue = rawValue | (2);
					}
		
                    if (savepowerdownComboBox.SelectedIndex == 1)
					{
						rawValue = rawValue & (254);
					}
					else
					{
						rawValue = rawValue | (1);
					}
		
				}
			}
			
			return rawValue;
		}
	}
}
