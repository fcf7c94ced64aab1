namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
    /// <summary>
    /// Storage versions of the drive tool's files that the readers tell apart: from DL on a port
    /// holds the DeviceLogix help and rating table user streams, from Felina on the user project
    /// data ends with an access level. The numbers are chosen in that order; no file gives them.
    /// </summary>
    internal enum StorageVersion
    {
        DL = 1,
        Felina = 2,
    }

    /// <summary>
    /// Structure versions of the device definition block: version 2 adds the active rating code and
    /// options (number chosen to match the name).
    /// </summary>
    internal static class SFlashStructureVersion
    {
        public const ushort Version2 = 2;
    }

    /// <summary>
    /// Ports of the drive's DPI network: the port object, which describes every peripheral port, is
    /// kept with the host on port 0 (chosen: the host's port).
    /// </summary>
    internal static class SdkMasterPort
    {
        public const int Network = 0;
    }
}
