using System.Windows;
using System.Windows.Media;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// The blue arrow that marks an edit as committed immediately, shown in place of an OK button
    /// where changes take effect as they are made.
    /// </summary>
    public class BlueArrowPresenter : FrameworkElement
    {
        private static readonly Geometry s_arrow = Geometry.Parse("M 0,5 L 8,5 L 8,1 L 15,8 L 8,15 L 8,11 L 0,11 Z");

        public BlueArrowPresenter()
        {
            Width = 16;
            Height = 16;
            Margin = new Thickness(4, 0, 4, 0);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawGeometry(Brushes.RoyalBlue, null, s_arrow);
        }
    }
}
