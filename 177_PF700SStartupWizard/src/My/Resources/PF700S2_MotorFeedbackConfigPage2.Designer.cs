// Strongly typed access to the strings of PF700S2_MotorFeedbackConfigPage2.resx (the wizard reads them through My.Resources).
namespace PF700S_StartupWizard.My.Resources
{
    internal class PF700S2_MotorFeedbackConfigPage2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700S_StartupWizard.PF700S2_MotorFeedbackConfigPage2", typeof(PF700S2_MotorFeedbackConfigPage2).Assembly));

        internal static string PrimAndSecCannotBeSame => ResourceManager.GetString("PrimAndSecCannotBeSame", Culture);
    }
}
