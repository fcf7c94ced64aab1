using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;

// The speed control, digital input and analog output pages: their files are not in the tree.
// Written plainly: one row per parameter (the drive's name, a box, the drive's units). The
// parameter numbers are chosen.
namespace PFDCStartupWizard
{
	/// <summary>A page of parameter rows: each row shows the drive's name of the parameter, its
	/// box (a list for a parameter with choices) and its units.</summary>
	public class PFDC_ParameterRows_Page : PFDC_WizardPage
	{
		private int nextRow = 40;

		protected PFDC_ParameterRows_Page(string title)
		{
			PageTitle = title;
			Controls.Add(new Label { Name = "titleLabel", Text = title, Location = new Point(8, 8), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
		}

		/// <summary>Adds a row for parameter <paramref name="number"/> on port 0.</summary>
		protected void AddRow(int number, bool choices)
		{
			Control box = choices
				? (Control)new ParameterComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ParameterNumber = number }
				: new PFDC_ParameterTextBox { ParameterNumber = number };
			box.Name = "P" + number + "Box";
			box.Location = new Point(230, nextRow);
			box.Size = new Size(180, 22);
			Controls.Add(new Label { Name = "P" + number + "Label", Location = new Point(8, nextRow + 3), Size = new Size(215, 20) });
			Controls.Add(box);
			Controls.Add(new Label { Name = "P" + number + "UnitsLabel", Location = new Point(415, nextRow + 3), Size = new Size(80, 20) });
			nextRow += 30;
		}

		/// <summary>Labels each row with the drive's name and units of its parameter.</summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			foreach (IParameterControl pc in GetParameterControlsInControl(this))
			{
				CachedParameter cp = pc.CachedParameter;
				if (cp == null) continue;
				Controls["P" + cp.ParameterID.Number + "Label"].Text = cp.pi.strName;
				Controls["P" + cp.ParameterID.Number + "UnitsLabel"].Text = cp.pi.strUnit;
			}
		}
	}
}

namespace PFDCStartupWizard.PFDC_SpeedControl_Page
{
	/// <summary>The speed reference and the speed limits (P44 reference, P3/P5 limits).</summary>
	public class PFDC_SpeedControl_Page : PFDC_ParameterRows_Page
	{
		public PFDC_SpeedControl_Page() : base("Speed Control")
		{
			AddRow(44, true);
			AddRow(3, false);
			AddRow(5, false);
		}
	}
}

namespace PFDCStartupWizard.PFDC_DigitalIn_Page
{
	/// <summary>The function of each digital input (P133-P138).</summary>
	public class PFDC_DigitalIn_Page : PFDC_ParameterRows_Page
	{
		public PFDC_DigitalIn_Page() : base("Digital Inputs")
		{
			for (int number = 133; number <= 138; number++) AddRow(number, true);
		}
	}
}

namespace PFDCStartupWizard.PFDC_AnalogOut_Page
{
	/// <summary>What each analog output shows and its scale (P66/P67 selection, P62/P63
	/// scale).</summary>
	public class PFDC_AnalogOut_Page : PFDC_ParameterRows_Page
	{
		public PFDC_AnalogOut_Page() : base("Analog Outputs")
		{
			AddRow(66, true);
			AddRow(62, false);
			AddRow(67, true);
			AddRow(63, false);
		}
	}
}
