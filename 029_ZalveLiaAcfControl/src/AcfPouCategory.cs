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
        System,
        // A program (248, 144, 068); no file gives its value, so the next one is taken.
        Program
    }
}
