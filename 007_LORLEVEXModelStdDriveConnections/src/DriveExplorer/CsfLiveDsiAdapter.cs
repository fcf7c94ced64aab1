/*
 * Copies a CSF port's first parsed data store into a live DSI module: every upload adapter on the
 * device's upload port receives that store, one shared UTC timestamp and the update set.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using deev = LORLEVEX.Model.DSI.DeviceInfo;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    internal static class CsfLiveDsiAdapter
    {
        public static void UpdateLiveFromCsf(IDsiModule module, CsfPortInfo portInfo, UpdatedDataSet updater)
        {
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
