// Strongly typed access to the strings of StepLogicPage2.resx (the wizard reads them through My.Resources).
namespace PF40StepLogicWizard.My.Resources
{
    internal class StepLogicPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF40StepLogicWizard.StepLogicPage2", typeof(StepLogicPage2).Assembly));

        internal static string CannotReachPresetFreq => ResourceManager.GetString("CannotReachPresetFreq", Culture);
        internal static string CannotReachSpeed => ResourceManager.GetString("CannotReachSpeed", Culture);
        internal static string Jump => ResourceManager.GetString("Jump", Culture);
        internal static string Next => ResourceManager.GetString("Next", Culture);
        internal static string OutputOn => ResourceManager.GetString("OutputOn", Culture);
    }
}
