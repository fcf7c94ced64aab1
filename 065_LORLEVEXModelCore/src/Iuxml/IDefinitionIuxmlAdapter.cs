namespace LORLEVEX.Model.Core.Iuxml
{
    /// <summary>
    /// Moves the definition data of one kind of module data between the device database files
    /// (IBaseIuxmlAdapter) and the data manager that uses it (IDefinitionCacheAdapter).
    /// </summary>
    public interface IDefinitionIuxmlAdapter : IDefinitionCacheAdapter, IBaseIuxmlAdapter
    {
    }
}
