// Strongly typed access to the strings of PF700S_StartupWizard.resx (the wizard reads them through My.Resources).
namespace PF700S_StartupWizard.Properties
{
    internal class PF700S_StartupWizard
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF700S_StartupWizard.Properties.PF700S_StartupWizard", typeof(PF700S_StartupWizard).Assembly));

        internal static string AccelTime => ResourceManager.GetString("AccelTime", Culture);
        internal static string AnalogInTitle => ResourceManager.GetString("AnalogInTitle", Culture);
        internal static string BrakeEnable => ResourceManager.GetString("BrakeEnable", Culture);
        internal static string BrakeExtern => ResourceManager.GetString("BrakeExtern", Culture);
        internal static string BrakePulseWatts => ResourceManager.GetString("BrakePulseWatts", Culture);
        internal static string BrakeWatts => ResourceManager.GetString("BrakeWatts", Culture);
        internal static string BreakFrequency => ResourceManager.GetString("BreakFrequency", Culture);
        internal static string BreakVoltage => ResourceManager.GetString("BreakVoltage", Culture);
        internal static string DecelTime => ResourceManager.GetString("DecelTime", Culture);
        internal static string DigitalInSel => ResourceManager.GetString("DigitalInSel", Culture);
        internal static string DigitalInText => ResourceManager.GetString("DigitalInText", Culture);
        internal static string DigitalInTitle => ResourceManager.GetString("DigitalInTitle", Culture);
        internal static string DynamicBrakingText => ResourceManager.GetString("DynamicBrakingText", Culture);
        internal static string DynamicBrakingTitle => ResourceManager.GetString("DynamicBrakingTitle", Culture);
        internal static string FwdSpeedLimit => ResourceManager.GetString("FwdSpeedLimit", Culture);
        internal static string MaximumVoltage => ResourceManager.GetString("MaximumVoltage", Culture);
        internal static string RampRatesText => ResourceManager.GetString("RampRatesText", Culture);
        internal static string RampRatesTitle => ResourceManager.GetString("RampRatesTitle", Culture);
        internal static string RevSpeedLimit => ResourceManager.GetString("RevSpeedLimit", Culture);
        internal static string RunBoost => ResourceManager.GetString("RunBoost", Culture);
        internal static string SCurveTime => ResourceManager.GetString("SCurveTime", Culture);
        internal static string StartAccBoost => ResourceManager.GetString("StartAccBoost", Culture);
        internal static string VoltsHertzText => ResourceManager.GetString("VoltsHertzText", Culture);
        internal static string VoltsHertzTitle => ResourceManager.GetString("VoltsHertzTitle", Culture);
        internal static string WelcomeText => ResourceManager.GetString("WelcomeText", Culture);
        internal static string WelcomeTitle => ResourceManager.GetString("WelcomeTitle", Culture);
        internal static string WizardDescription => ResourceManager.GetString("WizardDescription", Culture);
        internal static string WizardToolTips => ResourceManager.GetString("WizardToolTips", Culture);
    }
}
