namespace ZalveLia.Workbench.Aam {

    /// <summary>
    /// The service type under which the workbench package offers its IWbFormatOptions (the online
    /// value formats of the Tools▸Options page).
    /// </summary>
    public interface SWbFormatOptions {
    }
}
