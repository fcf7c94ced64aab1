/*
 * Code-behind for a temporary-device view and its view model. The view model takes the
 * add-to-project and close-connection commands from the model, and the view uses that view model
 * as its DataContext.
 */
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.WpfViews.PageLayouts
{
    public partial class TemporaryDeviceView : UserControl
    {
        public TemporaryDeviceView(TemporaryDeviceViewModel temporaryDeviceViewModel)
        {
            // DataContext is set before InitializeComponent, so bindings in the markup resolve
            // against this view model as soon as the markup loads.
            DataContext = temporaryDeviceViewModel;
            InitializeComponent();
        }
    }

    public class TemporaryDeviceViewModel
    {
        public ICommand AddToProject { get; }
        public ICommand CloseConnection { get; }
        
        public TemporaryDeviceViewModel(DefaultPresentationBuilders.ITemporaryDeviceModel temporaryDeviceModel)
        {
            // Both commands are read from the model once, here, so any later change to the model's
            // commands is not picked up.
            AddToProject = temporaryDeviceModel.AddToProject;
            CloseConnection = temporaryDeviceModel.CloseConnection;
        }
    }
}
