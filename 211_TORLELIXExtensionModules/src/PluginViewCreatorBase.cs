namespace TORLELIX.ExtensionModules
{
    /// <summary>
    /// Base class of any plugin view creator class
    /// </summary>
    public abstract class PluginViewCreatorBase
    {
        protected PluginViewModelBase vm_;
        protected int slotIndex_;

        /// <summary>
        /// Get the View for the plugin
        /// </summary>
        /// <returns>The plugin in the form of a View</returns>
        public abstract object GetControl();

        /// <summary>
        /// Dispose resources held
        /// </summary>
        public void Clear()
        {
            // The view model is disposed of and dropped, so a later GetControl in a derived
            // creator may build a fresh one; calling Clear twice does nothing.
            if (vm_ != null)
            {
                vm_.Dispose();
                vm_ = null;
            }
        }

        /// <summary>
        /// Delete resources associated
        /// </summary>
        public virtual void Delete()
        {
            // Derived creators can run their own teardown before calling this, while the view
            // model still exists.
            Clear();
        }
    }
}
