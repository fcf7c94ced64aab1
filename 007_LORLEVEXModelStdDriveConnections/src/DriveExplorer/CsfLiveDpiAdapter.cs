/*
 * Pushes a CSF port's parsed DPI configuration into a live DPI module by handing ParsedData, with
 * one UTC timestamp, to the module's config helper through the given update set.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using deev = LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.Config;

namespace LORLEVEX.Model.StdDrive.Connections.DriveExplorer
{
    internal static class CsfLiveDpiAdapter
    {
        public static void UpdateLiveFromCsf(IDpiModule module, CsfPortInfo portInfo, UpdatedDataSet updater)
        {
            var deInfo = module.DeviceInfo;
            
            var ts = DateTime.UtcNow;
            module.Config.ConfigHelper.TryApply(portInfo.ParsedData, ts, updater);
        }
    }
}
