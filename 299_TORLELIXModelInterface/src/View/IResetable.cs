namespace TORLELIX.ModelInterface.View
{
    /// <summary>
    /// this interface is for implementation of device view
    /// </summary>
    public interface IResetable
    {
        /// <summary>
        /// Returns the view to its initial state.
        /// </summary>
        void Reset();
    }
}
