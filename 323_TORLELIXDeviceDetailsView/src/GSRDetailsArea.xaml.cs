/*
 * Hosts the device details area. On its first Loaded event it asks the active device view factory
 * for three category views (header, overview and configuration pane), names each one, places it in
 * a fixed grid row and adds it to the grid declared in XAML. The view manager comes from the
 * shared services provider, and a flag keeps the children from being added twice.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.View;
using TORLELIX.ServicesProvider;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.ContextHelper;
using TORLELIX.Vsx.Globalization;
using TORLELIX.Utility;
using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;
using System.Windows.Threading;
using TORLELIX.CustomControls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for GSRDeviceDetailsArea.xaml
    /// </summary>
    public partial class GSRDetailsArea : UserControl
    {
        #region Member Variables
        /// <summary>
        /// These are the grid rows for the three hosted views; row 2 is not filled from this code.
        /// </summary>
        private static readonly int HeaderPaneRowIndex = 0;
        private static readonly int DeviceOverviewRowIndex = 1;
        private static readonly int ConfigPaneRowIndex = 3;
        private bool isLoaded_;
        #endregion
        #region Constructor
        public GSRDetailsArea()
        {
            this.InitializeComponent();
        }
        #endregion
        #region Private Properties
        /// <summary>
        /// The manager is resolved from the services provider on every access rather than cached.
        /// </summary>
        private IDeviceViewManager ViewMgr
        {
            get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceViewManager)) as IDeviceViewManager; }
        }
        #endregion
        #region Event Handlers
        private void GSRDetailsAreaWindow_Loaded(object sender, RoutedEventArgs e)
        {
            IDeviceViewFactory viewFactory = this.ViewMgr.ActiveDeviceViewFactory;

            // Loaded can be raised again when the control re-enters the visual tree. Without this
            // flag the three views would be added a second time, with duplicate names.
            if (false == this.isLoaded_)
            {
                UserControl view = viewFactory.GetUserControl(Guids.CAT_DetailWinHeader) as UserControl;
                view.Name = "deviceHeaderView";
                view.SetValue(System.Windows.Controls.Grid.RowProperty, HeaderPaneRowIndex);
                this.GSRDeviceDetailsAreaGrid.Children.Add(view);

                view = viewFactory.GetUserControl(Guids.CAT_DetailWinOverview) as UserControl;
                view.Name = "deviceOverview";
                view.SetValue(System.Windows.Controls.Grid.RowProperty, DeviceOverviewRowIndex);
                this.GSRDeviceDetailsAreaGrid.Children.Add(view);

                view = viewFactory.GetUserControl(Guids.CAT_DetailWinPane) as UserControl;
                view.Name = "configPropertyControl";
                view.SetValue(System.Windows.Controls.Grid.RowProperty, ConfigPaneRowIndex);
                this.GSRDeviceDetailsAreaGrid.Children.Add(view);

                this.isLoaded_ = true;
            }
        }
        #endregion
    }

}
