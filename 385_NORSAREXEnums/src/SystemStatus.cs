namespace NORSAREX.Enums
{
    /// <summary>Run state a light-curtain device reports.</summary>
    public enum SystemStatus
    {
        None,
        InitialState,
        InitialStateErr,
        NormalRunning,
        NormalRunningWithErr_TxErr,
        LockedOut,
        ManualWaitingInputAfterLockout,
        LockoutModeChangedToLockout,
        LockModeChangedToUnlocked
    }
}
