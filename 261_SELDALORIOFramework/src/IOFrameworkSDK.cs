namespace SELDALOR.IOFramework
{
    /// <summary>
    /// The captions of the I/O framework's own general module page (IOFrameworkSDK.resx).
    /// </summary>
    public class IOFrameworkSDK
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("SELDALOR.IOFramework.IOFrameworkSDK", typeof(IOFrameworkSDK).Assembly);
                }
                return resourceMan;
            }
        }

        public static string IOFrameworkVendorNameCaption { get { return ResourceManager.GetString("IOFrameworkVendorNameCaption"); } }

        public static string IOFrameworkDescriptionCaption { get { return ResourceManager.GetString("IOFrameworkDescriptionCaption"); } }

        public static string IOFrameworkProductTypeCaption { get { return ResourceManager.GetString("IOFrameworkProductTypeCaption"); } }

        public static string IOFrameworkRevisionCaption { get { return ResourceManager.GetString("IOFrameworkRevisionCaption"); } }

        public static string IOFrameworkSeriesCaption { get { return ResourceManager.GetString("IOFrameworkSeriesCaption"); } }

        public static string IOFrameWorkGeneralCaption { get { return ResourceManager.GetString("IOFrameWorkGeneralCaption"); } }

        public static string IOFrameWorkVendorNameAllenBrandleyCaption { get { return ResourceManager.GetString("IOFrameWorkVendorNameAllenBrandleyCaption"); } }

        public static string IOFrameWorkVendorNameJaltaTroCaption { get { return ResourceManager.GetString("IOFrameWorkVendorNameJaltaTroCaption"); } }

        public static string IOFrameWorkVendorNameUnknownCaption { get { return ResourceManager.GetString("IOFrameWorkVendorNameUnknownCaption"); } }
    }
}
