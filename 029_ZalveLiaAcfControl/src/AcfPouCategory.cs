namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Origin category of a program unit definition.
    /// </summary>
    public enum AcfPouCategory
    {
        Standard,
        DeviceSpecific,
        UserDefined,
        External,
        System
    }
}
