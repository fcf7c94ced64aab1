using System;
using System.Collections.Generic;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.RemoteLCD;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.RemoteLCD
{
    /// <summary>The remote LCD page's rules, with the limits of RemoteLCD_PPICD_Constants. Null when allowed.</summary>
    public static class RemoteLCDValidator
    {
        /// <summary>Errors and warnings that the page's own field checks left for the build to report.</summary>
        public static List<string> Errors { get; } = new List<string>();
        public static List<string> Warnings { get; } = new List<string>();

        /// <summary>How long the boot message shows, in seconds: 1..30.</summary>
        public static string ValidateBootMessageDisplayTime(ushort seconds)
        {
            return seconds >= RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageTimeMin && seconds <= RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageTimeMax ? null
                : Validators.RangeMessage(PresentationAndUIRes.RemoteLCD_BootMessageTimeError, "Boot message time",
                    RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageTimeMin, RemoteLCD_PPICD_Constants.RemoteLCD_BootMessageTimeMax);
        }

        /// <summary>
        /// The boot message must fit the screen in its font: each line wraps at the font's columns,
        /// and all the rows it takes must fit the font's rows (e.g. Large: 24 columns × 4 rows).
        /// </summary>
        public static string ValidateBootMessageText(RemoteLCD_CBM_FONT font, string bootMessage)
        {
            int columns, rows;
            switch (font)
            {
                case RemoteLCD_CBM_FONT.Small:
                    columns = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_SMALL_COLUMNS; rows = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_SMALL_ROWS; break;
                case RemoteLCD_CBM_FONT.Large:
                    columns = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_LARGE_COLUMNS; rows = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_LARGE_ROWS; break;
                case RemoteLCD_CBM_FONT.ExtraLarge:
                    columns = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_EXTRALARGE_COLUMNS; rows = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_EXTRALARGE_ROWS; break;
                default:
                    columns = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_DEFAULT_COLUMNS; rows = RemoteLCD_PPICD_Constants.RemoteLCD_BOOTMSG_MAXCHARS_DEFAULT_ROWS; break;
            }
            int used = 0;
            foreach (string line in (bootMessage ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
            {
                used += Math.Max(1, (line.Length + columns - 1) / columns);
            }
            return used <= rows ? null
                : PresentationAndUIRes.RemoteLCD_BootMessageSizeError
                  ?? string.Format("Boot message does not fit the display: at most {0} rows of {1} characters.", rows, columns);
        }

        /// <summary>The backlight-on time in interval mode, in seconds: 10..120.</summary>
        public static string ValidateBacklightTime(ushort seconds)
        {
            return seconds >= RemoteLCD_PPICD_Constants.RemoteLCD_BacklightTime_Min && seconds <= RemoteLCD_PPICD_Constants.RemoteLCD_BacklightTime_Max ? null
                : Validators.RangeMessage(null, Validators.GetFriendlyLabelName(PresentationAndUIRes.BacklightTimeLabelText ?? "Backlight time"),
                    RemoteLCD_PPICD_Constants.RemoteLCD_BacklightTime_Min, RemoteLCD_PPICD_Constants.RemoteLCD_BacklightTime_Max);
        }
    }
}
