using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF700VCStartupWizard
{
	/// <summary>
	/// Page that shows one row per parameter: a label and the parameter control. The pages of
	/// this wizard that were not kept with it are built on it.
	/// </summary>
	public class PF700VC_ParameterListPage : WizardPage
	{
		private int rows;
		protected int nextTop = 40;

		protected PF700VC_ParameterListPage(string title)
		{
			PageTitle = title;
			Controls.Add(new Label { Name = "titleLabel", Text = title, Location = new Point(8, 8), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
		}

		/// <summary>A box of rich text (the pages' cautions), above the rows.</summary>
		protected void AddRichText(string rtf, int height)
		{
			RichTextBox box = new RichTextBox { ReadOnly = true, BorderStyle = BorderStyle.None, BackColor = BackColor, Location = new Point(8, nextTop), Size = new Size(520, height) };
			box.Rtf = rtf;
			Controls.Add(box);
			nextTop += height + 8;
		}

		protected Control AddRow(string label, Control parameterControl, int parameterNumber)
		{
			int top = nextTop + rows++ * 30;
			Controls.Add(new Label { Text = label, Location = new Point(8, top + 3), Size = new Size(200, 20) });
			((IParameterControl)parameterControl).ParameterNumber = parameterNumber;
			parameterControl.Location = new Point(210, top);
			parameterControl.Width = 200;
			Controls.Add(parameterControl);
			return parameterControl;
		}

		protected override void OnLoad(EventArgs e)
		{
			// The parameter controls follow the port of the drive that the wizard configures.
			foreach (IParameterControl pc in GetParameterControlsInControl(this)) pc.PortNumber = portNumber;
			base.OnLoad(e);
		}
	}

	/// <summary>Resets the drive's parameters to their defaults (P197 Reset To Defalts).</summary>
	public class PF700VC_ResetParameters_Page : PF700VC_ParameterListPage
	{
		private TreeWizardForm parentForm;

		public PF700VC_ResetParameters_Page() : base(My.Resources.Resources.ResetTitle)
		{
			AddRow(My.Resources.Resources.ResetText, new ParameterComboBox { Name = "resetComboBox" }, 197);
		}

		public void SetParent(ref TreeWizardForm wizardForm)
		{
			parentForm = wizardForm;
		}

		/// <summary>A reset is written with the other changes; once the drive took it, every page
		/// reads the drive again.</summary>
		public override WriteResult ApplyChanges()
		{
			WriteResult result = base.ApplyChanges();
			if (result.WriteCount > 0 && !result.HasMajorErrors && parentForm != null)
			{
				foreach (WizardPage page in parentForm.Pages)
					foreach (IParameterControl pc in page.GetParameterControlsInControl(page))
						if (pc.CachedParameter != null) pc.CachedParameter.Refresh();
				parentForm.RefreshPages();
			}
			return result;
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
