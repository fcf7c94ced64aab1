/*
 * Header control whose DataContext is a DeviceViewLink. It lists the resources of that link's
 * configuration in a context menu and opens a device-view link to the resource the user clicks. A
 * left click rebuilds and opens the menu in code, and a right click rebuilds it through the
 * ContextMenuOpening handler.
 */
namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Workbench.DeviceView.Sources;

    /// <summary>
    /// Interaction logic for DeviceSectionHeaderUC.xaml
    /// </summary>
    public partial class DeviceSectionHeaderUC : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceSectionHeaderUC" /> class.
        /// </summary>
        public DeviceSectionHeaderUC()
        {
            this.InitializeComponent();
        }
        
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Calls the opening handler directly, with null arguments, so the items are rebuilt
            // before the menu is shown at the grid.
            this.contextMenuGrid_ContextMenuOpening(null, null);
            this.contextMenu.PlacementTarget = this.contextMenuGrid;
            this.contextMenu.IsOpen = true;
        }

        /// <exception cref="System.InvalidCastException">Type of parent is not IAcfConfiguration.</exception>
        private void contextMenuGrid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var link = (DeviceViewLink)this.DataContext;
            // Clearing first keeps repeated openings from adding duplicate items.
            this.contextMenu.Items.Clear();

            // The configuration must provide resources, or the cast throws InvalidCastException.
            foreach (IAcfResource resource in ((IAcfResourceCollectionProvider)link.Configuration).Resources)
            {
                var image = new Image();
                image.Source = BaseTemplateSource.GetBitmapSource(resource);

                MenuItem menuItem = new MenuItem();
                menuItem.Header = resource.Name;
                menuItem.Icon = image;
                // The resource is kept in the item's DataContext so that the click handler can
                // find it.
                menuItem.DataContext = resource;
                menuItem.Click += this.menuItem_Click;
                this.contextMenu.Items.Add(menuItem);
            }
        }

        /// <exception cref="System.InvalidCastException">Type of parent is not IAcfConfiguration.</exception>
        private void menuItem_Click(object sender, RoutedEventArgs e)
        {
            IAcfResource resource = (IAcfResource)((MenuItem)sender).DataContext;
            // The resource's parent must be an IAcfConfiguration, or the cast throws.
            IAcfConfiguration config = (IAcfConfiguration)resource.Parent;
            
            // The path joins configuration and resource with a backslash; for example,
            // configuration "PLC1" and resource "Res1" give "PLC1\Res1".
            var link = new DeviceViewLink { Configuration = config, Path = config.Name + "\\" + resource.Name };
            link.GoToLink();
        }
    }
}
