/*
 * View whose bindings read the given module view model, which is set before InitializeComponent.
 */
using System.Windows.Controls;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    public partial class Upm2080Tc2
    {
        public Upm2080Tc2(IModuleViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
