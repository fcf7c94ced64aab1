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
    }
}
