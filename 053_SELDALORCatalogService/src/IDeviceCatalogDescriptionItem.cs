/*
 * Gives an implementing item a single text description.
 */
namespace SELDALOR.CatalogService
{
  public interface IDeviceCatalogDescriptionItem
  {
    string Description { get; }
  }
}
