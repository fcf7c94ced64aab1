using System;

namespace SELDALOR.ControlFlash
{
    static class GuidList
    {
        /// <summary>
        /// Place holder to prevent Visual Studio from trying to load older versions of RA_CCW_ControlFlash
        /// </summary>
        public const string guidRA_CCW_ControlFlashPkgString = "0b7c38ff-9fb5-45f2-b1d7-4e346418cf34";

        /// <summary>
        /// Must match the command set GUID in the menu resource, or the menu command will not bind.
        /// </summary>
        public const string guidRA_CCW_ControlFlashCmdSetString = "c0868d8f-e7e3-4fbc-82d0-fd0eb404fbcb";
        public static readonly Guid guidRA_CCW_ControlFlashCmdSet = new Guid(guidRA_CCW_ControlFlashCmdSetString);
    };
}
