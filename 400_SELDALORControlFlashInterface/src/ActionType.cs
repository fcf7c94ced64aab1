namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Kind of an online or offline action shown in the application.
    /// </summary>
    public enum ActionType
    {
    }
}
