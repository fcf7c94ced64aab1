using RADrvWizardControls;
using ZenmeTro;

namespace PF40PStartupWizard
{
    /// <summary>
    /// PowerFlex 40P start-up wizard: the form that the pages of this part cast their parent to (it
    /// was lost). It holds the drive's port (m_Port) and shows the pages in set-up order, ending
    /// with the pending changes.
    /// </summary>
    [SupportedProtocols(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [WizardType(WizardTypes.Startup)]
    public class PF40PStartupWizard : TreeWizardForm
    {
        public int m_Port;

        public PF40PStartupWizard(DeviceAccess da) : base(da)
        {
            m_Port = PortNumber;
            Text = "PowerFlex 40P Startup Wizard";
            AddPage(new PF40P_MotorData_Page(this));
            AddPage(new PF40P_MotorControl_Page(this));
            AddPage(new PF40P_AutoTune_Page(this));
            AddPage(new PF40P_DigitalIn_Page(this));
            AddPage(new PF40P_AnalogOut_Page(this));
            AddPage(new PF40P_OptoOut_Page(this));
            AddPage(new PendingChangesPage());
        }
    }
}
