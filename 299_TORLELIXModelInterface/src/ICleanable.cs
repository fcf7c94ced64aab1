namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Public interface type to ensure the cleanup action will be part of the object
    /// </summary>
    public interface ICleanable
    {
        /// <summary>
        /// Method to cleanup specific object entity
        /// </summary>
        void Cleanup();
    }
}
