// Strongly typed access to the strings of ParamChoice.resx (the wizard reads them through My.Resources).
namespace DataLoggingWizard.My.Resources
{
    internal class ParamChoice
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("DataLoggingWizard.ParamChoice", typeof(ParamChoice).Assembly));

        internal static string CopyToChoiceListButton_Image => ResourceManager.GetString("CopyToChoiceListButton_Image", Culture);
        internal static string RemoveFromChoicesButton_Image => ResourceManager.GetString("RemoveFromChoicesButton_Image", Culture);
    }
}
