using System;
using System.Collections.Generic;

namespace SELDALOR.DisplayThemeManagerService
{
    public class ThemeChangedEventArgs : EventArgs
    {
        public ThemeConstants.ThemeType CurrentTheme { get; set; }

        /// <summary>
        /// The theme passed in becomes CurrentTheme.
        /// </summary>
        public ThemeChangedEventArgs(
            ThemeConstants.ThemeType currentTheme)
        {
            this.CurrentTheme = currentTheme;
        }
    }

    /// <summary>
    /// Only the enum and two mutable static strings are declared here, so this class has no
    /// constructor; it pairs each ThemeType member with a theme-name string of the same meaning.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1053:StaticHolderTypesShouldNotHaveConstructors",
        Justification = "System.Windows.Media does not have access to constants in System.Diagnostics and can't be used in place of this if replaced with Enum.")]
    public static class ThemeConstants
    {
        /// <summary>
        /// These fields are not readonly, so any code can reassign them at run time and change the
        /// names that theme values map to.
        /// </summary>
        public static string CcwTheme = "CCW";
        public static string LogixTheme = "Logix";

        public enum ThemeType
        {
            CcwTheme,
            LogixTheme
        }

    }

    ///The interface definition exposed for integration of CCW Instructions.   
    // Services are found by GUID, and Mono gives a type with no Guid attribute the empty GUID: this one is new.
    [System.Runtime.InteropServices.Guid("1b092318-f8cc-49cf-a288-5f23034bb91e")]
    public interface IDisplayThemeManagerService
    {
        //The event fired when the User changes the theme. 
        event ThemeChangedEventHandler ThemeChangedHandeler;

        //The property that holds the current theme. 
        ThemeConstants.ThemeType CurrentTheme { get; set; }

        //A function to convert ThemeConstants.ThemeType into a theme name.
        string ThemeTypeConvertToTheme();

        //The Dictionary that maps the CCW Instruction into the Logix theme for the new instruction block.
        Dictionary<string, string> InstructionBlockMapping { get; }
    }

    /// <summary>
    /// Handlers receive the newly selected theme in e.CurrentTheme.
    /// </summary>
    public delegate void ThemeChangedEventHandler(object sender, ThemeChangedEventArgs e); // Event Signature.
}
