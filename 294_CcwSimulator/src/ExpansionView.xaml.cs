/*
 * Shows the expansion area and forwards its pointer, menu and context-menu events to the expansion
 * view model. The constructor binds the view model, loads the markup and hands the expansion
 * canvas to the view model for its own drawing. Menu clicks become module-add requests built from
 * the clicked label's holder and the item's parameter. Leaving the end cap or a slot is reported
 * together with which side of the end-cap image the pointer left on, measured from the image's
 * left edge.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// Interaction logic for ExpansionView.xaml
    /// </summary>
    public partial class ExpansionView : UserControl
    {
        #region Private Fields

        private readonly IExpansionViewModel viewModel;

        #endregion

        #region Constructor

        public ExpansionView (IExpansionViewModel viewModel)
        {
            if (viewModel == null)
            {
                // With no view model, InitializeComponent is skipped, so the control shows no XAML
                // content.
                return;
            }

            this.viewModel = viewModel;
            DataContext = this.viewModel;
            InitializeComponent ( );

            this.viewModel.ParentCanvas = expansionCanvas;
        }
        #endregion

        #region Private Methods

        private void MenuItem_OnClick (object sender,RoutedEventArgs e)
        {
            if (!(sender is MenuItem))
            {
                return;
            }

            var menuItem = (MenuItem)sender;
            var menuLabel = menuItem.Tag as Label;
            if (menuLabel == null)
            {
                return;
            }

            var holder = menuLabel.DataContext as IHolderViewModel;

            // A non-string CommandParameter yields a null module name here.
            var moduleName = menuItem.CommandParameter as string;

            viewModel.AddModule (holder,moduleName);
        }

        private void OnMouseEnterEndCap (object sender, MouseEventArgs e)
        {
            viewModel.OnMouseEnterEndCap ( );
        }

        private void OnMouseEnterSlot (object sender, MouseEventArgs e)
        {

            viewModel.OnMouseEnterSlot (sender);
        }

        private void OnMouseLeaveEndCap (object sender, MouseEventArgs e)
        {
            bool isMouseOnLeftOfEndCap = GetIsMouseOnLeftOfEndCap (e);

            viewModel.OnMouseLeaveEndCap (isMouseOnLeftOfEndCap);
        }

        private bool GetIsMouseOnLeftOfEndCap (MouseEventArgs e)
        {
            // The position is relative to the end-cap image, so X below zero means the pointer is
            // left of its left edge; for example, X = -3 gives true and X = 0 gives false.
            var position = e.GetPosition (endCapImage);
            return position.X < 0;
        }

        private void OnMouseLeaveSlot (object sender, MouseEventArgs e)
        {
            bool isMouseOnLeftOfEndCap =  GetIsMouseOnLeftOfEndCap (e);

            // The flag is inverted, so the slot call receives true when the pointer is at or right
            // of the end cap's left edge.
            viewModel.OnMouseLeaveSlot (!isMouseOnLeftOfEndCap);
        }

        private void ContextMenuClose (object sender, ContextMenuEventArgs e)
        {
            viewModel.ContextMenuClose ( );
        }

        private void ContextMenuOpen (object sender, ContextMenuEventArgs e)
        {
            viewModel.ContextMenuOpen ( );
        }
        #endregion
    }
}
