/*
 * Internal class with no members apart from an empty constructor.
 */
namespace SELDALOR.CatalogService
{
  class ITrendCatalogItem
  {
    public ITrendCatalogItem() { }
  }
}
