namespace TORLELIX.ModelInterface.Entry
{
    /// <summary>
    /// Keys shared by the contexts of the application's device tree.
    /// </summary>
    public class BaseContext
    {
        /// <summary>
        /// Key of the tree's root node, under which new actions are placed.
        /// </summary>
        public const string RootKey = "Root";
    }
}
