using System.Windows.Controls;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// The controller's key switch (Run, Remote, Program), placed on the controller canvas.
    /// </summary>
    public partial class SwitchView : UserControl
    {
        public SwitchView(ISwitchViewModel viewModel)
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
