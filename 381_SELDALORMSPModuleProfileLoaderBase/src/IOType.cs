namespace SELDALOR.MSP.ModuleProfileLoader.Base
{
    /// <summary>
    /// Direction of a channel, as named in a module profile.
    /// </summary>
    public enum IOType
    {
        Input,
        Output,
        Status,
        Control
    }
}
