/*
 * Pairs a key string with a BrowserItemDependency from the comm library.
 */
using LORLEVEX.Comm;

namespace SELDALOR.CatalogService
{
  public interface IDeviceCatalogDependencyItem
  {
    string ItemDependencyKey { get; }

    BrowserItemDependency BrowserItemDependency { get; }
  }
}
