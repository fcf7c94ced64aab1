using TORLELIX.Utility;

namespace TORLELIX.Vsx
{
    /// <summary>
    /// A device catalog id together with its firmware revision.
    /// </summary>
    public struct DeviceRevision
    {
        public string CatalogID;
        public MajorMinorRevision FirmwareRev;
    }
}
