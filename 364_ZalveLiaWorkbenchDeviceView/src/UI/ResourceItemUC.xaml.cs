namespace ZalveLia.Workbench.DeviceView.UI
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Controls;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.DeviceView.Controls;
    using ZalveLia.Workbench.DeviceView.Sources;
    using ZalveLia.Workbench.Wpf;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Interaction logic for ResourceItemUC.xaml
    /// </summary>
    public partial class ResourceItemUC 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceItemUC"/> class.
        /// </summary>
        public ResourceItemUC()
        {
            // Only builds the XAML tree; the documentation box gets its content from elsewhere.
            InitializeComponent();
        }
    }
}
