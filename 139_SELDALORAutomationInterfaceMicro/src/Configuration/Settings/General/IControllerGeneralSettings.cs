/*
 * Holds the controller's identity. Name and description can be set, while vendor, catalog id and
 * project version are read-only.
 */
namespace SELDALOR.AutomationInterface.Micro800.Types.Configuration.Settings.General
{
    public interface IControllerGeneralSettings
    {
        string ControllerName { get; set; }

        string Description { get; set; }

        string VendorName { get; }

        string CatalogId { get; }

        int ProjectVersion { get; }

    }   // IControllerGeneralSettings
}
