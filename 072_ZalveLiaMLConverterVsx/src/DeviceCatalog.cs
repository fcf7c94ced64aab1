/*
 * Lists Micro800 controller catalog entries whose firmware major revision equals 12, sorted by
 * catalog ID and materialized into a list.
 */
using System.Collections.Generic;
using System.Linq;
using SELDALOR.AutomationInterface.Micro800.Catalog;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace ZalveLia.MLConverter.Vsx
{
    public class DeviceCatalog
    {
        public static IEnumerable<IMicro800Data> GetCatalogItems()
        {
            var deviceCollection = new ControllerCatalogProvider().GetDeviceDetailsOfType<IMicro800Data>();
            int compatibleCcwVersion;
            // Parsing the literal "12" always succeeds, so the filter below compares against 12.
            int.TryParse("12", out compatibleCcwVersion);
            // ToList runs the query once, so callers get a fixed snapshot.
            return deviceCollection.Where(x => x.FirmwareOSRevision.Major == compatibleCcwVersion).OrderBy(x => x.CatalogId).ToList();
        }
    }
}
