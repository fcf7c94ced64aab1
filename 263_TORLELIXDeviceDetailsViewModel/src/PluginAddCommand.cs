namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.ModelInterface;
    using TORLELIX.ModuleExtensionInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Vsx.Globalization;
    using System;

    /// <summary>
    /// PluginAddCommand class
    /// </summary>
    public class PluginAddCommand : PluginCommand
    {
        /// <summary>
        /// Initializes a new instance of the PluginAddCommand class.
        /// </summary>
        public PluginAddCommand(string name)
            : base(name)
        {
        }

        /// <summary>
        /// OnExecute, add the selected plugin
        /// </summary>
        /// <param name="parameter">porameter is PluginEventArgs</param>
        /// <param name="e">event args is empty</param>
        protected override void OnExecute(object parameter, EventArgs e)
        {
            // Parameters that are not PluginEventArgs are ignored.
            PluginEventArgs pluginargs = parameter as PluginEventArgs;
            if (pluginargs != null)
            {
                // Assumes Module and Identity are set on the args.
                this.AddPlugin(pluginargs.SlotIndex, pluginargs.Module.Identity.ModuleID);
            }
        }

        public override string DisplayText
        {
            get
            {
                return DeviceDetailsViewRes.ContextMenuSelectPlugin;
            }
        }
    }
}
