// Strongly typed access to the strings of RegenSetupPage2.resx (the wizard reads them through My.Resources).
namespace RegenConverterWizard.My.Resources
{
    internal class RegenSetupPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("RegenConverterWizard.RegenSetupPage2", typeof(RegenSetupPage2).Assembly));

        internal static string DriveIsRunning => ResourceManager.GetString("DriveIsRunning", Culture);
    }
}
