namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NavigationWindowUC.xaml
    /// </summary>
    public partial class NavigationWindowUC : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationWindowUC"/> class.
        /// </summary>
        public NavigationWindowUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Return the tool window data object.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public WbNavigationToolWindow Data
        {
            get
            {
                // Throws InvalidCastException if the DataContext was set to anything other than a
                // WbNavigationToolWindow; returns null while no DataContext is set.
                return (WbNavigationToolWindow) DataContext;
            }
        }
    }
}
