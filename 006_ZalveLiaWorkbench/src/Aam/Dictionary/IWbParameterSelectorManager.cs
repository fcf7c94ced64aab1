namespace ZalveLia.Workbench.Aam.Dictionary {
    /// <summary>
    /// Parameter picker (the parameters list); the help link provider (068) gives it its own
    /// help topic. Its members are those of every selection manager.
    /// </summary>
    public interface IWbParameterSelectorManager : IWbSelectionManager {
    }
}
