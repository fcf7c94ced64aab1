namespace ZalveLia.Workbench.Aam.CrossReference {
    using ZalveLia.Acf;

    /// <summary>
    /// The cross reference service for any element: opens the browser on it, and tells whether
    /// cross references can be shown for it.
    /// </summary>
    public interface IWbCrossReferenceService2 : IWbCrossReferenceService {
        bool ShowCrossRefBrowserWindow(IAcfElement context);

        bool IsElementSupported(IAcfElement element);
    }
}
