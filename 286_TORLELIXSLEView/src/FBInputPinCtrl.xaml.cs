/*
 * Input pin of a function block. The base FBPinCtrl adds the pin ellipse to the content panel;
 * this class then gives the grid a star column and an auto column and puts a label in the auto
 * column, bound to the pin view model's InputPinLabel. The ellipse keeps the default column 0, so
 * the circle sits on the left with the label to its right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using TORLELIX.SLE.ViewModel;
using TORLELIX.SLE.View.Helpers;
using TORLELIX.SLE.ViewModel.Command;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for FBInputPinCtrl.xaml
    /// </summary>
    public partial class FBInputPinCtrl : FBPinCtrl
    {
        #region Member Variables

        private TextBlock inputType_;

        #endregion

        #region Constructors
        public FBInputPinCtrl()
            : this(null)
        {
        }

        public FBInputPinCtrl(IOPinVMBase vm) : base(vm)
        {
            this.InitializeComponent();
        }
        #endregion

        #region Member Functions
        /// <summary>
        /// Connection point in the pin's own coordinates, one pixel in from the left edge at
        /// mid-height. For example, an ActualHeight of 10 gives (1, 4). A layout pass is forced
        /// first, because before the first layout ActualHeight is 0 and Y would be -1.
        /// </summary>
        public override Point GetConnectPoint()
        {
            if (this.ActualHeight == 0)
            {
                this.UpdateLayout();
            }
            return new Point(1, (this.ActualHeight / 2) - 1);
        }
        #endregion

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Runs first so that the base class has already created and added ellipse_ to the
            // panel.
            base.OnContentChanged(oldContent, newContent);

            Grid grid = newContent as Grid;
            if (grid != null)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            }

            inputType_ = new TextBlock()
            {
                Height = 10
            };

            Grid.SetColumn(inputType_, 1);
            inputType_.FontFamily = new FontFamily("Segoe UI");
            inputType_.FontSize = 10;
            inputType_.Margin = new Thickness(0, 0, 0, 0);
            // The new content must implement IAddChild, as the base class also assumes.
            var panel = (IAddChild)newContent;
            panel.AddChild(inputType_);
            // This resolves to the private method below, not the base class's public
            // SetDataBindings; the base version was already called inside base.OnContentChanged.
            SetDataBindings();
        }

        private void SetDataBindings()
        {
            Binding inputTypeBinding = new Binding("InputPinLabel");
            inputType_.SetBinding(TextBlock.TextProperty, inputTypeBinding);
        }
    }
}
