/*
 * Hosts the controller simulator screen: the constructor binds the supplied view model, builds the
 * sub-views for inputs, LEDs, expansion, switches and outputs onto one shared canvas, then gives
 * that canvas to the view model and runs its initial configuration. Each sub-view comes from a
 * factory picked by type, so this control never creates sub-views itself. Menu clicks are turned
 * into module-add requests on the view model, and the context menu is blocked while the simulated
 * controller is powered on.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Ccw.Simulator.Factory;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// Interaction logic for ControllerView.xaml
    /// </summary>
    public partial class ControllerView : UserControl
    {
        private readonly IControllerViewModel viewModel;

        public ControllerView (IControllerViewModel viewModel)
        {
            this.viewModel = viewModel;
            // The DataContext is set before InitializeComponent so XAML bindings resolve against
            // the view model as soon as the markup loads.
            DataContext = this.viewModel;

            InitializeComponent ( );

            InitViews ( );
            // The view model gets the canvas and runs its initial configuration only after every
            // sub-view has been added to it.
            viewModel.ParentCanvas = middleCanvas;
            viewModel.InitialConfigurations ( );
        }

        private void InitInputsView ( )
        {
            InitView<InputsOutputsViewFactory> (viewModel.InputsViewModel,middleCanvas);
        }

        /// <summary>
        /// T selects which factory ViewFactoryProducer returns; a factory that yields no view adds
        /// nothing to the canvas.
        /// </summary>
        private void InitView<T> (ISimulatorViewModel subViewModel, Canvas canvas)
        {
            var viewFactory = ViewFactoryProducer.GetFactory<T> ( );
            var view = viewFactory.CreateView (subViewModel);

            if (view == null)
            {
                return;
            }
            
            canvas.Children.Add (view);
        }

        private void InitViews ( )
        {
            // Children are added in this order, so with equal z-index a later view is drawn over
            // an earlier one on the canvas.
            InitInputsView ( );
            InitLedView ( );
            InitExpansionView ( );
            InitSwitchView ();
            // Outputs use the same factory as inputs and differ only in the view model passed.
            InitOutputsView();
        }

        private void InitLedView ( )
        {
            InitView<LedViewFactory> (viewModel.LedViewModel,middleCanvas);
        }

        private void InitExpansionView ( )
        {
            InitView<ExpansionViewFactory> (viewModel.ExpansionViewModel,middleCanvas);
        }

        private void InitSwitchView ( )
        {
            InitView<SwitchViewFactory> (viewModel.SwitchViewModel,middleCanvas);
        }

        private void InitOutputsView ( )
        {
            InitView<InputsOutputsViewFactory> (viewModel.OutputsViewModel,middleCanvas);
        }

        private void MenuItem_OnClick (object sender, RoutedEventArgs e)
        {
            var menuItem = sender as MenuItem;
            if (menuItem == null)
            {
                return;
            }

            var menuLabel = menuItem.Tag as Label;
            if (menuLabel == null)
            {
                return;
            }

            // The holder is null when the label's DataContext is not an IHolderViewModel, and it
            // is still passed on.
            var holder = menuLabel.DataContext as IHolderViewModel;

            var moduleName = menuItem.CommandParameter.ToString ( );

            viewModel.AddUpm (holder,moduleName);
        }

        private void OnContextMenuOpening (object sender, ContextMenuEventArgs e)
        {
            if (!viewModel.IsControllerPowerOn)
            {
                return;
            }

            // Marking the event handled stops WPF from opening the menu, so it opens only while
            // the controller is powered off.
            e.Handled = true;
        }
    }
}
