using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.ComputermateInterchange;
using deev = LORLEVEX.Model.DSI.DeviceInfo;
using dnd = LORLEVEX.Model.StdDrive.DeviceNameDatabase;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    internal static class CsfLiveDsiAdapter
    {
        public static void UpdateLiveFromCsf(IDsiModule module, CsfPortInfo portInfo, UpdatedDataSet updater)
        {
            // Only the first data store of the parsed set feeds every upload adapter of the upload
            // port.
            deev.IDsiDeviceInfoClass deInfo = module.DeviceInfo;

            // Update the parameter data store values.
            var ts = DateTime.UtcNow;
            foreach (IUploadAdapter ua in deInfo.UploadPort.UploadAdapters)
            {
                ua.SetDataFromUpload(portInfo.ParsedData.DataStores[0], ts, updater);
            }
        }
    }
}
