/*
 * Read-only manifest record for one device: its ID, its catalog number, and the GSR firmware, GSR
 * software and CCW revisions.
 */
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Summary description for DeviceManifestEntry.
    /// </summary>
    public interface IDeviceManifestEntry
    {
        string DeviceId { get; }

        string CatalogNumber { get; }

        MajorMinorRevision GsrFWRevision { get; }
        MajorMinorRevision GsrSWRevision { get; }
        MajorMinorRevision CCWRevision { get; } 
    }
}
