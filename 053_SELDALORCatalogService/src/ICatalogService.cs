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
    LightCurtain = 4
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
