/*
 * Adds resource-based help text to the drive parameter fields on this wizard page and sets how the
 * wizard's shared info provider blinks while the page is shown. The designer half binds each text
 * box and selector to a drive parameter number on port 0, and this half adds the page's behaviour.
 * On load, and only at run time, SetToolTips gives one message to each description control through
 * the provider's SetError, so the text shows as that control's icon tip. Showing and hiding the
 * page switches the provider's BlinkStyle. That setting lives on the wizard form, so other pages
 * see it too.
 */
using System;
using System.Windows.Forms;

namespace PF755_PCAMWizard.PF755_AxisGeneralPage
{
	public partial class PF755_AxisGeneral_Page : RADrvWizardControls.WizardPage
    {
        #region Constructors

		public PF755_AxisGeneral_Page()
        {
            InitializeComponent();
        }

		protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

			// Design-time loads stop here, so SetToolTips, which casts Wizard to the API form,
			// runs only when the page is hosted in a running wizard.
			if (DesignMode == true)
                return;

			SetToolTips();
        }

		public override void OnPageUnshow( )
		{
			base.OnPageUnshow( );
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
		}

		/// <summary>
		/// NeverBlink keeps the help icons from SetToolTips still while this page is up.
		/// OnPageUnshow puts back BlinkIfDifferentError, because the provider belongs to the wizard
		/// form and is shared by later pages.
		/// </summary>
		public override void OnPageShow( )
		{
			base.OnPageShow( );
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
		}

		/// <summary>
		/// Each message is attached to the description control that wraps a field, not to the text
		/// box or selector inside it. Multi-part texts are joined with Environment.NewLine, so the
		/// five parts for parameter 1394 show as five lines.
		/// </summary>
		private void SetToolTips()
		{
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(EnableYScaleSelectDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1399);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(YScaleDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1400_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1400_part2 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1400_part3);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(EnableXAxisSelectDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1392);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(VelocityScaleSelectDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1401_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1401_part2);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(CamVelocityDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1402_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1402_part2);		
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(SpanXAxisDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1396_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1396_part2);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(SpanYAxisDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1398_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1398_part2);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(XScaleDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1397_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1397_part2 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1397_part3);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(OffsetPositionDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1394_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1394_part2 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1394_part3 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1394_part4 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1394_part5);
			((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(OffsetCorrectionDescUnits, My.Resources.PF755_AxisGeneral_Page2.P1395_part1 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1395_part2 + Environment.NewLine + My.Resources.PF755_AxisGeneral_Page2.P1395_part3);
		}

		private void SpanXAxisTextBox_TextChanged( object sender, System.EventArgs e )
		{

		}

		private void OffsetCorrectionDescUnits_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
		{

		}

		private void OffsetPositionDescUnits_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
		{

		}

        #endregion
    }
}
