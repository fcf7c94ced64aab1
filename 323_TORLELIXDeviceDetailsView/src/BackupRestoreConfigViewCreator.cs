/*
 * Builds a new backup/restore view on every call but binds it to one shared view model, created
 * lazily from the active device configuration and metadata.
 */
using TORLELIX.DeviceDetailsViewModel;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    public class BackupRestoreConfigViewCreator : ViewCreatorBase
    {
        public override UserControl GetControl()
        {
            BackupRestoreConfigView view = new BackupRestoreConfigView();
            // The view model is kept in the base-class field until Clear disposes it, so later
            // views reuse its state.
            if (vm_ == null)
                vm_ = new BackupRestoreConfigViewModel(this.DataMgr.ActiveDeviceConfiguration, this.DataMgr.ActiveDeviceMetaData); 
            view.DataContext = vm_;
            return view;
        }
    }
}
