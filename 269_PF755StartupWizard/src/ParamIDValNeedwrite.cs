/*
 * Bundles a parameter identifier, an integer value and a write flag into one value, filled in one
 * step by the constructor.
 */
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755_StartupWizard
{
    /// <summary>
    /// Being a struct, it is copied on assignment, so changing a copy's fields leaves the original
    /// unchanged.
    /// </summary>
    public struct ParamIDValNeedwrite
    {
        public ParameterID PID;
        public int Value;
        public bool NeedToWrite;

        public ParamIDValNeedwrite(ParameterID pid, int val, bool needToWrite)
        {
            PID = pid;
            Value = val;
            NeedToWrite = needToWrite;
        }
    }
}
