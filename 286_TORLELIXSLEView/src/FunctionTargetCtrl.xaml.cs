/*
 * A user control whose Highlighted dependency property switches the fill of its fbTargetRectangle
 * between two fixed colors. Setting Highlighted, in code or through a binding, runs the static
 * change callback, which takes the control from the sender and repaints the rectangle. The default
 * is false, and the callback does not run for the default, so the rectangle keeps its markup fill
 * until the first real change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TORLELIX.CustomControls;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    public partial class FunctionTargetCtrl : UserControl
    {
        #region Public Interface

        /// <summary>
        /// AffectsRender only asks for a new render pass; the actual repaint is done by
        /// HighlightedPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty HighlightedProperty =
                DependencyProperty.Register("Highlighted",
                                            typeof (bool),
                                            typeof (FunctionTargetCtrl),
                                            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender,HighlightedPropertyChanged));
        public bool Highlighted
        {
            get { return (bool)GetValue(HighlightedProperty); }
            set { SetValue(HighlightedProperty, value); }
        }

        #endregion

        #region Private Interface

        private static void HighlightedPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs arg)
        {
            if (sender != null && sender is FunctionTargetCtrl)
            {
                FunctionTargetCtrl ctrl = sender as FunctionTargetCtrl;
                var newVal = (bool) arg.NewValue;
                var oldVal = (bool) arg.OldValue;
                // Repaints only when the value really changes, so setting the same value twice
                // leaves the fill alone.
                if (newVal != oldVal)
                {
                    // Fresh brushes are built on every change rather than shared: true selects the
                    // #4ED762 brush and false the #E3E3E3 brush.
                    var color1 = (Color) ColorConverter.ConvertFromString("#E3E3E3");
                    var color2 = (Color) ColorConverter.ConvertFromString("#4ED762");

                    var brush1 = new SolidColorBrush(color1);
                    var brush2 = new SolidColorBrush(color2);
                    if (newVal)
                    {
                        ctrl.fbTargetRectangle.Fill = brush2;
                    }
                    else
                    {
                        ctrl.fbTargetRectangle.Fill = brush1;
                    }
                }
            }
        }

        #endregion

        #region Constructor

        public FunctionTargetCtrl()
        {
            // Creates fbTargetRectangle, which the change callback writes to.
            InitializeComponent();
        }

        #endregion
    }
}
