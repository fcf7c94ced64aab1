using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace SELDALOR.CatalogService
{
  /// <summary>
  /// Values are explicit, so existing numbers must not be renumbered when members are added.
  /// </summary>
  public enum CCWProductEnum
  {
    Controller = 0,
    Drives = 1,
    Safety = 2,
    GraphicTerminal = 3,
    LightCurtain = 4,
    // The products below are those the catalog manager (199) maps from their upgrade codes; no
    // file gives their numbers, so the next free ones are taken.
    Kinetix_5700 = 5,
    Compact_5000 = 6,
    Kinetix_7000 = 7,
    iDevice_Explorer = 8,
    Integrated_Motion_Advanced = 9
  }

  /// <summary>
  /// COM-visible with a fixed GUID, so changing the GUID or the member order breaks existing COM
  /// clients.
  /// </summary>
  [ComVisible(true)]
  [Guid("0C7485F0-49AC-431B-B53C-AAE5B5F25E98")]
  public interface ICatalogService :
    IDeviceCatalog3,
    ITrendCatalog
  {
    ReadOnlyCollection<IDeviceCatalog> CatalogProviders { get; }

    ReadOnlyCollection<InstalledProduct> InstalledProducts { get; }

    bool IsProductInstalled(CCWProductEnum product);

    ReadOnlyCollection<ITrendCatalog> TrendCatalogProviders { get; }
  }
}
