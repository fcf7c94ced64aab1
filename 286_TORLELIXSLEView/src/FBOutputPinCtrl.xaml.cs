/*
 * Output pin of a function block, the mirror image of the input pin. After the base class adds the
 * ellipse, the grid gets an auto column followed by a star column. A label bound to OutputPinLabel
 * goes in column 0, and the ellipse is moved to column 1, which places the circle on the right.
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
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for FBOutputPinCtrl.xaml
    /// </summary>
    public partial class FBOutputPinCtrl : FBPinCtrl
    {
        #region Member Variables

        private TextBlock outputType_;

        #endregion
        
        #region Constructors

        public FBOutputPinCtrl()
            : this(null)
        {
        }

        public FBOutputPinCtrl(IOPinVMBase vm):base(vm)
        {
            InitializeComponent();
        }
        #endregion

        #region Member Functions
        /// <summary>
        /// Connection point one pixel in from the right edge at mid-height. For example, a 40×10
        /// pin gives (39, 4). Layout is forced when either size is still 0, since both coordinates
        /// depend on the actual size.
        /// </summary>
        public override System.Windows.Point GetConnectPoint()
        {
            if(ActualWidth==0 || ActualHeight==0)
            {
                UpdateLayout();
            }
            return new Point(ActualWidth - 1, (ActualHeight / 2) - 1);
        }

        #endregion

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            Grid grid = newContent as Grid;
            if (grid != null)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            outputType_ = new TextBlock();
            Grid.SetColumn(outputType_, 0);
            // Moves the ellipse that the base class placed in column 0 into the star column on the
            // right.
            Grid.SetColumn(ellipse_, 1);

            outputType_.FontFamily = new FontFamily("Segoe UI");
            outputType_.FontSize = 10;
            outputType_.Margin = new Thickness(0, 0, 0, 0);
            var panel = (IAddChild)newContent;
            panel.AddChild(outputType_);
            SetDataBindings();
        }

        /// <summary>
        /// Private and not an override: it only adds the label binding, and the pin bindings come
        /// from the base method.
        /// </summary>
        private void SetDataBindings()
        {
            Binding outputTypeBinding = new Binding("OutputPinLabel");
            outputType_.SetBinding(TextBlock.TextProperty, outputTypeBinding);
        }
    }
}
