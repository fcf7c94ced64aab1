/*
 * Abstract base for the per-family embedded I/O converters. It holds the source IOConfig and TDB
 * info that subclasses set, and declares two abstract targets, ToMicro820 and ToMicro830. It also
 * supplies shared helpers: FilterToDebounce and DebounceToFilter translate between one family's
 * filter enum and the other's debounce enum, and GetValidInputDebounce checks a debounce code
 * against the codes a filter group allows. When the two families differ, subclasses convert first
 * and validate second, and add a warning whenever the validator replaces a value.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;


using SELDALOR.Micro800;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    public abstract class Micro800EmbeddedIOConfig
    {
        protected IOConfig srcCipObj;
        protected ControllerTDBInfo srcTDBInfo;

        /// <summary>
        /// These arrays hold the allowed debounce codes for each input kind. The instance lists
        /// below are built from them, and GetValidInputDebounce searches those lists.
        /// </summary>
        static byte[] _InputDebounce_AC_DC = {0, 1, 2, 3, 4, 5, 6, 7};
        static byte[] _InputDebounce_DC_Only = {0, 1, 2, 3, 4};
        static byte[] _InputDebounce_AC_Only = {0, 5, 6, 7};

        List<byte> dcOnly = new List<byte>(_InputDebounce_DC_Only);
        List<byte> acOnly = new List<byte>(_InputDebounce_AC_Only);
        List<byte> ac_dc = new List<byte>(_InputDebounce_AC_DC);

        protected Micro800EmbeddedIOConfig()
        {
        }

        /// <summary>
        /// Each implementation writes into destCipObj and returns its messages, so an empty list
        /// can mean a conversion with nothing to report or elements of the wrong type.
        /// </summary>
        public abstract List<OutputMessage> ToMicro820(IOConfig destCipObj, ControllerTDBInfo destTDBInfo);
        public abstract List<OutputMessage> ToMicro830(IOConfig destCipObj, ControllerTDBInfo destTDBInfo);

        protected byte FilterToDebounce(UInt16 filter)
        {
            // A value that matches none of the cases returns this initial 0.
            byte debounce = 0;
            switch (filter)
            {
                case (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._5ms:
                    debounce = (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._5ms;
                    break;
                case (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._10ms:
                    debounce = (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._10ms;
                    break;
                case (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._0ms:
                    debounce = (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._0ms;
                    break;
                case (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._250ms:
                    // The long filters map one step up: a 250ms filter becomes a 500ms debounce
                    // and a 500ms filter becomes a 1000ms debounce. DebounceToFilter reverses
                    // both, so 250ms survives a round trip.
                    debounce = (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._500ms;
                    break;
                case (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._500ms:
                    debounce = (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._1000ms;
                    break;
                case (UInt16)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._20ms:
                    debounce = (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._20ms;
                    break;
                default:
                    filter = (byte)EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._Unfiltered;
                    break;
            }

            return debounce;
        }

        protected UInt16 DebounceToFilter(byte debounce)
        {
            // Starting at unfiltered means that any code not matched below comes back as
            // unfiltered, and so does debounce 0ms. A 0ms filter sent through FilterToDebounce and
            // back therefore returns as unfiltered, not as 0ms.
            EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._Unfiltered;
            switch (debounce)
            {
                case (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._5ms:
                    filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._5ms;
                    break;
                case (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._10ms:
                    filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._10ms;
                    break;
                case (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._0ms:
                    filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._Unfiltered;
                    break;
                case (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._500ms:
                    filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._250ms;
                    break;
                case (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._1000ms:
                    filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._500ms;
                    break;
                case (byte)EmbeddedIOInternal.InputDebounceConfigurationElementBlock.eInputDebounce._20ms:
                    filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._20ms;
                    break;
                default:
                    filter = EmbeddedIOInternal.InputFilterConfigurationElementBlock.eInputFilter._Unfiltered;
                    break;
            }

            return (UInt16)filter;
        }

        protected byte GetValidInputDebounce(byte inputDebounce, int groupIndex, out bool resetToDefault)
        {
            resetToDefault = false;
            // Groups 0 and 1 accept only the DC-only codes whatever the catalog; later groups are
            // checked against the current controller's catalog ID.
            if (groupIndex < 2)
            {
                if (dcOnly.Exists(i => i == inputDebounce))
                {
                    return inputDebounce;
                }
            }
            else
            {
                string catlogId = ControllerChangeHelper.GetControllerCatalogID();
                // Only the substrings "AWB", "QBB" and "QWB" select a list, so for a catalog ID
                // containing none of them every code in group 2 and up is reset.
                if (catlogId.Contains("AWB"))
                {
                    // 100-240V AC only
                    if (acOnly.Exists(i => i == inputDebounce))
                    {
                        return inputDebounce;
                    }
                }
                else if (catlogId.Contains("QBB") || catlogId.Contains("QWB"))
                {
                    // 24V AC/DC
                    if (ac_dc.Exists(i => i == inputDebounce))
                    {
                        return inputDebounce;
                    }
                }
            }

            // The reset value 0 is present in every list. Example: group 3, an "AWB" catalog and
            // code 2; 2 is not among 0, 5, 6 and 7, so the result is 0 with resetToDefault true.
            resetToDefault = true;
            return 0;
        }
    }
}
