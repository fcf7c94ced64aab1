namespace ZalveLia.Acf.DebugEngine
{
    using System;
   
    public enum AcfDBGMODE
    {
        DBGMODE_Design = 0,
        DBGMODE_Break = 1,
        DBGMODE_Run = 2,
        /// <summary>
        /// DBGMODE_Enc is a high-bit flag and DBGMODE_EncMask covers the top four bits, so a mode
        /// value can hold this flag alongside Design, Break or Run.
        /// </summary>
        DBGMODE_Enc = 0x10000000,
        /// <summary>
        /// unchecked is needed because 0xf0000000 does not fit in a signed int.
        /// </summary>
        DBGMODE_EncMask = unchecked((int)0xf0000000),
        // The names 205's package and tree nodes use: not debugging is design mode, halted is break.
        None = DBGMODE_Design,
        AcfDBGMODE_Design = DBGMODE_Design,
        AcfDBGMODE_Halt = DBGMODE_Break,
        // The names the workbench (096) uses: off and stopped are design mode, not debugging.
        AcfDBGMODE_Off = DBGMODE_Design,
        Stopped = DBGMODE_Design,
        // The controller events the ObviFen online session manager (068) switches on (exit, warm and
        // cold start, power-up) and "source debugging not possible" have no counterpart,
        // so the next free values are taken.
        DBG_CONTROL_EXIT = 3,
        DBG_CONTROL_START_WARM = 4,
        DBG_CONTROL_START_COLD = 5,
        DBG_CONTROL_POWER_UP = 6,
        DBG_MODE_INTERACTIVE_SOURCE_DEBUG_NOT_POSSIBLE = 7,
        // The two simulation modes the LCD display (184) counts as running; no file gives their
        // values, so the next free ones are taken.
        ACF_BM_SIMULATION = 8,
        ACF_BM_SIMU_ONLINE = 9,
        // Tracing, error and more debugging (068's resources) have no value in any file, so values no other name has are taken.
        TRACING = 0x100,
        ERROR = 0x200,
        MORE_DEBUGGING = 0x400,
    }

    public interface IAcfDebuggerListener
    {
        AcfDBGMODE DebugMode { get; }

        event Action<AcfDBGMODE> OnDebugModeChanged;

        /// <summary>
        /// IsInitialized lets callers find out whether Init has already run.
        /// </summary>
        void Init(IServiceProvider provider);

        Boolean IsInitialized();
    }
}
