using TORLELIX.ContextHelper;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;


namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// The creator if the device graphic view
    /// </summary>
    public class DeviceGraphicViewCreator : ViewCreatorBase
    {
        #region Fields
        /// <summary>
        /// a view model for managing the slot selection
        /// </summary>
        private HotSpotViewModel selectionVM_;
        #endregion
        
        #region ViewCreatorBase
        /// <summary>
        /// Creates an instance of the device graphic view, creates and sets the view models as well.
        /// </summary>
        /// <returns>The device graphic control</returns>
        public override UserControl GetControl()
        {
            DeviceGraphicView view = new DeviceGraphicView();

            // create the view model for managing the slot selection
            if (selectionVM_ == null)
            {
                // The slot selection view model is created once and reused by later calls until
                // Clear disposes it.
                selectionVM_ = new HotSpotViewModel(DataMgr.ActiveDeviceConfiguration, DataMgr.ActiveDeviceMetaData);
            }

            // The image control gets the slot selection model while the rest of the view gets the
            // graphic view model, so the two bind to different contexts.
            view.deviceImageControl.DataContext = selectionVM_;


            // vm_ comes from the base class and is reused across calls in the same way as the slot
            // selection model.
            if (vm_ == null)
            {
                vm_ = new DeviceGraphicViewModel(DataMgr.ActiveDeviceConfiguration, DataMgr.ActiveDeviceMetaData);
            }
            view.DataContext = vm_;

            return view;
        }

        /// <summary>
        /// Clear the view models.
        /// </summary>
        public override void Clear()
        {
            // Clear releases the base view model and then disposes the slot selection model;
            // nulling it makes the next GetControl build a new one.
            base.Clear();
            if (selectionVM_ != null)
            {
                selectionVM_.Dispose();
                selectionVM_ = null;
            }
        }

        #endregion
    }
}
