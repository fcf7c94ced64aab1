using System.Windows.Forms;
using HighSpeedTrendWizard.Config;
using HighSpeedTrendWizard.My.Resources;
using RADrvWizardControls;
using ZenmeTro;

namespace HighSpeedTrendWizard.TrendForm
{
    /// <summary>
    /// The high speed trend wizard: one page, on which the user sets up the drive's trend buffers
    /// and trigger, downloads that set-up to the drive, starts and stops the trend and uploads the
    /// recorded buffers to a file.
    /// </summary>
    [WizardType(WizardTypes.Diagnostic)]
    [WizardDescTip("HighSpeedTrendWizard.Properties.Resources", typeof(HighSpeedTrendForm))]
    public class HighSpeedTrendForm : TreeWizardForm
    {
        /// <summary>Set by the page when the drive cannot trend (no trend object of the revision
        /// the page knows, or one it could not read): the wizard closes without showing the page.</summary>
        public bool m_ForceClose;

        public HighSpeedTrendForm(DeviceAccess da) : base(da)
        {
            Text = Resources.WizardDescription;
            ShowNavigationTree = false;
            ClientSize = new System.Drawing.Size(760, 610);
            AddPage(new ConfigPage());
        }

        protected override bool PageLoaded(WizardPage page)
        {
            if (!m_ForceClose) return true;
            BeginInvoke(new MethodInvoker(Close));
            return false;
        }
    }
}
