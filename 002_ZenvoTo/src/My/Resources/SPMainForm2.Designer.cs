// Strongly typed access to the strings of SPMainForm2.resx (the wizard reads them through My.Resources).
namespace ZenvoTo.My.Resources
{
    internal class SPMainForm2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("ZenvoTo.SPMainForm2", typeof(SPMainForm2).Assembly));

        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
    }
}
