namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.Vsx.Globalization;
    using System;

    /// <summary>
    /// PluginDeleteCommand class
    /// </summary>
    public class PluginDeleteCommand : PluginCommand
    {
        /// <summary>
        /// Initializes a new instance of the PluginDeleteCommand class.
        /// </summary>
        public PluginDeleteCommand(string name)
            : base(name)
        {
        }

        /// <summary>
        /// OnExecute() - Remove plugin
        /// </summary>
        /// <param name="parameter">slot index</param>
        /// <param name="e">event args</param>
        protected override void OnExecute(object parameter, EventArgs e)
        {
            if (parameter != null)
            {
                // The parameter must be a boxed int slot index. Any other type throws
                // InvalidCastException, which Execute logs and rethrows.
                int slotIndex = (int)parameter;
                this.RemovePlugin(slotIndex);
            }
        }

        public override string DisplayText
        {
            get
            {
                return DeviceDetailsViewRes.ContextMenuDelete;
            }
        }
    }
}
