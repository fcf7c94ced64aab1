using System.Collections.Generic;
using System.Windows;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

using SELDALOR.Micro800;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    /// Converts embedded I/O from a source that holds per-group debounce codes
    /// (EmbeddedIODataElement820) into either destination layout.
    /// </summary>
    public class M820EmbeddedIOConfig : M830EmbeddedIOConfig
    {
        public M820EmbeddedIOConfig(IOConfig cipObj, ControllerTDBInfo tdbInfo) : base (cipObj, tdbInfo) { }

        public override List<OutputMessage> ToMicro830(IOConfig destCipObj, ControllerTDBInfo destTDBInfo)
        {
            List<OutputMessage> outputMsgs = new List<OutputMessage>();

            EmbeddedIODataElement820 srcDataElement = srcCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement820;
            EmbeddedIODataElement830 destDataElement = destCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement830;
            EmbeddedIOConfigElement srcConfigElement = srcCipObj.EmbeddedIO.ConfigElement;
            EmbeddedIOConfigElement destConfigElement = destCipObj.EmbeddedIO.ConfigElement;
            // If any element is missing, the destination stays untouched and no messages are
            // returned.
            if (srcDataElement == null ||
                srcConfigElement == null ||
                destDataElement == null ||
                destConfigElement == null)
            {
                return outputMsgs;
            }

            // destination number is smaller than source number
            if (srcTDBInfo.NumEmIn > destTDBInfo.NumEmIn)
            {
                var msg = new OutputMessage(
                        string.Format(PresentationAndUIRes.ControllerChangeDeleteEmbeddedIOWarningMessage, destTDBInfo.NumEmIn, srcTDBInfo.NumEmIn - 1),
                        MessageType.Warning);
                outputMsgs.Add(msg);
            }


            // Due to potential different in filterGroup counts between source and destination
            // we need to potentially not transfer all items to the Micro830 filter list.
            // The Micro830 has a configured filter for every controller input, so we know one has to exist.
            // to handle a case of a filters incoming count >= mine, but mine >= theirs, we do a cap
            int numDestFilters = (int)destTDBInfo.NumFilGp;
            // The loop stops at the smaller of the source group count and NumFilGp. With 4 source
            // groups and 3 destination groups, the fourth is dropped without a message. Indexing
            // InputFilters assumes the destination has at least NumFilGp entries.
            for (int filterGroupNum = 0; filterGroupNum < srcDataElement.InputDebounces.Count && filterGroupNum < numDestFilters; filterGroupNum++)
            {
                var sourceInputDebounce = srcDataElement.InputDebounces[filterGroupNum];
                var destInputFilter = destDataElement.InputFilters[filterGroupNum];
                if (sourceInputDebounce != null && destInputFilter != null)
                {
                    bool resetToDefault = false;
                    var inputFilter = GetValidInputFilter(DebounceToFilter(sourceInputDebounce.InputDebounce), out resetToDefault);
                    if (resetToDefault)
                    {
                        OutputMessage msg = new OutputMessage(
                                string.Format(PresentationAndUIRes.ControllerChangeInvalidInputFilterWarningMessage, PPICDConstants.FilterGroups[filterGroupNum].Min, PPICDConstants.FilterGroups[filterGroupNum].Max),
                                MessageType.Warning);
                        outputMsgs.Add(msg);
                    }

                    // Debounce codes are mapped to filter codes, and a code with no mapping
                    // becomes unfiltered.
                    destInputFilter.InputFilter = inputFilter;
                }
            }


            // This note is always added, whatever was copied above.
            outputMsgs.Add(new OutputMessage(
                            PresentationAndUIRes.ControllerChangeEmbeddedIOGainOffsetWarning,
                            MessageType.Information));

            return outputMsgs;
        }

        public override List<OutputMessage> ToMicro820(IOConfig destCipObj, ControllerTDBInfo destTDBInfo)
        {
            List<OutputMessage> outputMsgs = new List<OutputMessage>();

            // All of these should be not null since we had constructed MMicro820EmbeddedIOConfig
            // with specific DAtaElement in ConstructorMicro800EmbeddedIOConfig()
            EmbeddedIODataElement820 srcDataElement = srcCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement820;
            EmbeddedIODataElement820 destDataElement = destCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement820;
            EmbeddedIOConfigElement destConfigElement = destCipObj.EmbeddedIO.ConfigElement;
            if (destDataElement == null ||
                destConfigElement == null)
            {
                return outputMsgs;
            }

            // Due to potential different in filterGroup counts between source and destination
            // we need to potentially not transfer all items to the Micro830 filter list.
            // to handle a case of a filters count >= mine, but mine >= theirs, we do a cap
            int numDestFilters = (int)destTDBInfo.NumFilGp;
            // The same cap applies here: only groups below both counts are copied.
            for (int filterGroupNum = 0; filterGroupNum < srcDataElement.InputDebounces.Count && filterGroupNum < numDestFilters; filterGroupNum++)
            {
                var sourceInputDebounce = srcDataElement.InputDebounces[filterGroupNum];
                var destInputDebounce = destDataElement.InputDebounces[filterGroupNum];

                if (destInputDebounce != null)
                {
                    bool resetToDefault = false;
                    // A debounce outside the set allowed for this group is replaced with 0 and
                    // reported with the group's Min and Max.
                    byte debounce = GetValidInputDebounce(sourceInputDebounce.InputDebounce, filterGroupNum, out resetToDefault);
                    if (resetToDefault)
                    {
                        OutputMessage msg = new OutputMessage(
                                string.Format(PresentationAndUIRes.ControllerChangeInvalidInputFilterWarningMessage, PPICDConstants.FilterGroups[filterGroupNum].Min, PPICDConstants.FilterGroups[filterGroupNum].Max),
                                MessageType.Warning);
                        outputMsgs.Add(msg);
                    }

                    destInputDebounce.InputDebounce = debounce;
                }
            }

            // Calibrations are assigned whole from the source and are not checked per group.
            destDataElement.InputCalibrations = srcDataElement.InputCalibrations;
            destDataElement.OutputCalibrations = srcDataElement.OutputCalibrations;

            return outputMsgs;
        }
    }
}
