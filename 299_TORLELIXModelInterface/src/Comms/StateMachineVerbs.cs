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
        // The outcomes and commands that the state manager's transactions report and its
        // states switch on.
        Start,
        Proceed,
        Success,
        Fail,
        Cancel,
        Offline,
        Idle,
    }
}
