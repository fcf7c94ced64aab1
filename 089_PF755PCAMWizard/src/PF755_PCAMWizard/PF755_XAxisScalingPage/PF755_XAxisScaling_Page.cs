using System;
using System.Windows.Forms;
using RADrvWizardControls;

namespace PF755_PCAMWizard.PF755_XAxisScalingPage
{
    /// <summary>
    /// The cam's master (X) axis: which position drives it (P1392), its set point (P1393), its
    /// offset and offset correction (P1394, P1395), its span (P1396) and scale (P1397). Each frame
    /// carries the parameter's explanation as an information icon, as the axis page does.
    /// </summary>
    public class PF755_XAxisScaling_Page : WizardPage
    {
        private Label TitleLabel;
        private ParameterDescUnits EnableXAxisSelectDescUnits, SetPointDescUnits, OffsetPositionDescUnits, OffsetCorrectionDescUnits, SpanXAxisDescUnits, XScaleDescUnits;
        private ParameterIndirectControl EnableXAxisSelectIC;
        private ParameterTextBox SetPointTextBox, OffsetPositionTextBox, OffsetCorrectionTextBox, SpanXAxisTextBox, XScaleTextBox;

        public PF755_XAxisScaling_Page()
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
            Wizard.WizardInfoProvider.SetError(EnableXAxisSelectDescUnits, My.Resources.PF755_XAxisScaling_Page2.P1392);
            Wizard.WizardInfoProvider.SetError(OffsetPositionDescUnits, My.Resources.PF755_XAxisScaling_Page2.P1394_part1 + nl + My.Resources.PF755_XAxisScaling_Page2.P1394_part2 + nl + My.Resources.PF755_XAxisScaling_Page2.P1394_part3 + nl + My.Resources.PF755_XAxisScaling_Page2.P1394_part4 + nl + My.Resources.PF755_XAxisScaling_Page2.P1394_part5);
            Wizard.WizardInfoProvider.SetError(OffsetCorrectionDescUnits, My.Resources.PF755_XAxisScaling_Page2.P1395_part1 + nl + My.Resources.PF755_XAxisScaling_Page2.P1395_part2 + nl + My.Resources.PF755_XAxisScaling_Page2.P1395_part3);
            Wizard.WizardInfoProvider.SetError(SpanXAxisDescUnits, My.Resources.PF755_XAxisScaling_Page2.P1396_part1 + nl + My.Resources.PF755_XAxisScaling_Page2.P1396_part2);
            Wizard.WizardInfoProvider.SetError(XScaleDescUnits, My.Resources.PF755_XAxisScaling_Page2.P1397_part1 + nl + My.Resources.PF755_XAxisScaling_Page2.P1397_part2 + nl + My.Resources.PF755_XAxisScaling_Page2.P1397_part3);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            TitleLabel = ScalingPageLayout.AddTitle(this, "X Axis Scaling");
            EnableXAxisSelectDescUnits = ScalingPageLayout.AddSelector(this, "EnableXAxisSelect", 1392, 0, out EnableXAxisSelectIC);
            SetPointDescUnits = ScalingPageLayout.AddTextBox(this, "SetPoint", 1393, 1, out SetPointTextBox);
            OffsetPositionDescUnits = ScalingPageLayout.AddTextBox(this, "OffsetPosition", 1394, 2, out OffsetPositionTextBox);
            OffsetCorrectionDescUnits = ScalingPageLayout.AddTextBox(this, "OffsetCorrection", 1395, 3, out OffsetCorrectionTextBox);
            SpanXAxisDescUnits = ScalingPageLayout.AddTextBox(this, "SpanXAxis", 1396, 4, out SpanXAxisTextBox);
            XScaleDescUnits = ScalingPageLayout.AddTextBox(this, "XScale", 1397, 5, out XScaleTextBox);
            Name = "PF755_XAxisScaling_Page";
            Size = new System.Drawing.Size(546, 480);
            ResumeLayout(false);
        }
    }
}
