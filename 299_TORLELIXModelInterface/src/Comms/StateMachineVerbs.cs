namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// Commands that drive a state machine.
    /// </summary>
    public enum StateMachineVerbs
    {
        Go,
        Skip,
        Stop,
        Restart,
        // The state manager's states and transactions name the same four verbs otherwise (262's
        // machine has Run/Skip/Stop/Restart): going on is Go, a cancel is Stop, a retry (reselect
        // the device, connect again) is Restart, and Start/Offline are the one verb left, Skip.
        Proceed = Go,
        Success = Go,
        Start = Skip,
        Offline = Skip,
        Cancel = Stop,
        Idle = Stop,
        Fail = Restart,
    }
}
