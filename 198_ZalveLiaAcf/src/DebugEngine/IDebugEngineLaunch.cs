namespace ZalveLia.Acf.DebugEngine
{
    using ZalveLia.Acf.Core.Authoring;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComVisible together with a fixed Guid exposes this interface to COM under a stable identity.
    /// </summary>
    [Guid("815C90A9-A452-4d95-92DB-60CF1F14B1BF")]
    [ComVisible(true)]
    public interface IDebugEngineLaunch
    {
        /// <summary>
        /// sets the debugee to break on startup. This mode is detected by the debug manager to immediately start a debug session on the first appropriate source file
        /// </summary>
        /// <param name="library"></param>
        void LaunchDebugEngine(IAcfLibrary library);
    }
}
