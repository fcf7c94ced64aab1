using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using Kinetix3_Setup_Wizard.My.Resources;

namespace Kinetix3_Setup_Wizard.Operating_PresetParam_Page
{
    /// <summary>
    /// Ramp settings of the preset velocity operation, shown after the operating parameter page
    /// in that mode only: acceleration (parameters 202-203), deceleration (204-205), both in
    /// hundredths, and the S-curve time (206). An entry is written when its box is left; one
    /// that is no number or lies outside the limits is refused and the box shows the drive's value.
    /// </summary>
    public class OperatingPresetParamPage : WizardPage
    {
        private const int AccelerationAdr = 202;
        private const int DecelerationAdr = 204;
        private const int SCurveTimeAdr = 206;

        private readonly Label Title;
        private readonly TextBox AccelTextBox, DecelTextBox, SCurveTextBox;
        private readonly Label AccelUnit, DecelUnit;

        public OperatingPresetParamPage()
        {
            Title = new Label { Name = "Title", Location = new Point(8, 8), Size = new Size(500, 20), Font = new Font(Font, FontStyle.Bold) };
            Controls.Add(Title);
            AccelTextBox = AddRow(0, Resources.AccelerationText, out AccelUnit);
            DecelTextBox = AddRow(1, Resources.DecelerationText, out DecelUnit);
            Label msUnit;
            SCurveTextBox = AddRow(2, Resources.SCurveTimeText, out msUnit);
            msUnit.Text = Resources.MillisecondText;
            AccelTextBox.Leave += (s, e) => WriteRamp(AccelTextBox, AccelerationAdr);
            DecelTextBox.Leave += (s, e) => WriteRamp(DecelTextBox, DecelerationAdr);
            SCurveTextBox.Leave += (s, e) => WriteSCurve();
            Load += (s, e) => UpdateUIs();
        }

        private TextBox AddRow(int row, string text, out Label unit)
        {
            Controls.Add(new Label { Text = text, Location = new Point(8, 43 + row * 30), Size = new Size(220, 20) });
            TextBox box = new TextBox { Location = new Point(232, 40 + row * 30), Size = new Size(120, 22) };
            Controls.Add(box);
            unit = new Label { Location = new Point(358, 43 + row * 30), Size = new Size(120, 20) };
            Controls.Add(unit);
            return box;
        }

        private K3StartupWizard Wizard3
        {
            get { return (K3StartupWizard)ParentForm; }
        }

        /// <summary>A two-word value: low 16 bits at address, high bits at address + 1.</summary>
        private int ReadDoubleWord(int address)
        {
            int low = Wizard3.ReadEnumParam(address, 0, 0);
            int high = Wizard3.ReadEnumParam(address + 1, 0, 0);
            return (high << 16) | (low & 0xFFFF);
        }

        private void UpdateUIs()
        {
            Title.Text = Resources.OperatParaPresetVelText;
            AccelUnit.Text = Wizard3.ScaleUnitManager.AclUnit;
            DecelUnit.Text = Wizard3.ScaleUnitManager.AclUnit;
            AccelTextBox.Text = (ReadDoubleWord(AccelerationAdr) / 100.0).ToString("0.00");
            DecelTextBox.Text = (ReadDoubleWord(DecelerationAdr) / 100.0).ToString("0.00");
            SCurveTextBox.Text = Wizard3.ReadEnumParam(SCurveTimeAdr, 0, 0).ToString();
        }

        private void WriteRamp(TextBox box, int address)
        {
            double value;
            if (!double.TryParse(box.Text, out value) || value <= 0 || value > 100000)
            {
                MessageBox.Show(Resources.PresetErrorText, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                UpdateUIs();
                return;
            }
            Wizard3.WriteFloatParam(box.Text, address, 2, 100, 1);
            UpdateUIs();
        }

        private void WriteSCurve()
        {
            int value;
            if (!int.TryParse(SCurveTextBox.Text, out value) || value < 0 || value > 1000)
            {
                MessageBox.Show(Resources.PresetErrorText, Resources.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                UpdateUIs();
                return;
            }
            Wizard3.WriteSingleParaValue(value, SCurveTimeAdr);
        }
    }
}
