/*
 * Callbacks for when a tree item drag begins or ends and when a node is selected.
 */
using System.Windows.Forms;

namespace SELDALOR.CatalogService
{
  public interface IDeviceCatalogDragEvents
  {
    void BeginDragEventRaised(ItemDragEventArgs e);

    void EndDragEventRaised(ItemDragEventArgs e);

    void ItemAfterSelectEventRaised(TreeViewEventArgs e);
  }
}
