using PF755_StartupWizard;
using RADrvWizardControls;

namespace PF753_StartupWizard
{
    /// <summary>Opening page: the PowerFlex 750-series welcome page (it refuses to start while the
    /// drive reports bit 1 of its logic status).</summary>
    public class PF753_WelcomePage : PF755_WelcomePage
    {
    }

    /// <summary>The stop and braking modes; the PowerFlex 753 has the 755's parameters.</summary>
    public class PF753_StopMode : PF755_StopMode
    {
        public PF753_StopMode(TreeWizardForm mywizard)
            : base(mywizard)
        {
        }
    }

    /// <summary>The speed reference; the PowerFlex 753 has the 755's parameters, and its own
    /// wizard adds and removes the feedback pages.</summary>
    public class PF753_Reference : PF755_Reference
    {
        public PF753_Reference(iPF750_encoderAddRemovable mywizard)
            : base(mywizard)
        {
        }
    }
}
