using RADrvWizardControls;
using ZenmeTro;

namespace PF4StartupWizard
{
    /// <summary>
    /// PowerFlex 4 start-up wizard: the form that the pages of this part cast their parent to. It
    /// holds the drive's port (m_Port) and shows the pages in set-up order, ending with the
    /// pending changes.
    /// </summary>
    [SupportedProtocols(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [WizardType(WizardTypes.Startup)]
    [WizardDescTip("PF4StartupWizard.Resources", typeof(PF4StartupWizard))]
    public class PF4StartupWizard : TreeWizardForm
    {
        public int m_Port;

        public PF4StartupWizard(DeviceAccess da) : base(da)
        {
            m_Port = PortNumber;
            Text = My.Resources.Resources.WizardDescription;
            AddPage(new PF4_Welcome_Page(this));
            AddPage(new PF4_ResetParameters_Page(this));
            AddPage(new PF4_MotorData_Page(this));
            AddPage(new PF4_StopBrakeModes_Page(this));
            AddPage(new PF4_DirectionTest_Page(this));
            AddPage(new PF4_RampRates_Page(this));
            AddPage(new PF4_DigitalIn_Page(this));
            AddPage(new PF4_RelayOut_Page(this));
            AddPage(new PendingChangesPage());
        }

        public new string WizardDescription
        {
            get { return My.Resources.Resources.WizardDescription; }
        }

        public new string WizardToolTips
        {
            get { return My.Resources.Resources.WizardToolTips; }
        }
    }
}
