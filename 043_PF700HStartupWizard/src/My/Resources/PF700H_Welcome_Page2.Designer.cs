// Strongly typed access to the strings of PF700H_Welcome_Page2.resx (the wizard reads them through My.Resources).
namespace PF700HStartupWizard.My.Resources
{
    internal class PF700H_Welcome_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700HStartupWizard.PF700H_Welcome_Page2", typeof(PF700H_Welcome_Page2).Assembly));

        internal static string DriveIsRunning => ResourceManager.GetString("DriveIsRunning", Culture);
        internal static string DriveRunning => ResourceManager.GetString("DriveRunning", Culture);
        internal static string Welcome => ResourceManager.GetString("Welcome", Culture);
    }
}
