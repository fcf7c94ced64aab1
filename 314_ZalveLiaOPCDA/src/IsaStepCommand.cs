using System.Linq;

namespace ZalveLia.OPC.DA
{
    // corresponds to an identical enum from Common/define/rda_client_public.h
    public enum IsaStepCommand : sbyte
    {
        /// <summary>
        /// Values 1 to 5 are the same numbers as the matching ResourceRunnningStateWrite members.
        /// </summary>
        IsaStepCmdUnknown = 0,  // action that has been sent is unknown (can happen if state has been manually removed from etatTcp)
        IsaStepCmdContinueToNextCycle = 1,  // normal breakpoint action
        IsaStepCmdStep = 2,  // step SFC state
        IsaStepCmdStepInto = 3,  // step into code
        IsaStepCmdContinue = 4,  // continue
        IsaStepCmdSkipToNextCycle = 5   // skip to next cycle

    }
}
