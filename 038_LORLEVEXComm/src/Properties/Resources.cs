namespace LORLEVEX.Comm.Properties
{
    /// <summary>
    /// The user-facing texts of the communication base.
    /// </summary>
    public static class Resources
    {
        public static string Failed_to_obtain_communications_browser => "Failed to obtain the communications browser.";

        public static string CommunicationsErrorCaption => "Communications Error";

        public static string Tools => "Tools";
    }
}
