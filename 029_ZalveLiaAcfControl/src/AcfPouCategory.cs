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
        Program,
        // The categories below are those that the workbench's block selector and library (096) test;
        // no file gives their values, so the next free ones are taken.
        None,
        FunctionBlock,
        Sequential,
        ZalveLia
    }
}
