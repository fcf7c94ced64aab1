using System.Windows.Forms;
using RADrvWizardControls;

namespace PF755ProfileWizard
{
    /// <summary>
    /// Defines a page that outputs general wizard information
    /// </summary>
    public partial class PF755_TuneSummary_Page : WizardPage
    {
    }
}
