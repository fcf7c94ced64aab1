/*
 * Guid values parsed once from the GuidString constants, so callers can compare Guids without
 * parsing. The string forms stay available where a constant is required, such as in attribute
 * arguments.
 */
using System;

namespace ZalveLia.Acf
{
    public static class GuidList
    {
        #region  Guid definition
        public static readonly Guid IAcfPou = new Guid(GuidString.IAcfPou);
        public static readonly Guid IAcfBreakpointManager = new Guid(GuidString.IAcfBreakpointManager);
        public static readonly Guid IAcfStencilManager = new Guid(GuidString.IAcfStencilManager);
        public static readonly Guid DebugEngine = new Guid(GuidString.DebugEngine);
        public static readonly Guid DebugPort = new Guid(GuidString.DebugPort);
        #endregion
    }
}
