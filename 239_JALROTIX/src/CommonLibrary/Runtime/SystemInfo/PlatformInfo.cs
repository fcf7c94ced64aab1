/*
 * Lists the supported hardware platforms, a set of per-platform capability flags, and the screen
 * orientations.
 */
using System.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.SystemInfo
{
    public enum PlatformTypeEnum : int
    {
        /// <summary>
        /// Only UNKNOWN lacks a Description attribute; each other member carries its model code as
        /// the Description text.
        /// </summary>
        UNKNOWN = 0,
        [Description("2711C-T10C")]
        PVc_2711C_T10C = 1,
        [Description("2711C-T6C")]
        PVc_2711C_T6C = 2,
        [Description("2711C-T6T")]
        PVc_2711C_T6T = 3,
        [Description("2711C-T6M")]
        PVc_2711C_T6M = 4,
        [Description("2711C-T4T")]
        PVc_2711C_T4T = 5,
        [Description("2711C-T3M")]
        PVc_2711C_T3M = 6,
        [Description("2711C-K3M")]
        PVc_2711C_K3M = 7,
        [Description("2711C-K2M")]
        PVc_2711C_K2M = 8,
        [Description("2711C-F2M")]
        PVc_2711C_F2M = 9,
        [Description("2711R-T10T")]
        PVc_2711R_T10T = 10,

        [Description("2711R-T7T")]
        PVc_2711R_T7T = 11,

        [Description("2711R-T4T")]
        PVc_2711R_T4T = 12
    }

    /// <summary>
    /// Being a struct, a default or new instance starts with every capability false until each flag
    /// is set.
    /// </summary>
    public struct PLATFORMCAPABILITIES
    {
        public bool SupportsEthernet;
        public bool SupportsColors;
        public bool SupportsOrientation;
        public bool SupportsRichSymbols;
        public bool SupportsAnimation;   
        public bool SupportsRSLinx;
    };

    public enum PlatformOrientation
    {
        Portrait = 0,
        Landscape = 1,
    };

}
