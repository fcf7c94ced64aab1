namespace COMWrapperDT.My.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The part's strings, read from COMWrapperDT.My.Resources.COMWrapperDTResource.resources.
    /// </summary>
    internal static class COMWrapperDTResource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("COMWrapperDT.My.Resources.COMWrapperDTResource", typeof(COMWrapperDTResource).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string invalid_schema { get { return ResourceManager.GetString("invalid_schema", Culture); } }
        internal static string no_status { get { return ResourceManager.GetString("no_status", Culture); } }
        internal static string no_status_text { get { return ResourceManager.GetString("no_status_text", Culture); } }
        internal static string unex_COM_exception { get { return ResourceManager.GetString("unex_COM_exception", Culture); } }
    }
}
