namespace ZalveLia.Workbench.Aam.Core.Menu {

    /// <summary>
    /// The separator entry of a menu instance: the menu builder puts a separator line in its place.
    /// </summary>
    public interface IWbMenuSeparator : IWbMenuItemInstance {
    }
}
