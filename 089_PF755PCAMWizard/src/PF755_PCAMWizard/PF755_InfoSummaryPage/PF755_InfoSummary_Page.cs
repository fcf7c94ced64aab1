/*
 * Summary page with no logic beyond the wizard's info-provider blink style: blinking is turned off
 * while the page is shown and set back to blinking on a different error when the user leaves it.
 */
using System;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755_PCAMWizard.PF755_InfoSummaryPage
{
    public partial class PF755_InfoSummary_Page : WizardPage
    {
        public PF755_InfoSummary_Page()
        {
            InitializeComponent();
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode) return ;

            

        }

        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
            ((RADrvAPIForm)this.Wizard).WizardInfoProvider.BlinkStyle = ErrorBlinkStyle.BlinkIfDifferentError;
        }

        public override void OnPageShow()
        {
            base.OnPageShow();
            ((RADrvAPIForm)this.Wizard).WizardInfoProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }
    }


}
