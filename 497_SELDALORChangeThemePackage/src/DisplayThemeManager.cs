using System.Collections.Generic;
using SELDALOR.DisplayThemeManagerService;

namespace SELDALOR.ChangeThemePackage
{
    /// <summary>
    /// The display theme in which ladder instructions are named: CCW names, or Logix names where the
    /// theme maps them. The theme is one for the whole program, whichever instance reads it.
    /// </summary>
    public class DisplayThemeManager : IDisplayThemeManagerService
    {
        private static ThemeConstants.ThemeType currentTheme = ThemeConstants.ThemeType.CcwTheme;
        private static readonly Dictionary<string, string> LogixInstructionBlockMapping = new Dictionary<string, string>();

        public event ThemeChangedEventHandler ThemeChangedHandeler;

        public ThemeConstants.ThemeType CurrentTheme
        {
            get { return currentTheme; }
            set
            {
                if (currentTheme == value)
                {
                    return;
                }

                currentTheme = value;
                if (this.ThemeChangedHandeler != null)
                {
                    this.ThemeChangedHandeler(this, new ThemeChangedEventArgs(value));
                }
            }
        }

        public string ThemeTypeConvertToTheme()
        {
            return currentTheme == ThemeConstants.ThemeType.LogixTheme ? ThemeConstants.LogixTheme : ThemeConstants.CcwTheme;
        }

        /// <summary>CCW instruction names to the names shown for them: none in the CCW theme.</summary>
        public Dictionary<string, string> InstructionBlockMapping
        {
            get
            {
                return currentTheme == ThemeConstants.ThemeType.LogixTheme
                    ? new Dictionary<string, string>(LogixInstructionBlockMapping)
                    : new Dictionary<string, string>();
            }
        }
    }
}
