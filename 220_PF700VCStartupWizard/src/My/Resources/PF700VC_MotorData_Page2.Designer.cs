// Strongly typed access to the strings of PF700VC_MotorData_Page2.resx (the wizard reads them through My.Resources).
namespace PF700VCStartupWizard.My.Resources
{
    internal class PF700VC_MotorData_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700VCStartupWizard.PF700VC_MotorData_Page2", typeof(PF700VC_MotorData_Page2).Assembly));

        internal static string Hp => ResourceManager.GetString("Hp", Culture);
        internal static string NewMaxChange => ResourceManager.GetString("NewMaxChange", Culture);
        internal static string NewMinChange => ResourceManager.GetString("NewMinChange", Culture);
        internal static string kW => ResourceManager.GetString("kW", Culture);
    }
}
