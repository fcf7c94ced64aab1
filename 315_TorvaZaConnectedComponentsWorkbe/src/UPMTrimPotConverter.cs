/*
 * Copies trim-pot limits and values for one UP slot from the source configuration into the working
 * trim-pot object held by ControllerChangeHelper. It selects the destination entries whose ID
 * encodes that slot and, for each, copies the source entry with the same ID.
 */
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class UPMTrimPotConverter : FeatureConverterBase
    {
        public UPMTrimPotConverter()
        {
        }

        public override List<OutputMessage> Convert(ControllerFeature feature, int slotIndex, ControllerConfiguration srcConfig, ref ControllerConfiguration destConfig)
        {
            this.outputMsgs.Clear();

            // Only the feature's first CIP GUID is used; it identifies the trim-pot object in both
            // configurations.
            Guid id = feature.CIPGuids.First<Guid>();
            TrimPot destTrimPot = ControllerChangeHelper.GetWorkingConfigObject(id) as TrimPot;
            TrimPot srcTrimPot = srcConfig.GetConfigObject(id) as TrimPot;
            if (srcTrimPot == null)
            {
                return this.outputMsgs;
            }

            // Bits 8 to 12 of an ID hold a one-based slot number. For ID 0x0205, (0x0200 >> 8) - 1
            // = 1, so it matches slotIndex 1.
            foreach (ushort tpID in destTrimPot.TrimPots.Where(tpData => (((tpData.ID & 0x1F00) >> 8) - 1 == slotIndex)).Select(tpData => tpData.ID))
            {
                TrimPotData destTrimPotData = destTrimPot.TrimPots.First(tpData => tpData.ID == tpID);
                // FirstOrDefault lets a source that lacks the ID leave that destination entry
                // unchanged.
                TrimPotData srcTrimPotData = srcTrimPot.TrimPots.FirstOrDefault(tpData => tpData.ID == tpID);
                if (destTrimPotData != null && srcTrimPotData != null)
                {
                    destTrimPotData.LowerLimit = srcTrimPotData.LowerLimit;
                    destTrimPotData.UpperLimit = srcTrimPotData.UpperLimit;
                    destTrimPotData.Value = srcTrimPotData.Value;
                }
            }
            return this.outputMsgs;
        }
    }
}
