/*
 * Maps scan priorities to power-of-two scan intervals and back, and computes a module's starting
 * scan offset. Priority0 means interval 0, and priority n means 2^(n-1). ParseScanInit chains
 * offsets: a module takes the preceding prioritized module's ScanInit plus one, wrapped to 0 at
 * its own interval.
 */
using System;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class ScanPriorityParser
    {
        private const int ScanIntervalPowBase = 2;

        public ScanPriority UnParse(ushort scanInterval)
        {
            ScanPriority priority;
            if (scanInterval == 0)
                priority = ScanPriority.Priority0;
            else
                priority = (ScanPriority)((int)Math.Log(scanInterval, ScanIntervalPowBase) + 1);
            return priority;
        }

        public ushort ParseScanInit(ExpansionIOConfig config, int physicalSlotId, ScanPriority priority, bool isInitialSync)
        {
            ushort scanInit = 0;

            // This returns before the null check, so a null config is accepted during initial
            // sync.
            if (isInitialSync)
                return scanInit;

            if (config == null)
                throw new ArgumentNullException("config");

            if (priority != ScanPriority.Priority0)
            {
                // The first module in list order with a nonzero interval begins the chain; if it
                // sits in this slot, the offset stays 0.
                var firstSupportScanPriorityIO = config.ExpansionIOConfigs.FirstOrDefault(i =>
                {
                    var ioConfig = i.GetConfigElement() as ExpansionIOConfigElement;
                    return ioConfig != null && ioConfig.IsScanPrioritySupport() && ioConfig.ScanInterval > 0;
                });

                if (firstSupportScanPriorityIO != null && firstSupportScanPriorityIO.GetSlotID() != physicalSlotId)
                {
                    // This picks the last module in list order that has a lower slot ID and a
                    // priority other than Priority0.
                    var ioObject = config.ExpansionIOConfigs.LastOrDefault(i =>
                    {
                        if (i.GetSlotID() >= physicalSlotId)
                            return false;

                        var ioConfig = i.GetConfigElement() as ExpansionIOConfigElement;
                        return ioConfig != null && ioConfig.IsScanPrioritySupport() && ioConfig.ScanPriority != ScanPriority.Priority0;
                    });

                    if (ioObject != null)
                    {
                        var prior = ioObject.GetConfigElement() as ExpansionIOConfigElement;
                        if (prior != null)
                        {
                            scanInit = (ushort)(prior.ScanInit + 1);   
                        }
                        var theScanInterval = (ushort)Math.Pow(ScanIntervalPowBase, (int)priority - 1);
                        // An offset reaching this priority's interval wraps to 0; for Priority3
                        // (interval 4), 4 becomes 0 while 3 is kept.
                        if (scanInit >= theScanInterval)
                            scanInit = 0;
                    }
                }
            }

            return scanInit;
        }

        public ushort ParseScanInterval(ScanPriority priority)
        {
            ushort scanInterval = 0;
            if (priority != ScanPriority.Priority0)
            {
                // Priority3 gives 2^2 = 4; the cast to ushort truncates the double result.
                scanInterval = (ushort)Math.Pow(ScanIntervalPowBase, (int)priority - 1);
            }
            return scanInterval;
        }
    }
}
