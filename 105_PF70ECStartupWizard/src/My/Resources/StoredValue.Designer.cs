// Strongly typed access to the strings of StoredValue.resx (the wizard reads them through My.Resources).
namespace PF70ECStartupWizard.My.Resources
{
    internal class StoredValue
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("PF70ECStartupWizard.StoredValue", typeof(StoredValue).Assembly));

        internal static string SavedParameter => ResourceManager.GetString("SavedParameter", Culture);
        internal static string SavedParameterUnit => ResourceManager.GetString("SavedParameterUnit", Culture);
    }
}
