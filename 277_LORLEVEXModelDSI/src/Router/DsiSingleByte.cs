/*
 * Groups a router's configured and actual single-byte node addresses, each a DsiByteAddressValue
 * bound to a parameter named in the catalog data, and sets the allowed node address range from the
 * network type. SetLiveData copies incoming live data into the two values, and GetLiveData copies
 * them back out. The configured address is touched only for ConfigNvsData records, and the actual
 * address only for VolatileData records.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.Router
{
    class DsiSingleByte : IStdDriveSingleByte
    {
        public DsiSingleByte(IDsiRouterClass manager, RouterCatalogData catalogData)
        {
            Manager = manager;
            // ControlNet uses node addresses 1 to 99; every other network type uses 0 to 63.
            if (Manager.Network == NetworkType.ControlNet)
            {
                MinNodeAddress = 1;
                MaxNodeAddress = 99;
            }
            else
            {
                MinNodeAddress = 0;
                MaxNodeAddress = 63;
            }

            SingleByteAddressConfig = new DsiByteAddressValue(manager,
                "SingleByteAddress", Resources.Desc_Router_ByteAddr, catalogData.ConfigSingleByteParameter);
            SingleByteAddressActual = new DsiByteAddressValue(manager, "ActualSingleByteAddress",
                Resources.Desc_Router_ActualByteAddr,
                catalogData.ActualSingleByteParameter);
        }

        public IStdDriveRouterClass Manager { get; private set; }

        public byte MaxNodeAddress { get; private set; }

        public byte MinNodeAddress { get; private set; }

        public IStdDriveByteAddressValue SingleByteAddressActual { get; private set; }

        public IStdDriveByteAddressValue SingleByteAddressConfig { get; private set; }

        internal void SetLiveData(RouterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var hasConfigLoaded = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            var hasActualLoaded = data.RecordType.HasFlag(RecordTypes.VolatileData);

            var restoreConfig = options.HasAnyFlag(SetLiveDataOptions.None);

            // The configured address is applied only when the record carries config data and
            // either restoreConfig is false or ConfigAddressSource has a value.
            if (hasConfigLoaded && (!restoreConfig || data.ConfigAddressSource.HasValue))
            {
                SingleByteAddressConfig.SetDataOrDefault(data.ConfigSingleByteAddress, options, utcTimeStamp, updater);

            }
            // The actual address is applied whenever volatile data is present, without the restore
            // check.
            if (hasActualLoaded)
                SingleByteAddressActual.SetDataOrDefault(data.ActualSingleByteAddress, options, utcTimeStamp, updater);
        }

        internal void GetLiveData(RouterLiveData data, RecordTypes loadTypes, GetLiveDataOptions options)
        {
            var hasConfigLoaded = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            var hasActualLoaded = loadTypes.HasFlag(RecordTypes.VolatileData);

            // Fields for record types not requested in loadTypes are left unchanged in data.
            if (hasConfigLoaded)
                data.ConfigSingleByteAddress = SingleByteAddressConfig.GetDataOrNullIfDefaultStruct(options);

            if (hasActualLoaded)
                data.ActualSingleByteAddress = SingleByteAddressActual.GetDataOrNullIfDefaultStruct(options);


        }
    }
}
