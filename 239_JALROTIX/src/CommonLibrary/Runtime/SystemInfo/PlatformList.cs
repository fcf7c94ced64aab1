/*
 * Builds a fixed, static catalogue of device platforms and lets callers look one up by name or by
 * enum value. A table of string rows supplies each platform's feature values, and the static
 * constructor pairs one row with an enum value, name strings, capability flags, an array of four
 * floats, an integer and two resources to create each Platform. The list is built once and shared
 * by every caller; the lookups only read it. A separate static property can hold one current
 * platform, but nothing in this class assigns it.
 */
using System.Collections.Generic;
using System.Linq;

namespace JALROTIX.CommonLibrary.Runtime.SystemInfo
{
    public static class PlatformList
    {
        /// <summary>
        /// Twelve rows of thirteen strings each, passed to Platform as text. Rows are picked by
        /// index below, not by their first column, so inserting or reordering a row changes which
        /// entry receives which features.
        /// </summary>
        private static readonly string[][] _platformFeaturesArray =
        {
            new[] {"2711C-T10C",     "10",     "640",    "480",    "0", "256",    "Yes", "Yes", "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-T6C",      "6",      "320",    "240",    "0", "256",    "Yes", "Yes", "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-T6M",      "6",      "320",    "240",    "0", "2",      "Yes", "Yes", "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-T6T",      "6",      "320",    "240",    "0", "256",    "Yes", "Yes", "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-T4T",      "4",      "480",    "272",    "4", "256",    "Yes", "Yes", "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-T3M",      "3",      "128",    "64",     "0", "2",      "Yes", "No",  "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-K3M",      "3",      "128",    "64",     "10", "2",     "No",  "No",  "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-K2M",      "2",      "128",    "32",     "10", "2",     "No",  "No",  "Yes", "No",  "No", "No",  "No" },
            new[] {"2711C-F2M",      "2",      "128",    "32",     "4",  "2",     "No",  "No",  "Yes", "No",  "No", "No",  "No" },
            new[] {"2711R-T10T",     "10",     "800",    "600",    "0",  "65536", "Yes", "Yes", "Yes", "Yes", "Yes", "Yes", "Yes" },
            new[] {"2711R-T7T",      "7",      "800",    "480",    "0",  "65536", "Yes", "Yes", "Yes", "Yes", "Yes", "Yes", "Yes" },
            new[] {"2711R-T4T",      "4",      "480",    "272",    "4",  "65536", "Yes", "Yes", "Yes", "Yes", "Yes", "Yes", "Yes" }
        };

        /// <summary>
        /// Filled only by the static constructor; readonly fixes the reference, not the contents.
        /// </summary>
        private static readonly List<Platform> m_PlatformList;

        /// <summary>
        /// Starts null and is never assigned in this class; any caller may set it, and the value is
        /// shared by all code using the class.
        /// </summary>
        public static Platform currentPlatform
        {
            get; set;
        }

        /// <summary>
        /// Returns the same List instance every time, not a copy, so a caller that adds or removes
        /// entries changes what FindPlatform searches for everyone.
        /// </summary>
        public static List<Platform> Items
        {
            get { return m_PlatformList; }
        }

        /// <summary>
        /// Runs once, before any static member is first used, so Items is never null for callers;
        /// the row table's initializer runs before this body, so the rows exist when indexed.
        /// Entries are added in a fixed order, first three whose leading argument is 1 and then
        /// nine with 0.
        /// </summary>
        static PlatformList()
        {
            m_PlatformList = new List<Platform>();

            // Takes row 9; in the first three entries the two name strings after the display name
            // differ, and the capability block also sets a sixth flag that later entries leave at
            // its default.
            m_PlatformList.Add(new Platform(1, PlatformTypeEnum.PVc_2711R_T10T, "2711R-T10T_L", "2711R-T10T_P", "PanelView 800 10\" TFT Color",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = true, SupportsColors = true, SupportsEthernet = true, SupportsOrientation = true, SupportsRichSymbols = true, SupportsRSLinx = true
                             },
                _platformFeaturesArray[9],
                new[] { 75.0f, 100.0f, 125.0f, 150.0f }, 1, PVcCommonLibraryStrRes._2711R_T10T, PVcCommonLibraryStrRes._2711R_T10T_Small_L));

            // Same setup as the entry above, fed by row 10.
            m_PlatformList.Add(new Platform(1, PlatformTypeEnum.PVc_2711R_T7T, "2711R-T7T_L", "2711R-T7T_P", "PanelView 800 7\" TFT Color",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = true, SupportsColors = true, SupportsEthernet = true, SupportsOrientation = true, SupportsRichSymbols = true, SupportsRSLinx = true
                             },
                _platformFeaturesArray[10],
                new[] { 75.0f, 100.0f, 125.0f, 150.0f }, 1, PVcCommonLibraryStrRes._2711R_T7T, PVcCommonLibraryStrRes._2711R_T7T_Small_L));

