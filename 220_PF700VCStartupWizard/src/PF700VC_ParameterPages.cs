using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF700VCStartupWizard
{
	/// <summary>A parameter list page with a box of rich text (the pages' cautions) above the rows.</summary>
	public class PF700VC_ParameterListPage : ParameterListPage
	{
		protected PF700VC_ParameterListPage(string title) : base(title)
		{
		}

		protected void AddRichText(string rtf, int height)
		{
			RichTextBox box = new RichTextBox { ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = BackColor, Location = new Point(8, nextTop), Size = new Size(520, height) };
			box.Rtf = rtf;
			Controls.Add(box);
			nextTop += height + 8;
		}
	}

	/// <summary>Resets the drive's parameters to their defaults (P197 Reset To Defalts).</summary>
	public class PF700VC_ResetParameters_Page : ResetParametersPage
	{
		public PF700VC_ResetParameters_Page() : base(My.Resources.Resources.ResetTitle, My.Resources.Resources.ResetText, 197)
		{
		}
	}

	/// <summary>Autotune (P61) with the values it measures: IR voltage drop (P62) and flux current
	/// reference (P63). The drive runs the chosen tune at its next start.</summary>
	public class PF700VC_AutoTune_Page : PF700VC_ParameterListPage
	{
		public PF700VC_AutoTune_Page() : base(My.Resources.Resources.AutoTuneTitle)
		{
			AddRichText(My.Resources.PF700VC_AutoTune_Page2.Caution, 60);
			AddRow(My.Resources.Resources.AutotuneText, new ParameterComboBox { Name = "autotuneComboBox" }, 61);
			AddRow(My.Resources.Resources.IRVoltageDropText, new ParameterTextBox { Name = "irvoltagedropTextBox" }, 62);
			AddRow(My.Resources.Resources.FluxCurrentRefText, new ParameterTextBox { Name = "fluxcurrentrefTextBox" }, 63);
		}
	}

	/// <summary>Inertia autotune (P67); the drive measures the load inertia at its next start.</summary>
	public class PF700VC_InertiaAutoTune_Page : PF700VC_ParameterListPage
	{
		public PF700VC_InertiaAutoTune_Page() : base(My.Resources.Resources.InertiaAutoTuneTitle)
		{
			AddRichText(My.Resources.PF700VC_InertiaAutoTune_Page2.CautionText, 60);
			AddRow(My.Resources.Resources.InertiaAutotuneText, new ParameterComboBox { Name = "inertiaComboBox" }, 67);
		}
	}

	/// <summary>Functions of digital inputs 1 to 6 (P361-P366). The direction mode (P190) that the
	/// start and direction inputs rely on is set on the ramp rates page.</summary>
	public class PF700VC_DigitalIn_Page : PF700VC_ParameterListPage
	{
		private readonly PF700VC_RampRates_Page p190Page;

		public PF700VC_DigitalIn_Page(PF700VC_RampRates_Page p190Page) : base(My.Resources.Resources.DigitalInTitle)
		{
			this.p190Page = p190Page;
			Controls.Add(new Label { Name = "p190Label", Text = string.Format(My.Resources.PF700VC_DigitalIn_Page2.P190SetOnPage, p190Page.PageTitle), Location = new Point(8, nextTop), Size = new Size(520, 20) });
			nextTop += 28;
			for (int n = 1; n <= 6; n++)
				AddRow(string.Format(My.Resources.Resources.DigitalInText, n), new ParameterComboBox { Name = "digin" + n + "ComboBox" }, 360 + n);
		}
	}
}
