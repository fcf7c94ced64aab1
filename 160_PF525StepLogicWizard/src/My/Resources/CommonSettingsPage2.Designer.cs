// Strongly typed access to the strings of CommonSettingsPage2.resx (the wizard reads them through My.Resources).
namespace PF525StepLogicWizard.My.Resources
{
    internal class CommonSettingsPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF525StepLogicWizard.CommonSettingsPage2", typeof(CommonSettingsPage2).Assembly));

        internal static string Duplicate => ResourceManager.GetString("Duplicate", Culture);
        internal static string DuplicateDigIns => ResourceManager.GetString("DuplicateDigIns", Culture);
        internal static string PositioningRequired => ResourceManager.GetString("PositioningRequired", Culture);
        internal static string common1_title_1A => ResourceManager.GetString("common1_title_1A", Culture);
        internal static string common1_title_1B => ResourceManager.GetString("common1_title_1B", Culture);
        internal static string common1_title_1C => ResourceManager.GetString("common1_title_1C", Culture);
        internal static string common1_title_1D => ResourceManager.GetString("common1_title_1D", Culture);
    }
}
