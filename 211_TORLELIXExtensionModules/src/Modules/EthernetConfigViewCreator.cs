namespace TORLELIX.ExtensionModules.Modules
{
    /// <summary>
    /// Plugin view creator class for EthernetPlugin
    /// </summary>
    public class EthernetConfigViewCreator : PluginViewCreatorBase
    {
        private readonly bool isReadOnly_;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="slotIndex">Slot index</param>
        /// <param name="isReadOnly">If the UI is read only</param>
        public EthernetConfigViewCreator(int slotIndex, bool isReadOnly = false)
        {
            // The slot is stored so GetControl can rebuild the view model with the same slot after
            // Clear.
            slotIndex_ = slotIndex;
            isReadOnly_ = isReadOnly;

            // Built up front so the view model, and its session handlers, exist before any view is
            // asked for.
            vm_ = new EthernetPluginViewModel(slotIndex_) { IsReadOnly = isReadOnly_ };
        }

        /// <summary>
        /// Get the View for the plugin
        /// </summary>
        /// <returns>The plugin in the form of a View</returns>
        public override object GetControl()
        {
            var newSC = new Ethernet.EthernetConfigView();

            // Only true after Clear or Delete; the rebuilt view model keeps the original read-only
            // setting.
            if (vm_ == null)
            {
                vm_ = new EthernetPluginViewModel(slotIndex_) { IsReadOnly = isReadOnly_ };
            }
            // Each call returns a new view, but all of them share the same view model until it is
            // cleared.
            newSC.DataContext = vm_;

            return newSC;
        }

        /// <summary>
        /// Delete resources associated
        /// </summary>
        public override void Delete()
        {
            if (vm_ != null)
            {
                // Reset has to run before base.Delete disposes of the view model and sets it to
                // null.
                vm_.ResetConfig();
            }
            base.Delete();
        }
    }
}
