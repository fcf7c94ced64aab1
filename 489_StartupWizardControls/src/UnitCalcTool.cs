using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace StartupWizardControls
{
    /// <summary>
    /// Works out the position counts per user unit (P1215 Counts Per Unit) from the feedback
    /// device's resolution (the encoder's pulses per revolution, four counts each), the gearing
    /// between motor and load, and the user units per load revolution. OK puts the result in the
    /// tool's own cache, from which the page that opened it takes it.
    /// </summary>
    public class UnitCalcTool : RADrvAPIForm
    {
        /// <summary>The drive's Counts Per Unit parameter.</summary>
        public const int CountsPerUnitNumber = 1215;

        private readonly ParameterID resolutionID;
        private readonly TextBox resolutionBox = new TextBox { ReadOnly = true, Location = new Point(220, 10), Size = new Size(120, 22) };
        private readonly TextBox motorRevsBox = new TextBox { Text = "1", Location = new Point(220, 38), Size = new Size(120, 22) };
        private readonly TextBox loadRevsBox = new TextBox { Text = "1", Location = new Point(220, 66), Size = new Size(120, 22) };
        private readonly TextBox unitsBox = new TextBox { Text = "1", Location = new Point(220, 94), Size = new Size(120, 22) };
        private readonly TextBox resultBox = new TextBox { ReadOnly = true, Location = new Point(220, 130), Size = new Size(120, 22) };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(184, 166), Size = new Size(75, 24) };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(266, 166), Size = new Size(75, 24) };

        public UnitCalcTool(DeviceAccess da, TreeWizardForm wizard, ParameterID resolution)
            : base(da)
        {
            resolutionID = resolution;
            Text = "Counts Per Unit";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(350, 200);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            string[] labels = { "Feedback resolution (PPR)", "Motor revolutions", "Load revolutions", "User units per load revolution", "Counts per unit" };
            int[] tops = { 12, 40, 68, 96, 132 };
            for (int i = 0; i < labels.Length; i++) Controls.Add(new Label { Text = labels[i], Location = new Point(8, tops[i]), Size = new Size(210, 20) });
            Controls.AddRange(new Control[] { resolutionBox, motorRevsBox, loadRevsBox, unitsBox, resultBox, okButton, cancelButton });
            foreach (TextBox box in new[] { motorRevsBox, loadRevsBox, unitsBox }) box.TextChanged += (s, e) => Calculate();
            if (wizard != null) PortNumber = wizard.PortNumber;
            CachedParameter ppr = GetCachedParameter(resolution);
            resolutionBox.Text = ppr.pi.Exists_Valid ? ppr.Value : "";
            Calculate();
        }

        /// <summary>The counts per user unit, or NaN while an entry is no positive number.</summary>
        public double CountsPerUnit
        {
            get
            {
                double ppr, motor, load, units;
                if (!Positive(resolutionBox.Text, out ppr) || !Positive(motorRevsBox.Text, out motor) || !Positive(loadRevsBox.Text, out load) || !Positive(unitsBox.Text, out units))
                    return double.NaN;
                return ppr * 4 * motor / load / units;
            }
        }

        private static bool Positive(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) && value > 0;
        }

        private void Calculate()
        {
            double counts = CountsPerUnit;
            resultBox.Text = double.IsNaN(counts) ? "" : Math.Round(counts).ToString(CultureInfo.CurrentCulture);
            okButton.Enabled = !double.IsNaN(counts) && GetCachedParameter(PortNumber, CountsPerUnitNumber).IsLegal((int)Math.Round(counts));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
                GetCachedParameter(PortNumber, CountsPerUnitNumber).SetInternalValue((int)Math.Round(CountsPerUnit));
            base.OnFormClosing(e);
        }
    }
}
