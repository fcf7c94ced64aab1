/*
 * Lets a node report and set whether it is expanded.
 */
namespace SELDALOR.CatalogService
{
  public interface IExpandableNode
  {
    bool Expanded { get; set; }
  }
}
