/*
 * Fixed limits for the remote LCD: default, minimum and maximum for contrast, backlight time and
 * boot-message display time, plus how many boot-message characters fit at each font size. The
 * fields are static readonly, not const, so other assemblies read the values at run time instead
 * of copying them in when they are compiled.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.RemoteLCD
{
    public static class RemoteLCD_PPICD_Constants
    {
        /// <summary>
        /// The default contrast of 50 sits midway in the 0 to 100 range below.
        /// </summary>
        public static readonly ushort RemoteLCD_Contrast_Default = 50;
        public static readonly ushort RemoteLCD_Contrast_Min = 0;
        public static readonly ushort RemoteLCD_Contrast_Max = 100;

        public static readonly ushort RemoteLCD_BacklightTime_Default = 30;
        public static readonly ushort RemoteLCD_BacklightTime_Min = 10;
        public static readonly ushort RemoteLCD_BacklightTime_Max = 120;

        /// <summary>
        /// Each capacity equals its font's columns times rows from the fields below: small 24 × 8 =
        /// 192, large 24 × 4 = 96, extra large 12 × 4 = 48, default 32 × 8 = 256.
        /// </summary>
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_SMALL = 192;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_LARGE = 96;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_EXTRALARGE = 48;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_DEFAULT = 256;

        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_SMALL_COLUMNS = 24;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_SMALL_ROWS = 8;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_LARGE_COLUMNS = 24;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_LARGE_ROWS = 4;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_EXTRALARGE_COLUMNS = 12;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_EXTRALARGE_ROWS = 4;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_DEFAULT_COLUMNS = 32;
        public static readonly int RemoteLCD_BOOTMSG_MAXCHARS_DEFAULT_ROWS = 8;

        public static readonly int RemoteLCD_BootMessageSizeInWords = 256;

        public static readonly int RemoteLCD_BootMessageTimeDefault = 3;
        public static readonly int RemoteLCD_BootMessageTimeMin = 1;
        public static readonly int RemoteLCD_BootMessageTimeMax = 30;
        /// <summary>
        /// This pair is wider than the 1 to 30 range above, and 0 to 255 is the full span of an
        /// unsigned byte.
        /// </summary>
        public static readonly int RemoteLCD_BootMessageTimeValidMin = 0;
        public static readonly int RemoteLCD_BootMessageTimeValidMax = 255;
    }
}
