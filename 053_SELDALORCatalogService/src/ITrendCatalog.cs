/*
 * A trend catalog offers one action, which creates a trend.
 */
namespace SELDALOR.CatalogService
{
  public interface ITrendCatalog
  {
    void CreateTrend();
  }
}
