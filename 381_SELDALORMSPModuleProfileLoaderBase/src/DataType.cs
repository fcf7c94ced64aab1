namespace SELDALOR.MSP.ModuleProfileLoader.Base
{
    /// <summary>
    /// Data type of a channel or of the default configuration data, as named in a module profile.
    /// </summary>
    public enum DataType
    {
        BOOL,
        SINT,
        BYTE,
        INT,
        UINT,
        DINT,
        UDINT
    }
}
