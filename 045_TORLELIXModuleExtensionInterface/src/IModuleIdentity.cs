/*
 * Identifies a module by ID, type, optional vendor, product type and code, catalog number and
 * minimum firmware revision.
 */
using TORLELIX.Utility;

namespace TORLELIX.ModuleExtensionInterface
{
    public interface IModuleIdentity
    {
        MajorMinorRevision MinFWOSVersion { get; set; }

        ModuleType ModuleType { get; set; }

        ushort ModuleID { get; set; }

        ushort? VendorID { get; set; }

        ushort? ProductType { get; set; }

        ushort? ProductCode { get; set; }

        string CatalogNumber { get; set; }

        string VendorName { get; set; }

        /// <summary>
        /// Read-only, unlike the other members; ModuleUtil.IsDigitalModule compares it with
        /// DigitalIO.
        /// </summary>
        PluginCategory Category { get; }
    }
}
