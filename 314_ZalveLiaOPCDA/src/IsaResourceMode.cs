using System.Linq;

namespace ZalveLia.OPC.DA
{
    // corresponds to an identical C enum from various source files
    public enum IsaResourceMode : sbyte
    {
        // no resource
        IsaResModeNoResource = 0,
        /// <summary>
        /// The positive values are normal modes, and there is no member for 6.
        /// </summary>
        IsaResModeStored = 1,
        IsaResModeReady = 2,
        IsaResModeRealTime = 3,
        IsaResModeSingleCycle = 4,
        IsaResModeBreak = 5,

        // Only for simulator
        IsaResModeSingleStep = 7,

        /// <summary>
        /// Negative values are error modes, so a test like "less than zero" catches every error.
        /// </summary>
        IsaResModeFatalError = -1,

        // singlestep errors
        IsaResModeStepError = -2,
        IsaResModeStepDivZero = -3,
        IsaResModeStepBound = -4,
        /// <summary>
        /// StepMaxError and StepBound share the value -4, so converting -4 back to a name can give
        /// either member.
        /// </summary>
        IsaResModeStepMaxError = -4
    }
}
