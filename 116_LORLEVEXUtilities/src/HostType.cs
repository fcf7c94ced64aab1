namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Broad kinds of hosts with which a cloned workspace can interact.
    /// </summary>
    public enum HostType : ulong
    {
        /// <summary>
        /// Values are explicit and 4 is unused. They are not flags, so hosts cannot be combined.
        /// </summary>
        Undefined = 0,
        DriveExplorer = 1,
        DriveTools = 2,
        DrivesAop = 3,
        DrivesCCW = 5,
        DrivesIntelliCENTER = 6,
        DrivesFTAC = 7,
    }
}
