/*
 * Image that marks a wireable element and lets the user preview its wiring. When its data context
 * is an IWireableElementViewModel, the icon registers itself as that model's WireIcon. Hovering
 * sets the model's highlight and wire-line flags and highlights every element wired to it; leaving
 * clears them. GetLocationPoint gives the icon's position in window coordinates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    public class WireIcon : Image
    {
        public Point GetLocationPoint(Point offsetPoint)
        {
            var window = Window.GetWindow(this);
            if (window == null)
            {
                return new Point();
            }
            // The offset is negated before the transform. Example: offset (5,3) becomes (-5,-3);
            // for an icon at (100,40) in an unscaled window, the result is (95,37). An icon not
            // inside a window returns (0,0).
            var x = 0 - offsetPoint.X;
            var y = 0 - offsetPoint.Y;
            return this.TransformToAncestor(window).Transform(new Point(x, y));
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            ShowWireLine(true);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            ShowWireLine(false);
            base.OnMouseLeave(e);
        }

        private void ShowWireLine(bool show)
        {
            var viewModel = DataContext as IWireableElementViewModel;
            if (viewModel == null)
            {
                return;
            }
            viewModel.WireIconHighlight = show;
            viewModel.ShowWireLine = show;
            foreach (var wireableElementViewModel in viewModel.WiredElements)
            {
                // Only the highlight flag is changed on wired elements; ShowWireLine is set only
                // on the hovered element's own model.
                wireableElementViewModel.WireIconHighlight = show;
            }
        }

        public WireIcon()
        {
            DataContextChanged += WireIconDataContextChanged;
        }

        private void WireIconDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as IWireableElementViewModel;
            if (viewModel == null)
            {
                return;
            }
            // Each data-context change that supplies a wireable model points that model's WireIcon
            // back at this image.
            viewModel.WireIcon = this;
        }
    }
}
