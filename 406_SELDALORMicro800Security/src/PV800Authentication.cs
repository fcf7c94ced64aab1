using SELDALOR.Micro800.Security;

namespace SELDALOR.PV800.Security
{
    /// <summary>
    /// The pass-key algorithm of the PV800 terminals: the one the Micro800 controllers use.
    /// </summary>
    public class PV800Authentication : Micro800Authentication
    {
    }
}
