using System.Linq;

namespace ZalveLia.OPC.DA
{
    // corresponds to an identical C enum from various source files
    public enum IsaResourceState : byte
    {
        /// <summary>
        /// Values 0 to 7 come from the controller, and values from 101 up are set on this side.
        /// </summary>
        IsaResStateInvalid = 0,
        IsaResStateNotLoaded = 1,
        IsaResStateLoading = 2,
        IsaResStateRestoring = 3,
        IsaResStateLoaded = 4,
        IsaResStateStarted = 5,
        IsaResStateUnknown = 6,
        IsaResStateNotRunning = 7,
        // -- res state added by backup --
        IsaResStateJustLaunched = 101,
        /// <summary>
        /// These values are kept well clear of the controller range so they can never collide with
        /// it.
        /// </summary>
        IsaResStateLinkLost = 102
    }
}
