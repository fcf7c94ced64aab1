using System;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF755_PCAMWizard.PF755_YAxisScalingPage
{
    /// <summary>
    /// The cam's slave (Y) axis: its span (P1398), whether and by what it is scaled (P1399,
    /// P1400), and the velocity scale and cam velocity (P1401, P1402). Each frame carries the
    /// parameter's explanation as an information icon, as the axis page does.
    /// </summary>
    public class PF755_YAxisScaling_Page : WizardPage
    {
        private Label TitleLabel;
        private ParameterDescUnits SpanYAxisDescUnits, EnableYScaleSelectDescUnits, YScaleDescUnits, VelocityScaleSelectDescUnits, CamVelocityDescUnits;
        private ParameterIndirectControl EnableYScaleSelectIC, VelocityScaleSelectIC;
        private ParameterTextBox SpanYAxisTextBox, YScaleTextBox, CamVelocityTextBox;

        public PF755_YAxisScaling_Page()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode)
                return;
            SetToolTips();
        }

        /// <summary>Information icons would blink like errors: not while this page shows.</summary>
        public override void OnPageShow()
        {
            base.OnPageShow();
            Wizard.WizardInfoProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }

        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
            Wizard.WizardInfoProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
        }

        private void SetToolTips()
        {
            string nl = Environment.NewLine;
            Wizard.WizardInfoProvider.SetError(SpanYAxisDescUnits, My.Resources.PF755_YAxisScaling_Page2.P1398_part1 + nl + My.Resources.PF755_YAxisScaling_Page2.P1398_part2 + nl + My.Resources.PF755_YAxisScaling_Page2.P1398_part3);
            Wizard.WizardInfoProvider.SetError(EnableYScaleSelectDescUnits, My.Resources.PF755_YAxisScaling_Page2.P1399);
            Wizard.WizardInfoProvider.SetError(YScaleDescUnits, My.Resources.PF755_YAxisScaling_Page2.P1400_part1 + nl + My.Resources.PF755_YAxisScaling_Page2.P1400_part2 + nl + My.Resources.PF755_YAxisScaling_Page2.P1400_part3);
            Wizard.WizardInfoProvider.SetError(VelocityScaleSelectDescUnits, My.Resources.PF755_YAxisScaling_Page2.P1401_part1 + nl + My.Resources.PF755_YAxisScaling_Page2.P1401_part2);
            Wizard.WizardInfoProvider.SetError(CamVelocityDescUnits, My.Resources.PF755_YAxisScaling_Page2.P1402_part1 + nl + My.Resources.PF755_YAxisScaling_Page2.P1402_part2);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            TitleLabel = ScalingPageLayout.AddTitle(this, "Y Axis Scaling");
            SpanYAxisDescUnits = ScalingPageLayout.AddTextBox(this, "SpanYAxis", 1398, 0, out SpanYAxisTextBox);
            EnableYScaleSelectDescUnits = ScalingPageLayout.AddSelector(this, "EnableYScaleSelect", 1399, 1, out EnableYScaleSelectIC);
            YScaleDescUnits = ScalingPageLayout.AddTextBox(this, "YScale", 1400, 2, out YScaleTextBox);
            VelocityScaleSelectDescUnits = ScalingPageLayout.AddSelector(this, "VelocityScaleSelect", 1401, 3, out VelocityScaleSelectIC);
            CamVelocityDescUnits = ScalingPageLayout.AddTextBox(this, "CamVelocity", 1402, 4, out CamVelocityTextBox);
            Name = "PF755_YAxisScaling_Page";
            Size = new System.Drawing.Size(546, 480);
            ResumeLayout(false);
        }
    }
}
