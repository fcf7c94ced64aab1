/*
 * Builds the device-tree property pane: each GetControl call creates a new ConfigPropertyControl,
 * moves the plugin-changed subscription onto it, and binds it to one shared DeviceTreeViewModel,
 * while Clear detaches and drops the control.
 */
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using System.Windows.Controls;
using System.Windows;

namespace TORLELIX.DeviceDetailsView {
    public class DetailWinPaneViewCreator : ViewCreatorBase {
        /// <summary>
        /// Instance of customer view
        /// </summary>
        private ConfigPropertyControl control_;
        private IModuleExtensionManager ModuleMgr { get { return (GsrServicesProvider.Instance.GetServiceProvider(typeof(IModuleExtensionManager)) as IModuleExtensionManager); } }

        /// <summary>
        /// Get specific user control
        /// </summary>
        /// <returns></returns>
        public override UserControl GetControl() {
            // The previous control is unsubscribed first so that only the newest control reacts to
            // PluginViewChanged; a new delegate removes the old one because delegates compare
            // equal by target and method.
            if (control_ != null) {
                ModuleMgr.ActiveFactory.PluginViewChanged -= new System.EventHandler<PluginEventArgs>(control_.OnPluginChanged);
            }
            control_ = new ConfigPropertyControl();
            ModuleMgr.ActiveFactory.PluginViewChanged += new System.EventHandler<PluginEventArgs>(control_.OnPluginChanged);

            // The view model is created once and reused by every later control.
            if (vm_ == null) {
                DeviceTreeViewModel deviceTreeViewModel = new DeviceTreeViewModel();
                vm_ = deviceTreeViewModel;
            }
            control_.DataContext = vm_;
            return control_;
        }

        public override void Clear() {
            base.Clear();
            // The unsubscribe happens only when an active factory exists.
            if (control_ != null &&  ModuleMgr.ActiveFactory != null) {
                ModuleMgr.ActiveFactory.PluginViewChanged -= new System.EventHandler<PluginEventArgs>(control_.OnPluginChanged);
            }
            control_ = default(ConfigPropertyControl);
        }
    }
}
