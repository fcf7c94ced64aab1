// Strongly typed access to the strings of ParamChoice2.resx (the wizard reads them through My.Resources).
namespace My.Resources
{
    internal class ParamChoice2
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("DataLoggingWizard.ParamChoice2", typeof(ParamChoice2).Assembly));

        internal static string All => ResourceManager.GetString("All", Culture);
        internal static string BitNumber => ResourceManager.GetString("BitNumber", Culture);
        internal static string FileIsReadonly => ResourceManager.GetString("FileIsReadonly", Culture);
        internal static string InvalidVersion => ResourceManager.GetString("InvalidVersion", Culture);
        internal static string LoseSettings => ResourceManager.GetString("LoseSettings", Culture);
        internal static string NoScans => ResourceManager.GetString("NoScans", Culture);
        internal static string ParameterAbbr => ResourceManager.GetString("ParameterAbbr", Culture);
        internal static string SomeBadData => ResourceManager.GetString("SomeBadData", Culture);
        internal static string TooManyScans => ResourceManager.GetString("TooManyScans", Culture);
        internal static string UnableToLoad => ResourceManager.GetString("UnableToLoad", Culture);
        internal static string UnableToSave => ResourceManager.GetString("UnableToSave", Culture);
    }
}
