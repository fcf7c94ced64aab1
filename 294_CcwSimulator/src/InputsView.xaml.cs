using System.Windows.Controls;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// The embedded inputs of the controller, one I/O button a point, placed on the controller canvas.
    /// </summary>
    public partial class InputsView : UserControl
    {
        public InputsView(IInputsOutputsViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
            Width = viewModel.ViewWidth;
            Height = viewModel.ViewHeight;
            Canvas.SetLeft(this, viewModel.PositionLeft);
            Canvas.SetTop(this, viewModel.PositionTop);
        }
    }
}
