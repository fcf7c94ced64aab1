namespace ZalveLia.Workbench.Aam.Core.Authoring {
    
    
    /// <summary>
    /// The Workbench navigation tool window as a service: the sections it shows (364's
    /// WbNavigationToolWindow, provided by 365's package).
    /// </summary>
    public interface IWbNavigationToolWindow : IWbSectionCollectionProvider {
    }
}
