/*
 * Wizard page code-behind: on load, outside the designer, it replaces the tip box text with RTF
 * from resources, and its checkbox feeds the host wizard's cam information.
 */
using System;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755_PCAMWizard.PF755_ControlSettingsPage
{
    public partial class PF755_ControlSettings_Page : WizardPage
    {
        public PF755_ControlSettings_Page()
        {
            InitializeComponent();
        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DesignMode) return ;

            DefineCamTipRichTextBox.Rtf = My.Resources.PF755_ControlSettings_Page2.ToolTipMessage;
            
        }

        /// <summary>
        /// Requires a PF755_PCAMWizard host; otherwise the as-cast yields null and this line
        /// throws.
        /// </summary>
        private void m_UseAuxCamCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            (this.Wizard as PF755_PCAMWizard).AllCamInformation.UseAuxCam = m_UseAuxCamCheckbox.Checked;
        }
    }


}
