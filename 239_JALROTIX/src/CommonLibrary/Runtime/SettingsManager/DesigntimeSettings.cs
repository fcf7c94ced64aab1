/*
 * Holds defaults for screen font size and background color and for text font name, alignment,
 * bold, italic, underline and color, each tagged with a runtime name.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.CommonLibrary.Runtime.SettingsManager
{
    [RuntimeProperty(Name = "DesigntimeSettings")]
    public class DesigntimeSettings
    {
        #region Default screen properties

        /// <summary>
        /// No initial value is set, so a new instance has a font size of 0 and a null font name.
        /// </summary>
        [RuntimeProperty(Name = "ScreenDefaultFontSize")]
        public uint DefaultFontSize { get; set; }

        /// <summary>
        /// Colors are held as plain uint values, and this class sets no range for them.
        /// </summary>
        [RuntimeProperty(Name = "ScreenDefaultBackgroundColor")]
        public uint DefaultScreenBackgroundColor { get; set; }

        #endregion

        #region Default Text Properties

        [RuntimeProperty(Name = "DefaultFontName")]
        public string DefaultFontName { get; set; }

        /// <summary>
        /// Its runtime name is DefaultFontAlign, while the property is named DefaultAlignment.
        /// </summary>
        [RuntimeProperty(Name = "DefaultFontAlign")]
        public EnumAlignment DefaultAlignment { get; set; }

        [RuntimeProperty(Name = "DefaultFontBold")]
        public bool DefaultFontBold { get; set; }

        [RuntimeProperty(Name = "DefaultFontItalic")]
        public bool DefaultFontItalic { get; set; }

        [RuntimeProperty(Name = "DefaultFontUnderline")]
        public bool DefaultFontUnderline { get; set; }

        [RuntimeProperty(Name = "DefaultFontColor")]
        public uint DefaultFontColor { get; set; }

        #endregion
    }
}
