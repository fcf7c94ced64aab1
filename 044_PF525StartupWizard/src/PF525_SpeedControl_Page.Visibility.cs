using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using RADrvWizardControls;
using System.Drawing.Design;
using System.Windows.Forms;
namespace PF525StartupWizard
{
	public partial class PF525_SpeedControl_Page : WizardPage
	{
		
		public object doAnySpeedRefsHaveThisValue(int val)
		{
			bool result;
			
			result = false;
			if (cmbSpeedReference.SelectedEnum == val | cmbSpeedReference2.SelectedEnum == val | cmbSpeedReference3.SelectedEnum == val)
			{
				result = true;
			}
			return result;
		}
		
		public void ClearVisible()
		{
			checked
			{
				pnlDrivePot.Visible = false;
				pnlInternalFreq.Visible = false;
				pnlEtherNetIP.Visible = false;
				pnlNetworkOption.Visible = false;
				pnlSerialDSI.Visible = false;
				pnlAnalogVContainer.Visible = false;
				pnlAnalogAContainer.Visible = false;
				pnlPresetFreqs.Visible = false;
				pnlPresetFreqs.Enabled = false;
				pnlExternalFreq.Visible = false;
				pnlAnalogMult.Visible = false;
				pnlPID1.Visible = false;
				pnlPID2.Visible = false;
				pnlMOP.Visible = false;
				pnlPulse.Visible = false;
				pnlEncoder.Visible = false;
				pnlPositioning.Visible = false;
				pnlDeviceLogix.Visible = false;
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(DRIVEPOT))))
				{
					pnlDrivePot.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(INTERNALFREQ))))
				{
					pnlInternalFreq.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(ETHERNETIP))))
				{
					pnlEtherNetIP.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(NETWORKOPTION))))
				{
					pnlNetworkOption.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(SERIALDSI))))
				{
					pnlSerialDSI.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(VOLTSINPUT))))
				{
					pnlAnalogVContainer.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(AMPSINPUT))))
				{
					pnlAnalogAContainer.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(PRESETFREQ))))
				{
					pnlPresetFreqs.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(EXTERNALFREQ))))
				{
					pnlExternalFreq.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(ANALOGMULT))))
				{
					pnlAnalogMult.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(PID1))))
				{
					pnlPID1.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(PID2))))
				{
					pnlPID2.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(MOP))))
				{
					pnlMOP.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(PULSE))))
				{
					pnlPulse.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(ENCODER))))
				{
					pnlEncoder.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(POSITION))))
				{
					pnlPositioning.Enabled = false;
				}
				
				if (Conversions.ToBoolean(Operators.NotObject(doAnySpeedRefsHaveThisValue(DRIVEPOT))))
				{
					pnlDeviceLogix.Enabled = false;
				}
			}
		}
		
		protected void ModifyVisible(ref ParameterComboBox theCB)
		{
			 checked
			 {
			ClearVisible();
			
			if (theCB.SelectedIndex >= 0)
			{
				object selectedEnum = NewLateBinding.LateGet(((ComboBox) theCB).SelectedItem, null, "EnumValue", new object[0], null, null, null);
				
				if (Operators.ConditionalCompareObjectEqual(selectedEnum, DRIVEPOT, false))
				{
					pnlDrivePot.Visible = true;
					pnlDrivePot.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, INTERNALFREQ, false))
				{
					pnlInternalFreq.Visible = true;
					pnlInternalFreq.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, ETHERNETIP, false))
				{
					pnlEtherNetIP.Visible = true;
					pnlEtherNetIP.Enabled = true;
				}
				
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, NETWORKOPTION, false))
				{
					pnlNetworkOption.Visible = true;
					pnlNetworkOption.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, SERIALDSI, false))
				{
					pnlSerialDSI.Visible = true;
					pnlSerialDSI.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, VOLTSINPUT, false))
				{
					pnlAnalogVContainer.Visible = true;
					pnlAnalogVContainer.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, AMPSINPUT, false))
				{
					pnlAnalogAContainer.Visible = true;
					pnlAnalogAContainer.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, PRESETFREQ, false))
				{
					pnlPresetFreqs.Visible = true;
					pnlPresetFreqs.Enabled = true;
				}
				
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, EXTERNALFREQ, false))
				{
					pnlExternalFreq.Visible = true;
					pnlExternalFreq.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, ANALOGMULT, false))
				{
					pnlAnalogMult.Visible = true;
					pnlAnalogMult.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, PID1, false))
				{
					pnlPID1.Visible = true;
					pnlPID1.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, PID2, false))
				{
					pnlPID2.Visible = true;
					pnlPID2.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, MOP, false))
				{
					pnlMOP.Visible = true;
					pnlMOP.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, PULSE, false))
				{
					pnlPulse.Visible = true;
					pnlPulse.Enabled = true;
				}
				
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, ENCODER, false))
				{
					pnlEncoder.Visible = true;
					pnlEncoder.Enabled = true;
				}
				else if (Operators.ConditionalCompareObjectEqual(selectedEnum, POSITION, false))
				{
					pnlPositioning.Visible = true;
					pnlPositioning.Enabled = true;
				}
				
			}
			
			IsPageLegal();
			
			 }
		}
		
		private void TabControl1_SelectedIndexChanged(Object sender, EventArgs e)
		{
			
						pnlSpeedRef1.Visible = false;
						pnlSpeedRef2.Visible = false;
						pnlSpeedRef3.Visible = false;
			ParameterComboBox theCB;
			if (TabControl1.SelectedIndex == 0)
			{
				theCB = cmbSpeedReference;
			    ModifyVisible(ref theCB);
				pnlSpeedRef1.Visible = true;
			}
			else if (TabControl1.SelectedIndex == 1)
			{
				theCB = cmbSpeedReference2;
				ModifyVisible(ref theCB);
				pnlSpeedRef2.Visible = true;
			}
			else if (TabControl1.SelectedIndex == 2)
			{
				theCB = cmbSpeedReference3;
				ModifyVisible(ref theCB);
				pnlSpeedRef3.Visible = true;
			}
		}
		
		private void cmbSpeedReference_SelectedIndexChanged(Object sender, EventArgs e)
		{

			ParameterComboBox theCB = (ParameterComboBox)sender;
			
			ModifyVisible(ref theCB);
			
			if (theCB.SDKForm.WizardErrorProvider != null)
			{
				ParameterComboBox box = cmbSpeedReference;
				checkDuplicate(ref box);
				box = cmbSpeedReference2;
				checkDuplicate(ref box);
				box = cmbSpeedReference3;
				checkDuplicate(ref box);
			}
		}
		
		public void checkDuplicate(ref ParameterComboBox theCB)
		{
			bool found = false;
			
			if (cmbSpeedReference.SDKForm.WizardErrorProvider != null)
			{
				ParameterComboBox other;
				
				if (!found)
				{
					other = cmbSpeedReference;
					found = Conversions.ToBoolean(isSameValue(ref theCB, ref other));
				}
				if (!found)
				{
					other = cmbSpeedReference2;
					found = Conversions.ToBoolean(isSameValue(ref theCB, ref other));
				}
				if (!found)
				{
					other = cmbSpeedReference3;
					found = Conversions.ToBoolean(isSameValue(ref theCB, ref other));
				}
			}
			
			if (found)
			{
				theCB.SDKForm.WizardErrorProvider.SetError(CBToLabelDictionary[theCB], global::PF525StartupWizard.My.Resources.PF525_SpeedControl_Page2.Duplicate);
			}
			else
			{
				theCB.SDKForm.WizardErrorProvider.SetError(CBToLabelDictionary[theCB], "");
			}
		}
		
		public object isSameValue(ref ParameterComboBox box1, ref ParameterComboBox box2)
		{
			bool result = false;
			if (!ReferenceEquals(box1, box2) && box1.SelectedEnum == box2.SelectedEnum)
			{
				result = true;
			}
			return result;
		}
		
		private void cmbPID2TrimSel_SelectedValueChanged(System.Object sender, System.EventArgs e)
		{
			bool enabled = ((RADrvAPIForm)Wizard).GetCachedParameter(cmbPID2TrimSel.ParameterID).pi.nValue != 0;
			
			txtPID2TrimHi.Enabled = enabled;
			txtPID2TrimLo.Enabled = enabled;
			lblPID2TrimHi.Enabled = enabled;
			lblPID2TrimLo.Enabled = enabled;
			lblPID2TrimHi2.Enabled = enabled;
			lblPID2TrimLo2.Enabled = enabled;
		}
		
		private void cmbPIDTrimSel_SelectedValueChanged(System.Object sender, System.EventArgs e)
		{
			bool enabled = ((RADrvAPIForm)Wizard).GetCachedParameter(cmbPIDTrimSel.ParameterID).pi.nValue != 0;
			
			txtPIDTrimHi.Enabled = enabled;
			txtPIDTrimLo.Enabled = enabled;
			lblPIDTrimHi.Enabled = enabled;
			lblPIDTrimLo.Enabled = enabled;
			lblPIDTrimHi2.Enabled = enabled;
			lblPIDTrimLo2.Enabled = enabled;
		}
		
		protected delegate int GetSpeedControlComboBox_SelIndex_Del();
		protected delegate object GetSpeedControlComboBox_SelItem_Del();
		protected delegate void SetLabelText_Del(ref Label label, ref string Text);
		
	} //END CLASS
} //END NAMESPACE
