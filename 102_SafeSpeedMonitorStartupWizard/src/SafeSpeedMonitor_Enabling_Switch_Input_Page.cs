using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace SafeSpeedMonitorStartupWizard
{
	/// <summary>
	/// Enabling switch input page (its source was lost; written plainly). The enabling switch is
	/// monitored only in safety modes 5 and 6 (as the Safe Limit Speed page reads them); the page
	/// shows whether the mode chosen on the Safety Mode page uses it.
	/// </summary>
	public class SafeSpeedMonitor_Enabling_Switch_Input_Page : WizardPage
	{
		private const int Param_SafetyMode = 21;

		private Label ESMStateLabel;

		public SafeSpeedMonitor_Enabling_Switch_Input_Page() : base()
		{
			ESMStateLabel = new Label { AutoSize = true, Location = new System.Drawing.Point(16, 16), Name = "ESMStateLabel" };
			Controls.Add(ESMStateLabel);
			PageTitle = "Enabling Switch Input";
		}

		public SafeSpeedMonitor_Enabling_Switch_Input_Page(TreeWizardForm parent) : this()
		{
			portNumber = ((RADrvAPIForm)(SafeSpeedMonitorStartupWizard)parent).PortNumber;
		}

		public override void OnPageShow()
		{
			base.OnPageShow();
			int mode = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue;
			ESMStateLabel.Text = mode == 5 || mode == 6
				? "The enabling switch input is monitored in the chosen safety mode (" + mode + ")."
				: "The chosen safety mode (" + mode + ") does not use the enabling switch input.";
		}
	}
}
