// Strongly typed access to the strings of Resources.resx (the wizard reads them through My.Resources).
namespace RegenConverterWizard.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("RegenConverterWizard.Properties.Resources", typeof(Resources).Assembly));

        internal static string Port13MissingText => ResourceManager.GetString("Port13MissingText", Culture);
        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
    }
}
