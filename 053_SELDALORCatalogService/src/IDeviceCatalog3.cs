/*
 * Adds creation from an item with a chosen version and connection path, plus extra key-value
 * parameters.
 */
using System.Collections.Generic;

namespace SELDALOR.CatalogService
{
    public interface IDeviceCatalog3 : IDeviceCatalog2
    {
        void CreateFromCatalogItem(IDeviceCatalogItem catalogItem, System.Version selectedVersion, string connectionPath);

        void SetAdditionalParameters(List<KeyValuePair<object, object>> additionalParams);
    }
}
