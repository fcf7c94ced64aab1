/*
 * Turns an enum value into display text, using the DisplayName attribute on its field when present
 * and otherwise the member's own name.
 */
namespace ZalveLia.Workbench.Globalization {
    using System;
    using System.ComponentModel;

    public static class EnumExtensions {
        public static string GetName(this Enum enumValue) {
            var attribute = enumValue.GetType().GetField(enumValue.ToString());
            // Derived attribute types also match, so a subclass that overrides DisplayName
            // supplies its own text.
            var displayName = (DisplayNameAttribute[])attribute.GetCustomAttributes(typeof(DisplayNameAttribute), false);
            if (displayName != null && displayName.Length > 0) {
                return displayName[0].DisplayName;
            }
            else {
                return enumValue.ToString();
            }
        }
    }
}
