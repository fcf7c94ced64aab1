// Strongly typed access to the strings of ParamChoice.resx (the wizard reads them through My.Resources).
namespace DataLoggingWizard.My.Resources
{
    internal class ParamChoice
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("DataLoggingWizard.ParamChoice", typeof(ParamChoice).Assembly));

        // The button images were lost with the .resx: blank placeholders.
        internal static System.Drawing.Bitmap CopyToChoiceListButton_Image => new System.Drawing.Bitmap(16, 16);
        internal static System.Drawing.Bitmap RemoveFromChoicesButton_Image => new System.Drawing.Bitmap(16, 16);
    }
}
