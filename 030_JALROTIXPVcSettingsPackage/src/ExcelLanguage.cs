using System.Collections.Generic;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// One language column read from a spreadsheet: its title, "name (number)", and its texts by
    /// text id.
    /// </summary>
    public class ExcelLanguage
    {
        public ExcelLanguage()
        {
            Texts = new Dictionary<int, string>();
        }

        public string LanguageName { get; set; }

        public Dictionary<int, string> Texts { get; private set; }
    }
}
