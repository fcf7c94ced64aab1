using RADrvWizardControls;
using ZenmeTro;

namespace MSR57SafetyStartupWizard
{
    /// <summary>
    /// MSR57 safe speed monitor start-up wizard: the form that holds this part's pages (it was
    /// lost). It shows them in set-up order: reset, feedback, safe stop, then the pending changes,
    /// where the relay is unlocked, written and locked again.
    /// </summary>
    [SupportedProtocols(ProtocolFlags.DPI)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [WizardType(WizardTypes.Startup)]
    public class MSR57SafetyStartupWizard : TreeWizardForm
    {
        public MSR57SafetyStartupWizard(DeviceAccess da) : base(da)
        {
            Text = "MSR57 Safety Startup Wizard";
            AddPage(new MSR57_Reset_Settings_Page());
            AddPage(new MSR57_Feedback_Mode_Page());
            AddPage(new MSR57_Safe_Stop_Page());
            AddPage(new MSR57_Pending_Changes_Page());
        }
    }
}
