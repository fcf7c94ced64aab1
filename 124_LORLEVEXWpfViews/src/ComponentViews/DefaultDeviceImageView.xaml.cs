/*
 * Shows a device image. The constructor casts the component view model to IDeviceImageViewModel,
 * sets the control as its own DataContext, and assigns the converted image to the DeviceImage
 * element. The static builder hands construction to the view model's CreateNewComponentView.
 */
using LORLEVEX.PresentationModels.ViewModels;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.Model.DSI;

namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultDeviceImageView.xaml
    /// </summary>
    public partial class DefaultDeviceImageView : UserControl
    {
        IDeviceImageViewModel m_viewModel;

        public DefaultDeviceImageView(IComponentViewModel viewModel)
        {
            m_viewModel = (IDeviceImageViewModel)viewModel;
            DataContext = this;

            InitializeComponent();

            // DeviceImage exists only after InitializeComponent, so this assignment has to follow
            // it.
            DeviceImage.Source = m_viewModel.DeviceImage.GetImageSource();
        }

        public static UserControl BuildDefaultDeviceImageView(IComponentViewModel componentViewModel)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultDeviceImageView(componentViewModel));
        }
    }
}
