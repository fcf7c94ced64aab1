namespace LORLEVEX.Framework.Properties
{
    /// <summary>
    /// The user-facing texts of the navigation framework.
    /// </summary>
    internal static class Resources
    {
        internal static string Dashboard_Page_Name => "Dashboard";

        internal static string ValidationError_Header => "Invalid Value";

        /// <summary>Takes the title of the page that holds the invalid value as {0}.</summary>
        internal static string ValidationError_Message => "The page '{0}' has a value that is not valid. Correct the value before continuing.";
    }
}
