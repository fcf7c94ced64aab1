// Strongly typed access to the strings of PF700VC_Welcome_Page2.resx (the wizard reads them through My.Resources).
namespace PF700VCStartupWizard.My.Resources
{
    internal class PF700VC_Welcome_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700VCStartupWizard.PF700VC_Welcome_Page2", typeof(PF700VC_Welcome_Page2).Assembly));

        internal static string DriveIsRunning => ResourceManager.GetString("DriveIsRunning", Culture);
        internal static string DriveRunning => ResourceManager.GetString("DriveRunning", Culture);
        internal static string PowerFlex700 => ResourceManager.GetString("PowerFlex700", Culture);
        internal static string PowerFlex700PC => ResourceManager.GetString("PowerFlex700PC", Culture);
        internal static string PowerFlex700VC => ResourceManager.GetString("PowerFlex700VC", Culture);
    }
}
