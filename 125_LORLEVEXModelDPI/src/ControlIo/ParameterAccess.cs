namespace LORLEVEX.Model.DPI.ControlIo
{
    /// <summary>
    /// Diagnostic items that the reference and feedback values read. No file of the drive
    /// databases here names the number of the adjust item, so it is 0, which no diagnostic item
    /// has: the adjust then stays unused until a database gives the number.
    /// </summary>
    internal enum ParameterAccess : ushort
    {
        RefFdbkAdjust = 0,
    }
}
