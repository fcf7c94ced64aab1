// Strongly typed access to the strings of CommonSettings2_2.resx (the wizard reads them through My.Resources).
namespace PF525StepLogicWizard.My.Resources
{
    internal class CommonSettings2_2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF525StepLogicWizard.CommonSettings2_2", typeof(CommonSettings2_2).Assembly));

        internal static string common2_title_1A => ResourceManager.GetString("common2_title_1A", Culture);
        internal static string common2_title_1B => ResourceManager.GetString("common2_title_1B", Culture);
        internal static string common2_title_1C => ResourceManager.GetString("common2_title_1C", Culture);
        internal static string common2_title_1D => ResourceManager.GetString("common2_title_1D", Culture);
    }
}
