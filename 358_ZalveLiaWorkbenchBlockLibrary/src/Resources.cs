namespace ZalveLia.Workbench.BlockLibrary
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The package's strings, read from Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("ZalveLia.Workbench.BlockLibrary.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        internal static string CanNotCreateWindow
        {
            get { return ResourceManager.GetString("CanNotCreateWindow", CultureInfo.CurrentUICulture); }
        }
    }
}
