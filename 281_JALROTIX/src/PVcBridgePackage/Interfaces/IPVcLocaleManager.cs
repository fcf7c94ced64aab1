/*
 * Declares a COM-visible contract for languages and localized text. Locale preferences are keyed
 * by EnumLanguage and can be added or removed in batches, with one bool result per language. The
 * startup language and the current application language are set separately. Text records are read
 * by int id and edited by string or by named property.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;


namespace PVcBridgePackage.Interfaces
{
    [ComVisibleAttribute(true),
    Guid("4058B206-3815-4073-A7F0-39194F36B5CD")]
    public interface IPVcLocaleManager
    {

        bool GetLocalePreferences(out List<EnumLanguage> languages);

        /// <summary>
        /// This returns void, so each language's outcome is reported only through results.
        /// </summary>
        void AddLocalePreferences(List<EnumLanguage> languages, out List<bool> results);

        void RemoveLocalePreferences(List<EnumLanguage> languages, out List<bool> results);

        bool GetStartupLanguage(out EnumLanguage language);

        bool SetStartupLanguage(EnumLanguage language);

        bool GetApplicationLanguage(out EnumLanguage language);

        bool SetApplicationLanguage(EnumLanguage language);

        bool GetLocalePreference(EnumLanguage language, ref LocalePreference pref);

        bool SetLocalePreference(EnumLanguage language, LocalePreference pref);

        bool SetLanguageFilter(EnumLanguage language);

        bool GetTextRecords(List<int> ids, out List<TextRecord> textRecords);

        bool SetTextString(int id, string textString);

        bool SetLocalePreferenceProperty(EnumLanguage language, string propertyName, object value);

        /// <summary>
        /// This getter and GetTextProperty return void, so they give no success flag.
        /// </summary>
        void GetLocalePreferenceProperty(EnumLanguage language, string propertyName, out object value);

        bool SetTextProperty(int id, string rtPropName, object value);

        void GetTextProperty(int id, string rtPropName, out object value);
    }
}