            // Fed by row 11; its float array starts at 100 rather than 75, and its integer
            // argument is 0, not 1.
            m_PlatformList.Add(new Platform(1, PlatformTypeEnum.PVc_2711R_T4T, "2711R-T4T_L", "2711R-T4T_P", "PanelView 800 4\" TFT Color",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = true, SupportsColors = true, SupportsEthernet = true, SupportsOrientation = true, SupportsRichSymbols = true, SupportsRSLinx = true
                             },
                _platformFeaturesArray[11],
                new[] { 100.0f, 125.0f, 150.0f, 175.0f }, 0, PVcCommonLibraryStrRes._2711R_T4T, PVcCommonLibraryStrRes._2711R_T4T_Small_L));

            // From here on the leading argument is 0, animation, orientation and rich symbols are
            // off, and the sixth flag is left unset; this entry takes row 0.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_T10C, "2711C-T10C", "2711C-T10C", "PanelView C1000 Color",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = true, SupportsEthernet = true, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[0],
                new[] { 75.0f, 100.0f, 125.0f, 150.0f }, 1, PVcCommonLibraryStrRes._2711C_T10C, PVcCommonLibraryStrRes._2711C_T10C_Small_L));

            // Takes row 1, with the float array shifted to 100 through 175 and an integer argument
            // of 0.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_T6C, "2711C-T6C", "2711C-T6C", "PanelView C600 Color",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = true, SupportsEthernet = true, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[1],
                new[] { 100.0f, 125.0f, 150.0f, 175.0f }, 0, PVcCommonLibraryStrRes._2711C_T6C, PVcCommonLibraryStrRes._2711C_T6C_Small_L));

            // Takes row 3, while row 2 goes to the next entry, so list order and row order differ
            // here.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_T6T, "2711C-T6T", "2711C-T6T", "PanelView C600 TFT Color",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = true, SupportsEthernet = true, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[3],
                new[] { 100.0f, 125.0f, 150.0f, 175.0f }, 0, PVcCommonLibraryStrRes._2711C_T6C, PVcCommonLibraryStrRes._2711C_T6C_Small_L));

            // Takes row 2; colors are off, and the pairing of this enum value with its row rests
            // only on the index literal.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_T6M, "2711C-T6M", "2711C-T6M", "PanelView C600 Monochrome",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = false, SupportsEthernet = true, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[2],
                new[] { 100.0f, 125.0f, 150.0f, 175.0f }, 0, PVcCommonLibraryStrRes._2711C_T6M, PVcCommonLibraryStrRes._2711C_T6C_Small_L));

            // Takes row 4, with the same flags, floats and integer argument as the color entries
            // above it.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_T4T, "2711C-T4T", "2711C-T4T", "PanelView C400 TFT Color",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = true, SupportsEthernet = true, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[4],
                new[] { 100.0f, 125.0f, 150.0f, 175.0f }, 0, PVcCommonLibraryStrRes._2711C_T4T, PVcCommonLibraryStrRes._2711C_T4T_Small_L));

            // Takes row 5; from here on Ethernet is off too, every listed capability is false, and
            // the float array becomes 100, 150, 200, 300.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_T3M, "2711C-T3M", "2711C-T3M", "PanelView C300 Touch",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = false, SupportsEthernet = false, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[5],
                new[] { 100.0f, 150.0f, 200.0f, 300.0f }, 1, PVcCommonLibraryStrRes._2711C_T3M, PVcCommonLibraryStrRes._2711C_T3M_Small_L));

            // Takes row 6, with the same flags, floats and integer argument of 1 as the entry
            // above.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_K3M, "2711C-K3M", "2711C-K3M", "PanelView C300 Function Key",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = false, SupportsEthernet = false, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[6],
                new[] { 100.0f, 150.0f, 200.0f, 300.0f }, 1, PVcCommonLibraryStrRes._2711C_K3M, PVcCommonLibraryStrRes._2711C_K3M_Small_L));

            // Takes row 7; here and in the last entry the integer argument is 2.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_K2M, "2711C-K2M", "2711C-K2M", "PanelView C200 Keypad",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = false, SupportsEthernet = false, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[7],
                new[] { 100.0f, 150.0f, 200.0f, 300.0f }, 2, PVcCommonLibraryStrRes._2711C_K2M, PVcCommonLibraryStrRes._2711C_K2M_Small_L));

            // Takes row 8, the last unused row, so each of the twelve rows goes to exactly one
            // entry.
            m_PlatformList.Add(new Platform(0, PlatformTypeEnum.PVc_2711C_F2M, "2711C-F2M", "2711C-F2M", "PanelView C200 Function Key",
                new PLATFORMCAPABILITIES()
                             {
                                 SupportsAnimation = false, SupportsColors = false, SupportsEthernet = false, SupportsOrientation = false, SupportsRichSymbols = false
                             },
                _platformFeaturesArray[8],
                new[] { 100.0f, 150.0f, 200.0f, 300.0f }, 2, PVcCommonLibraryStrRes._2711C_F2M, PVcCommonLibraryStrRes._2711C_F2M_Small_L));
        }

        /// <summary>
        /// Compares the name with ordinal, case-sensitive equality against three name fields of
        /// each entry in list order and returns the first hit, or the default Platform value when
        /// nothing matches.
        /// </summary>
        public static Platform FindPlatform(string platformName)
        {
            return Items.FirstOrDefault(x => x.PlatformName.PlatformDisplayName == platformName
                    || x.PlatformName.PlatformNameLandscape == platformName
                    || x.PlatformName.PlatformNamePortrait == platformName);
        }

        /// <summary>
        /// Returns the first entry whose PlatformType equals the given value, or the default
        /// Platform value if none was built for it; every entry here has a distinct enum value, so
        /// at most one can match.
        /// </summary>
        public static Platform FindPlatform(PlatformTypeEnum platformEnum)
        {
            return Items.FirstOrDefault(x => x.PlatformType == platformEnum);
        }
    }
}
