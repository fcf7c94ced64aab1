/*
 * Describes one catalog entry: its category, name, image, payload object and CamType.
 */
using System;
using System.Drawing;

namespace SELDALOR.CatalogService
{
  public interface IDeviceCatalogItem
  {
    String Category { get; }

    String Name { get; }

    Image Image { get; }

    object CatalogItemData { get; }

    Type CamType { get; }
  }
}
