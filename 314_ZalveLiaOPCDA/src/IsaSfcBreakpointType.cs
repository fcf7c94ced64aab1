using System.Linq;

namespace ZalveLia.OPC.DA
{
    // corresponds to an identical enum from Common/define/rda_client_public.h
    public enum IsaSfcBreakpointType : byte
    {
        /// <summary>
        /// Zero means the breakpoint kind could not be identified.
        /// </summary>
        IsaSfcBreakpointUnknown = 0,
        IsaSfcBreakpointStepBegin = 1,
        IsaSfcBreakpointStepEnd = 2,
        IsaSfcBreakpointTransition = 3
    }
}
