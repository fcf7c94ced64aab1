using System.Windows;
using System.Windows.Controls;
using SELDALOR.AddDevice.ViewModel;

namespace SELDALOR.AddDevice.View
{
    public partial class AddDeviceProgressWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddDeviceProgressWindow"/> class.
        /// </summary>
        /// <param name="viewModel">The settings Model.</param>
        public AddDeviceProgressWindow(AddDeviceViewModel viewModel)
        {
            // Creates the label and progress bar declared in the XAML.
            this.InitializeComponent();
            this.DataContext = viewModel;
        }
    }
}
