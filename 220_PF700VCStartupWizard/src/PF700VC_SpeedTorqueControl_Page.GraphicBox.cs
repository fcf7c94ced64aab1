/*
 * Repaints the page's signal diagram so that the analog input chosen in the speed control combo
 * box, and its voltage or current signal type, show in ACTIVECOLOR. The other labels and bars show
 * in INACTIVECOLOR or the default control color. Which bars light up also depends on the drive's
 * family code and product version, read from the device on each repaint. Two combo box handlers
 * copy their new values into cached drive parameters 194 and 321 once the page has loaded, then
 * recheck whether the page is legal. Three delegate types are declared for reading the speed
 * control selection and setting label text.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF700VCStartupWizard
{
    public partial class PF700VC_SpeedTorqueControl_Page : WizardPage
    {
		/// <summary>
		/// Does nothing when no speed control item is selected (SelectedIndex -1), so the previous
		/// colors stay. Otherwise each branch sets the labels and bars of both analog inputs, so
		/// the result does not depend on what was painted before. The exception is a selected
		/// EnumValue that matches neither ANALOG1INDEX nor ANALOG2INDEX: the device is still
		/// queried, but nothing is repainted.
		/// </summary>
		protected void UpdateGraphicBox()
        {
			int builddigit = 0;
			String buildletter = "0";
			int builddevcode;
            int builddversion;

			if (speedcontrolComboBox.SelectedIndex >= 0)
            {
                // Only the version and family code are used below, in the repeated device test.
                // Family codes 103, 104, 105, 106 or 111, or a version of 4 or more, pass it. For
                // example, family 110 at version 3 fails, while family 110 at version 4 passes.
                DeviceAccessObj.GetProductRev(base.portNumber, out builddversion, out builddigit, out buildletter);
                DeviceAccessObj.GetFamilyCode(portNumber, out builddevcode);

				// EnumValue is read by late binding through Interaction.CallByName, so the
				// selected item only needs a readable property with that name; if the property is
				// missing, the call fails at run time rather than at compile time.
				if (Convert.ToInt32(Interaction.CallByName(((ComboBox)speedcontrolComboBox).SelectedItem, "EnumValue", CallType.Get)) == ANALOG1INDEX)
				{
					analog2textvoltsminus.ForeColor = INACTIVECOLOR;
					analog2textvoltsplus.ForeColor = INACTIVECOLOR;
					// On passing devices the current labels of both inputs take
					// SystemColors.Control, the default control background color, instead of
					// INACTIVECOLOR.
					if (builddevcode == 104 | builddevcode == 105 | builddevcode == 106 | builddevcode == 103 | builddevcode == 111 | builddversion >= 4)
					{
						analog1textcurrentminus.ForeColor = System.Drawing.SystemColors.Control;
						analog1textcurrentplus.ForeColor = System.Drawing.SystemColors.Control;
						analog2textcurrentminus.ForeColor = System.Drawing.SystemColors.Control;
						analog2textcurrentplus.ForeColor = System.Drawing.SystemColors.Control;
					}
					else
					{
						analog1textcurrentminus.ForeColor = INACTIVECOLOR;
						analog1textcurrentplus.ForeColor = INACTIVECOLOR;
						analog2textcurrentminus.ForeColor = INACTIVECOLOR;
						analog2textcurrentplus.ForeColor = INACTIVECOLOR;
					}
					// Input 2's bars 5 to 8 are shown inactive whenever input 1 is the speed
					// source, and the 7_8 connector bar takes the default control color.
					number5text.ForeColor = INACTIVECOLOR;
					number5bar.BackColor = INACTIVECOLOR;
					number6text.ForeColor = INACTIVECOLOR;
					number6bar.BackColor = INACTIVECOLOR;
					number7text.ForeColor = INACTIVECOLOR;
					number7bar.BackColor = INACTIVECOLOR;
					number8text.ForeColor = INACTIVECOLOR;
					number8bar.BackColor = INACTIVECOLOR;
					number7_8bar.BackColor = System.Drawing.SystemColors.Control;
					if (signaltype1ComboBox.SelectedIndex == 0) //If Signal type is Voltage
					{
						analog1textvoltsminus.ForeColor = ACTIVECOLOR; //Paint Voltage (+)/(-) Active Color
						analog1textvoltsplus.ForeColor = ACTIVECOLOR;
						//Paint the number 1 and 2 bars and label Active Color
						number1text.ForeColor = ACTIVECOLOR;
						number1bar.BackColor = ACTIVECOLOR;
						number2text.ForeColor = ACTIVECOLOR;
						number2bar.BackColor = ACTIVECOLOR;
						//Paint the number 3 and 4 bars and label Inactive Color
						number3text.ForeColor = INACTIVECOLOR;
						number3bar.BackColor = INACTIVECOLOR;
						number4text.ForeColor = INACTIVECOLOR;
						number4bar.BackColor = INACTIVECOLOR;
						number3_4bar.BackColor = System.Drawing.SystemColors.Control;
					}
					else
					{
						// On a passing device, a non-voltage signal type lights all of bars 1 to 4
						// and the 3_4 connector, together with the voltage labels, instead of
						// switching to the current labels.
						if (builddevcode == 104 | builddevcode == 105 | builddevcode == 106 | builddevcode == 103 | builddevcode == 111 | builddversion >= 4)
						{
							analog1textvoltsminus.ForeColor = ACTIVECOLOR; //Paint Voltage (+)/(-) Active Color
							analog1textvoltsplus.ForeColor = ACTIVECOLOR;
							//Paint the number 1 and 2 bars and label Active Color
							number1text.ForeColor = ACTIVECOLOR;
							number1bar.BackColor = ACTIVECOLOR;
							number2text.ForeColor = ACTIVECOLOR;
							number2bar.BackColor = ACTIVECOLOR;
							//Paint the number 3 and 4 bars and label Active Color
							number3text.ForeColor = ACTIVECOLOR;
							number3bar.BackColor = ACTIVECOLOR;
							number4text.ForeColor = ACTIVECOLOR;
							number4bar.BackColor = ACTIVECOLOR;
							number3_4bar.BackColor = ACTIVECOLOR;
						}
						else
						{
							analog1textvoltsminus.ForeColor = INACTIVECOLOR;
							analog1textvoltsplus.ForeColor = INACTIVECOLOR;
							// This overrides the INACTIVECOLOR set on the input 1 current labels
							// above, so that earlier assignment must stay before this one.
							analog1textcurrentminus.ForeColor = ACTIVECOLOR;
							analog1textcurrentplus.ForeColor = ACTIVECOLOR;

							number1text.ForeColor = INACTIVECOLOR;
							number1bar.BackColor = INACTIVECOLOR;
							number2text.ForeColor = INACTIVECOLOR;
							number2bar.BackColor = INACTIVECOLOR;
							number3text.ForeColor = ACTIVECOLOR;
							number3bar.BackColor = ACTIVECOLOR;
							number4text.ForeColor = ACTIVECOLOR;
							number4bar.BackColor = ACTIVECOLOR;
							number3_4bar.BackColor = System.Drawing.SystemColors.Control;
						}
					}
				}
				else if (Convert.ToInt32(Interaction.CallByName(((ComboBox)speedcontrolComboBox).SelectedItem, "EnumValue", CallType.Get)) == ANALOG2INDEX)
				{
					// Mirrors the input 1 branch: input 1's labels and bars 1 to 4 go inactive,
					// and input 2's signal type then decides how bars 5 to 8 are colored.
					analog1textvoltsminus.ForeColor = INACTIVECOLOR;
					analog1textvoltsplus.ForeColor = INACTIVECOLOR;
					if (builddevcode == 104 | builddevcode == 105 | builddevcode == 106 | builddevcode == 103 | builddevcode == 111 | builddversion >= 4)
					{
						analog1textcurrentminus.ForeColor = System.Drawing.SystemColors.Control;
						analog1textcurrentplus.ForeColor = System.Drawing.SystemColors.Control;
						analog2textcurrentminus.ForeColor = System.Drawing.SystemColors.Control;
						analog2textcurrentplus.ForeColor = System.Drawing.SystemColors.Control;
					}
					else
					{
					analog1textcurrentminus.ForeColor = INACTIVECOLOR;
					analog1textcurrentplus.ForeColor = INACTIVECOLOR;
					analog2textcurrentminus.ForeColor = INACTIVECOLOR;
					analog2textcurrentplus.ForeColor = INACTIVECOLOR;
					}
					//Paint the number 1 and 2 bars and label Inactive Color
					number1text.ForeColor = INACTIVECOLOR;
					number1bar.BackColor = INACTIVECOLOR;
					number2text.ForeColor = INACTIVECOLOR;
					number2bar.BackColor = INACTIVECOLOR;
					//Paint the number 3 and 4 bars and label Inactive Color
					number3text.ForeColor = INACTIVECOLOR;
					number3bar.BackColor = INACTIVECOLOR;
					number4text.ForeColor = INACTIVECOLOR;
					number4bar.BackColor = INACTIVECOLOR;
					number3_4bar.BackColor = System.Drawing.SystemColors.Control;
					if (signaltype2ComboBox.SelectedIndex == 0) //If Signal type is Voltage
					{
						analog2textvoltsminus.ForeColor = ACTIVECOLOR;
						analog2textvoltsplus.ForeColor = ACTIVECOLOR;
						//Paint the number 5 and 6 bars and label Active Color
						number5text.ForeColor = ACTIVECOLOR;
						number5bar.BackColor = ACTIVECOLOR;
						number6text.ForeColor = ACTIVECOLOR;
						number6bar.BackColor = ACTIVECOLOR;
						//Paint the number 7 and 8 bars and label Inactive Color
						number7text.ForeColor = INACTIVECOLOR;
						number7bar.BackColor = INACTIVECOLOR;
						number8text.ForeColor = INACTIVECOLOR;
						number8bar.BackColor = INACTIVECOLOR;
						number7_8bar.BackColor = System.Drawing.SystemColors.Control;
					}
					else
					{
						// Repeats the color already set above, so the 3_4 connector keeps the
						// default control color in this branch.
						number3_4bar.BackColor = System.Drawing.SystemColors.Control;
						// On a passing device, a non-voltage signal type lights all of bars 5 to 8
						// and the 7_8 connector with the voltage labels, and the current labels
						// take the default control color.
						if (builddevcode == 104 | builddevcode == 105 | builddevcode == 106 | builddevcode == 103 | builddevcode == 111 | builddversion >= 4)
						{
							analog2textvoltsminus.ForeColor = ACTIVECOLOR;
							analog2textvoltsplus.ForeColor = ACTIVECOLOR;
							analog2textcurrentminus.ForeColor = System.Drawing.SystemColors.Control;
							analog2textcurrentplus.ForeColor = System.Drawing.SystemColors.Control;
							//Paint the number 5 and 6 bars and label Active Color
							number5text.ForeColor = ACTIVECOLOR;
							number5bar.BackColor = ACTIVECOLOR;
							number6text.ForeColor = ACTIVECOLOR;
							number6bar.BackColor = ACTIVECOLOR;
							//Paint the number 7 and 8 bars and label Active Color
							number7text.ForeColor = ACTIVECOLOR;
							number7bar.BackColor = ACTIVECOLOR;
							number8text.ForeColor = ACTIVECOLOR;
							number8bar.BackColor = ACTIVECOLOR;
							number7_8bar.BackColor = ACTIVECOLOR;
						}
						else
						{
							analog2textvoltsminus.ForeColor = INACTIVECOLOR;
							analog2textvoltsplus.ForeColor = INACTIVECOLOR;
							// This overrides the INACTIVECOLOR set on the input 2 current labels
							// earlier in this branch, so that earlier assignment must run first.
							analog2textcurrentminus.ForeColor = ACTIVECOLOR;
							analog2textcurrentplus.ForeColor = ACTIVECOLOR;

							number5text.ForeColor = INACTIVECOLOR;
							number5bar.BackColor = INACTIVECOLOR;
							number6text.ForeColor = INACTIVECOLOR;
							number6bar.BackColor = INACTIVECOLOR;
							number7text.ForeColor = ACTIVECOLOR;
							number7bar.BackColor = ACTIVECOLOR;
							number8text.ForeColor = ACTIVECOLOR;
							number8bar.BackColor = ACTIVECOLOR;
							number7_8bar.BackColor = System.Drawing.SystemColors.Control;
						}
					}
				}
			}
		}

        /// <summary>
        /// Only changes made after the page has loaded mark it dirty and write ReturnParam194()
        /// into the cached parameter 194 for this port, so selections made while the page loads are
        /// not recorded. IsPageLegal runs in both cases.
        /// </summary>
        protected void savepowerdownComboBox_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			if (WizardPageLoaded == true)
			{
				Dirty = true;
				((RADrvWizardControls.RADrvAPIForm) Wizard).GetCachedParameter(portNumber, 194).SetInternalValue(ReturnParam194());
			}
                 IsPageLegal();
		}

		/// <summary>
		/// Follows the same pattern as the handler above, for cached parameter 321 and
		/// ReturnParam321().
		/// </summary>
		protected void squarerootComboBox_SelectedIndexChanged(Object sender, System.EventArgs e)
		{
			if (WizardPageLoaded == true)
			{
				Dirty = true;
				((RADrvWizardControls.RADrvAPIForm) Wizard).GetCachedParameter(portNumber, 321).SetInternalValue(ReturnParam321());
			}
                 IsPageLegal();
		}

        /// <summary>
        /// These delegate signatures match a read of the speed control combo box's selected index
        /// and of its selected item.
        /// </summary>
        protected delegate int GetSpeedControlComboBox_SelIndex_Del();
        protected delegate object GetSpeedControlComboBox_SelItem_Del();
        /// <summary>
        /// Both the label and the text are passed by ref, so a target method may replace either
        /// one.
        /// </summary>
        protected delegate void SetLabelText_Del(ref Label label, ref string Text);
    }
}
