/*
 * Adds drag and selection callbacks, clipboard checks and pasting, and a CatalogUpdated event to
 * the catalog contract.
 */
using System;
using System.Windows.Forms;

namespace SELDALOR.CatalogService
{
  public interface IDeviceCatalog2 : IDeviceCatalog, IDeviceCatalogDragEvents
  {
    event EventHandler<EventArgs> CatalogUpdated;

    bool CanUseClipboardData(IDataObject clipboardData);

    void SetClipboardData(IDataObject clipboardData);
  }
}
