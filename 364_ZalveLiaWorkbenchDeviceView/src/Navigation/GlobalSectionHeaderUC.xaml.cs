/*
 * Header control that lists every configuration in the solution in a context menu and navigates to
 * the device view of the one the user picks. The menu is rebuilt each time it opens. Projects
 * whose CAM project provides configurations contribute one item per configuration, in project
 * order and then configuration order. A left click builds and opens the menu in code, and a right
 * click goes through ContextMenuOpening.
 */
namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Workbench.DeviceView.Sources;

    /// <summary>
    /// Interaction logic for GlobalSectionHeaderUC.xaml
    /// </summary>
    public partial class GlobalSectionHeaderUC : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalSectionHeaderUC" /> class.
        /// </summary>
        public GlobalSectionHeaderUC()
        {
            this.InitializeComponent();
        }
        
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The handler is called directly, with null arguments, so the items are current before
            // the menu is placed at the grid and opened.
            this.contextMenuGrid_ContextMenuOpening(null, null);
            this.contextMenu.PlacementTarget = this.contextMenuGrid;
            this.contextMenu.IsOpen = true;
        }

        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "0",
            Justification = "NA.")]
        [SuppressMessage(
            "Microsoft.Usage",
            "CA1806:DoNotIgnoreMethodResults",
            MessageId = "System.Windows.Controls.ContextMenu.set_PlacementTarget(System.Windows.IInputElement)",
            Justification = "NA.")]
        private void contextMenuGrid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The solution is read from the shell each time, so the list reflects projects and
            // configurations as they are when the menu opens.
            var solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
            // Existing items are removed so that reopening does not duplicate them.
            this.contextMenu.Items.Clear();

            foreach (IAcfProject project in solution.Projects)
            {
                // Projects whose CAM project does not provide configurations are skipped without
                // an item.
                var configContainer = project.CamProject as IAcfConfigurationCollectionProvider;
                if (configContainer != null)
                {
                    foreach (IAcfConfiguration config in configContainer.Configurations)
                    {
                        var image = new Image();
                        image.Source = BaseTemplateSource.GetBitmapSource(config);

                        MenuItem menuItem = new MenuItem();
                        menuItem.Header = config.Name;
                        menuItem.Icon = image;
                        // The configuration is stored in DataContext; the click handler reads it
                        // back from the sending item.
                        menuItem.DataContext = config;
                        menuItem.Click += this.MenuItem_Click;
                        this.contextMenu.Items.Add(menuItem);
                    }
                }
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The sender is the clicked MenuItem, whose DataContext was set to its configuration
            // when the menu was built.
            IAcfConfiguration config = (IAcfConfiguration)((MenuItem)sender).DataContext;
            
            // The path is the configuration name alone, for example "PLC1", which selects the
            // configuration level rather than one of its resources.
            var link = new DeviceViewLink { Configuration = config, Path = config.Name };
            link.GoToLink();
        }
    }
}
