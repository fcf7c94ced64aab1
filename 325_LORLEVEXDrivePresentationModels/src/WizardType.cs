/*
 * Wizard categories whose display names come from localized resources through an attribute.
 */
using LORLEVEX.DrivePresentationModels.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.DrivePresentationModels
{
    /// <summary>
    /// WizardInstance maps Startup, Application and Diagnostic to themselves and any other value to
    /// Other when it groups wizards in the list.
    /// </summary>
    public enum WizardType
    {
        [LocalizedDisplayNameAttribute(typeof(Resources), nameof(Resources.Wizard_Type_Startup))]
        Startup = 1,
        [LocalizedDisplayNameAttribute(typeof(Resources), nameof(Resources.Wizard_Type_Application))]
        Application = 2,
        [LocalizedDisplayNameAttribute(typeof(Resources), nameof(Resources.Wizard_Type_Diagnostic))]
        Diagnostic = 3,
        [LocalizedDisplayNameAttribute(typeof(Resources), nameof(Resources.Wizard_Type_Other))]
        Other = 4
    }
}
