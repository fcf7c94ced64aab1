namespace LORLEVEX.Utilities
{
    /// <summary>
    /// In theory this interface could be used to build a catalog object inheritance 
    /// structure. However, the IsFrozen is coupled to the catalog object's content. 
    /// </summary>
    public interface ICatalogObject
    {
        /// <summary>
        /// Returns a copy of the object's shape without its data.
        /// </summary>
        ICatalogObject CloneWithoutData();
    }
}
