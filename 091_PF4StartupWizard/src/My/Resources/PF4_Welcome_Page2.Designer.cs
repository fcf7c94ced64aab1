// Strongly typed access to the strings of PF4_Welcome_Page2.resx (the wizard reads them through My.Resources).
namespace PF4StartupWizard.My.Resources
{
    internal class PF4_Welcome_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF4StartupWizard.PF4_Welcome_Page2", typeof(PF4_Welcome_Page2).Assembly));

        internal static string DescriptionRTF => ResourceManager.GetString("DescriptionRTF", Culture);
        internal static string DriveIsRunning => ResourceManager.GetString("DriveIsRunning", Culture);
        internal static string DriveRunning => ResourceManager.GetString("DriveRunning", Culture);
        internal static string ExplanationRTF => ResourceManager.GetString("ExplanationRTF", Culture);
    }
}
