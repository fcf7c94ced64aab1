/*
 * Holds three independent flags for whether alarm history, recipes and data logs are visible over
 * FTP; all of them start false.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.SettingsManager
{
    [RuntimeProperty(Name = "FTPSettings")]
    public class FTPSettings
    {
        [RuntimeProperty(Name = "AlarmHistoryVisibleInFTP")]
        public bool AlarmHistoryVisibleInFTP { get; set; }

        [RuntimeProperty(Name = "RecipeVisibleInFTP")]
        public bool RecipeVisibleInFTP { get; set; }

        [RuntimeProperty(Name = "DatalogVisibleInFTP")]
        public bool DatalogVisibleInFTP { get; set; }
    }
}
