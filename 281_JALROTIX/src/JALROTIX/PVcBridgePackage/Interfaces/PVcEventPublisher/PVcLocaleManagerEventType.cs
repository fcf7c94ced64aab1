/*
 * Names the locale events a subscriber can pick, covering the application language, its text, and
 * the preference list.
 */
namespace JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher
{
    public enum PVcLocaleManagerEventType
    {
        AppLanguageChanged,
        AppLanguageTextChanged,
        LocalePreferenceListChanged
    }
}
