/*
 * Converts the embedded I/O settings of a source controller whose data element is the 830 type
 * into either an 830 or an 820 destination. The constructor stores the source IOConfig and its TDB
 * info in the base-class fields. Each To method reads those fields, writes directly into the
 * destination's data and config elements, and returns the warnings it produced. ToMicro830 copies
 * filters one for one and also copies latch and edge bits, while ToMicro820 turns each filter into
 * a debounce code with the base-class helpers and checks it per filter group.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

using SELDALOR.Micro800;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public class M830EmbeddedIOConfig : Micro800EmbeddedIOConfig
    {
        /// <summary>
        /// Every later To call reads the source objects stored here, so one instance serves one
        /// source configuration.
        /// </summary>
        public M830EmbeddedIOConfig(IOConfig cipObj, ControllerTDBInfo tdbInfo)
        {
            this.srcCipObj = cipObj;
            this.srcTDBInfo = tdbInfo;
        }

        protected UInt16 GetValidInputFilter(UInt16 inputFilter, out bool resetToDefault)
        {
            // The flag starts false, so every path that keeps the value reports no change.
            resetToDefault = false;

            // DC Only supports a limited set of filters
            if (ControllerChangeHelper.GetControllerInputType() == ControllerInputType.DC_12_24)
            {
                // _Strict_ rule:
                // a filter outside the supported set is replaced with unfiltered,
                // the supported options are kept.
                if ((inputFilter == (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._20ms) ||
                    (inputFilter == (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._250ms) ||
                    (inputFilter == (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._500ms) ||
                    (inputFilter == (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._Unfiltered))
                {
                    // When the controller input type is DC_12_24, only these four values are kept;
                    // any other value, such as 5ms or 10ms, becomes unfiltered and the flag is set
                    // so the caller can warn.
                    return inputFilter;
                }
                else
                {
                    resetToDefault = true;
                    return (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._Unfiltered;
                }
            }

            // For any other controller input type the value passes through unchecked. The input
            // type comes from ControllerChangeHelper, not from either TDB info.
            return inputFilter;
        }

        public override List<OutputMessage> ToMicro830(IOConfig destCipObj, ControllerTDBInfo destTDBInfo)
        {
            List<OutputMessage> outputMsgs = new List<OutputMessage>();

            EmbeddedIODataElement830 srcDataElement = srcCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement830;
            EmbeddedIODataElement830 destDataElement = destCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement830;
            EmbeddedIOConfigElement srcConfigElement = srcCipObj.EmbeddedIO.ConfigElement;
            EmbeddedIOConfigElement destConfigElement = destCipObj.EmbeddedIO.ConfigElement;
            // An 'as' cast gives null when an element is not the 830 type, so a mismatched source
            // or destination returns an empty list and nothing is copied.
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
                // The message gets the destination count and the source count minus one; a
                // 24-input source and a 12-input destination give 12 and 23.
                var msg = new OutputMessage(
                        string.Format(PresentationAndUIRes.ControllerChangeDeleteEmbeddedIOWarningMessage, destTDBInfo.NumEmIn, srcTDBInfo.NumEmIn - 1),
                        MessageType.Warning);
                outputMsgs.Add(msg);
            }


            // Due to potential different in filterGroup counts between source and destination
            // we need to potentially not transfer all items to the Micro830 filter list.
            // The Micro830 has a configured filter for every controller input, so we know one has to exist.
            // so we have to be precise here
            int numDestFilters = (int)destTDBInfo.NumFilGp;
            // The loop stops at the smaller of the source filter count and the destination's
            // NumFilGp, so 4 source filters with NumFilGp 2 copy only groups 0 and 1. The
            // destination list is indexed without a bounds check, so it must hold at least that
            // many entries.
            for (int filterGroupNum = 0; filterGroupNum < srcDataElement.InputFilters.Count && filterGroupNum < numDestFilters; filterGroupNum++)
            {
                var sourceInputFilter = srcDataElement.InputFilters[filterGroupNum];
                var destInputFilter = destDataElement.InputFilters[filterGroupNum];

                // A null entry on either side is skipped, and that destination filter keeps its
                // previous value.
                if (sourceInputFilter != null && destInputFilter != null)
                {
                    bool resetToDefault = false;
                    var filter = sourceInputFilter.InputFilter;
                    filter = GetValidInputFilter(filter, out resetToDefault);
                    if (resetToDefault)
                    {
                        // The range text comes from PPICDConstants.FilterGroups at the same group
                        // index, so that table needs an entry for every group that is copied.
                        OutputMessage msg = new OutputMessage(
                                string.Format(PresentationAndUIRes.ControllerChangeInvalidInputFilterWarningMessage, PPICDConstants.FilterGroups[filterGroupNum].Min, PPICDConstants.FilterGroups[filterGroupNum].Max),
                                MessageType.Warning);
                        outputMsgs.Add(msg);
                    }

                    destInputFilter.InputFilter = filter;
                }
            }

            // Due to different in allowed input counts between source and destination controllers,
            // be sure we don't exceed the max input configured for the current controller
            int numMyInputs = Math.Min(Math.Min((int)destTDBInfo.NumEmIn, (int)srcTDBInfo.NumEmIn), 16);
            // The count is capped at 16 as well as at both input counts; 24 source inputs and 12
            // destination inputs copy bits 0 to 11.
            for (int iCount = 0; iCount < numMyInputs; iCount++)
            {
                // Each bit is set from the source one at a time, so destination bits at or above
                // numMyInputs keep their previous values in the latch mask, latch state and edge
                // configuration.
                destDataElement.InputLatch.Mask = BitMath.SetBit(destDataElement.InputLatch.Mask, iCount, BitMath.BitIsSet(srcDataElement.InputLatch.Mask, iCount));

                destDataElement.InputLatch.State = BitMath.SetBit(destDataElement.InputLatch.State, iCount, BitMath.BitIsSet(srcDataElement.InputLatch.State, iCount));

                destConfigElement.EIIEdgeConfigure = BitMath.SetBit(destConfigElement.EIIEdgeConfigure, iCount, BitMath.BitIsSet(srcConfigElement.EIIEdgeConfigure, iCount));
            }

            return outputMsgs;
        }

        public override List<OutputMessage> ToMicro820(IOConfig destCipObj, ControllerTDBInfo destTDBInfo)
        {
            List<OutputMessage> outputMsgs = new List<OutputMessage>();

            // Here the destination must be the 820 type; otherwise the cast gives null and the
            // method returns an empty list.
            EmbeddedIODataElement830 srcDataElement = srcCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement830;
            EmbeddedIODataElement820 destDataElement = destCipObj.EmbeddedIO.DataElement as EmbeddedIODataElement820;
            EmbeddedIOConfigElement srcConfigElement = srcCipObj.EmbeddedIO.ConfigElement;
            EmbeddedIOConfigElement destConfigElement = destCipObj.EmbeddedIO.ConfigElement;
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


            //Due to potential different in filterGroup counts between source and destination,
            //we need to potentially not transfer all items to the Micro820 filter list.
            int numDestFilters = (int)destTDBInfo.NumFilGp;
            for (int filterGroupNum = 0; filterGroupNum < srcDataElement.InputFilters.Count && filterGroupNum < numDestFilters; filterGroupNum++)
            {
                var sourceInputFilter = srcDataElement.InputFilters[filterGroupNum];
                var destInputDebounce = destDataElement.InputDebounces[filterGroupNum];

                if (sourceInputFilter != null && destInputDebounce != null)
                {
                    bool resetToDefault = false;
                    // The filter is first mapped to a debounce code and then checked against the
                    // codes this group index allows; an invalid code becomes 0 and raises the
                    // warning.
                    byte debounce = FilterToDebounce(sourceInputFilter.InputFilter);
                    debounce = GetValidInputDebounce(debounce, filterGroupNum, out resetToDefault);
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


            // This path writes only debounce codes on the 820 destination; latch, edge and
            // calibration data are left as they were.
            return outputMsgs;
        }
    }
}
