// Strongly typed access to the strings of PF700VC_SpeedTorqueControl_Page2.resx (the wizard reads them through My.Resources).
namespace PF700VCStartupWizard.My.Resources
{
    internal class PF700VC_SpeedTorqueControl_Page2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700VCStartupWizard.PF700VC_SpeedTorqueControl_Page2", typeof(PF700VC_SpeedTorqueControl_Page2).Assembly));

        internal static string AmpsEquals => ResourceManager.GetString("AmpsEquals", Culture);
        internal static string AmpsEquals2 => ResourceManager.GetString("AmpsEquals2", Culture);
        internal static string Analog1Value => ResourceManager.GetString("Analog1Value", Culture);
        internal static string Analog2Value => ResourceManager.GetString("Analog2Value", Culture);
        internal static string Hz => ResourceManager.GetString("Hz", Culture);
        internal static string NewMaxChange => ResourceManager.GetString("NewMaxChange", Culture);
        internal static string NewMinChange => ResourceManager.GetString("NewMinChange", Culture);
        internal static string Number1TextValue => ResourceManager.GetString("Number1TextValue", Culture);
        internal static string Number2TextValue => ResourceManager.GetString("Number2TextValue", Culture);
        internal static string Number3TextValue => ResourceManager.GetString("Number3TextValue", Culture);
        internal static string Number4TextValue => ResourceManager.GetString("Number4TextValue", Culture);
        internal static string Number5TextValue => ResourceManager.GetString("Number5TextValue", Culture);
        internal static string Number6TextValue => ResourceManager.GetString("Number6TextValue", Culture);
        internal static string Number7TextValue => ResourceManager.GetString("Number7TextValue", Culture);
        internal static string Number8TextValue => ResourceManager.GetString("Number8TextValue", Culture);
        internal static string RPM => ResourceManager.GetString("RPM", Culture);
        internal static string VoltsEquals => ResourceManager.GetString("VoltsEquals", Culture);
        internal static string VoltsEquals2 => ResourceManager.GetString("VoltsEquals2", Culture);
    }
}
