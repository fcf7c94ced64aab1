/*
 * Enables or disables the page's DC brake and regen power limit controls based on the current
 * selections. Changing the stop mode combo box runs StopModeChoice, which reads the selected
 * item's EnumValue late-bound and toggles the brake level and brake time boxes along with their
 * labels. Each time the page becomes visible, cached parameter 53 decides whether the regen power
 * limit box is enabled, but only when that box is shown.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace PF70ECStartupWizard
{
	public partial class PF70_PF70EC_StopBrakeModes_Page : RADrvWizardControls.WizardPage
    {
		#region Event Handlers

		protected virtual void stopmodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.StopModeChoice();
		}

		protected void StopModeChoice()
		{
			// With no selection (index -1), nothing changes, so every control keeps its current
			// enabled state.
			if (!(this.stopmodeComboBox.SelectedIndex < 0))
			{
				object enumValue = NewLateBinding.LateGet(this.stopmodeComboBox.SelectedItem, null, "EnumValue", new object[0], null, null, null);
				// Values outside 0 to 3 also leave every control as it is; for example, an
				// EnumValue of 5 changes nothing.
				if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectGreaterEqual(enumValue, 0, false), Operators.CompareObjectLessEqual(enumValue, 3, false))))
				{
					if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(enumValue, 2, false), Operators.CompareObjectEqual(enumValue, 3, false))))
					{
						this.dcbrakelevelTextBox.Enabled = true;
						this.dcbrakelevelLabel.Enabled = true;
						this.dcbrakelevelLabel2.Enabled = true;
						// Within modes 2 and 3, the brake time box and its labels are enabled only
						// when SelectedEnum is 3.
						if (this.stopmodeComboBox.SelectedEnum == 3)
						{
							this.dcbraketimeTextBox.Enabled = true;
							this.dcbraketimeLabel.Enabled = true;
							this.dcbraketimeLabel2.Enabled = true;
						}
						else
						{
							this.dcbraketimeTextBox.Enabled = false;
							this.dcbraketimeLabel.Enabled = false;
							this.dcbraketimeLabel2.Enabled = false;
						}
					}
					else
					{
						this.dcbrakelevelTextBox.Enabled = false;
						this.dcbrakelevelLabel.Enabled = false;
						this.dcbrakelevelLabel2.Enabled = false;
						this.dcbraketimeTextBox.Enabled = false;
						this.dcbraketimeLabel.Enabled = false;
						this.dcbraketimeLabel2.Enabled = false;
					}
				}
			}

		}

		private void PF70_PF70ECStopBrakeModes_Page_VisibleChanged(object sender, EventArgs e)
		{
			// Enable/disable power limit box for PF70
			if (this.Visible)
			{
				if (this.Wizard.GetCachedParameter(portNumber, 53).pi.nValue == 4)
				{
					// OnLoad hides this box for some family codes, and this check leaves those
					// hidden controls alone.
					if (this.regenPowerLimitTextBox.Visible)
					{
						this.regenPowerLimitTextBox.Enabled = true;
						this.regenPowerLimitLabel.Enabled = true;
						this.regenPowerLimitLabel2.Enabled = true;
					}
				}
				else
				{
					if (this.regenPowerLimitTextBox.Visible)
					{
						this.regenPowerLimitTextBox.Enabled = false;
						this.regenPowerLimitLabel.Enabled = false;
						this.regenPowerLimitLabel2.Enabled = false;
					}
				}
			}
		}
		public PF70_PF70EC_StopBrakeModes_Page()
		{
			this.VisibleChanged += PF70_PF70ECStopBrakeModes_Page_VisibleChanged;
			InitializeComponent();
		}

        #endregion
	}
}
