namespace ZalveLia.Workbench.Aam.Core.Menu {

    /// <summary>
    /// An entry of a menu instance: a command item, a separator or a plain item.
    /// </summary>
    public interface IWbMenuItemInstance {
    }
}
