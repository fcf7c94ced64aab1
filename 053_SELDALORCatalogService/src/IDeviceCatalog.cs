/*
 * A device catalog lists its items and creates devices from a catalog item, a comm connection or
 * an object of a given type.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Comm;

namespace SELDALOR.CatalogService
{
  public interface IDeviceCatalog
  {
    List<IDeviceCatalogItem> GetCatalogItems();

    void CreateFromCatalogItem(IDeviceCatalogItem catalogItem);

    bool CanCreateFromCommResponse(CommConnection commResponseData);

    void CreateFromCommResponse(CommConnection commResponseData);

    void CreateFromObject(Object o, Type type);

    Type CamType { get; }

  }
}
