// Strongly typed access to the strings of CommonSetPage2.resx (the wizard reads them through My.Resources).
namespace PF525StepLogicWizard.My.Resources
{
    internal class CommonSetPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF525StepLogicWizard.CommonSetPage2", typeof(CommonSetPage2).Assembly));

        internal static string Duplicate => ResourceManager.GetString("Duplicate", Culture);
        internal static string DuplicateDigIns => ResourceManager.GetString("DuplicateDigIns", Culture);
        internal static string StepLogicRequired => ResourceManager.GetString("StepLogicRequired", Culture);
        internal static string common_title1 => ResourceManager.GetString("common_title1", Culture);
    }
}
