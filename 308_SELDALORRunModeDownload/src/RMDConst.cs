/*
 * Holds constants for the run-mode download commands: the command set id, given as a string and as
 * a Guid with the same value, the command ids, a toolbar group value, and the reserve-space sizes
 * for each RMCReserveSpaceSize level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.RunModeDownload
{
    public static class RmdConst
    {

        /// <summary>
        ///RmdCmdSetId (use in GUIDS.vsct)
        /// </summary>
        public const string guidRMDCmdSetString = "F7D232CD-B8F1-4195-B39A-57B6D2005E14";

        /// <summary>
        /// RmdCmdSetId  use for topmenu and shortcut command
        /// </summary>
        public readonly static Guid guidRMDCmdSet = new Guid("F7D232CD-B8F1-4195-B39A-57B6D2005E14");

        /// <summary>
        /// These ids are paired with guidRMDCmdSet to identify each command.
        /// </summary>
        public const int cmdidEnterRmdMode = 0x100;
        public const int cmdidEnterTestlogic = 0x102;
        public const int cmdidAccept = 0x104;
        public const int cmdidCancel = 0x105;

        /// <summary>
        /// Toolbar Command Group, just for toolbar, not from vsct..
        /// </summary>
        public const int ToolbarValue = 0x1100;

        /// <summary>
        /// From Small upward, each size doubles the one before it: 2048, 4096, 8192, 16384. None
        /// reserves 0.
        /// </summary>
        public const uint RmcReserveNoneSpaceSize = 0U;
        public const uint RmcReserveSmallSpaceSize = 2048U;
        public const uint RmcReserveMediumSpaceSize = 4096U;
        public const uint RmcReserveLargeSpaceSize = 8192U;
        public const uint RmcReserveLargeMemoryControllerSpaceSize = 16384U;
        /// <summary>
        /// Looks up the size for a level. For example, indexing with RMCReserveSpaceSize.Medium
        /// yields 4096. The indexer throws KeyNotFoundException for a level not listed here.
        /// </summary>
        public static Dictionary<RMCReserveSpaceSize, uint> PredefinedRMCMemoryReservationSize = new Dictionary<RMCReserveSpaceSize, uint>
        {
            {RMCReserveSpaceSize.None, RmcReserveNoneSpaceSize},
            {RMCReserveSpaceSize.Small, RmcReserveSmallSpaceSize},
            {RMCReserveSpaceSize.Medium, RmcReserveMediumSpaceSize},
            {RMCReserveSpaceSize.Large, RmcReserveLargeSpaceSize},
            {RMCReserveSpaceSize.LargeMemoryController, RmcReserveLargeMemoryControllerSpaceSize}
        };
    }
}
