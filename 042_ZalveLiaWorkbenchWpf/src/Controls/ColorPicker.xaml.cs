/*
 * Turns thumb drags into cursor positions and model values, and applies clicked swatches and
 * filters typed channel text for a color picker. The hue/saturation drag writes clamped pixel
 * coordinates straight into the ColorModel in LayoutRoot's DataContext as HueX and SaturationY.
 * The brightness drag only moves the cursor on its canvas. A clicked swatch's bound string is
 * applied as CurrentColorText.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ZalveLia.Workbench.Wpf.Controls
{
    public partial class ColorPicker : UserControl
    {
        public ColorPicker()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        double _startOffset;
        private void Thumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            this._startOffset = e.VerticalOffset;
            Canvas.SetTop(this.colorCursor, e.VerticalOffset);
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Clamped to the range 0 to ActualHeight, so the cursor stays on the brightness grid.
            double y = this._startOffset + e.VerticalChange;
            y = Math.Min(y, this.BrightnessGrid.ActualHeight);
            y = Math.Max(y, 0.0);
            Canvas.SetTop(this.colorCursor, y);
        }

        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
        }
        private void Thumb2_DragStarted(object sender, DragStartedEventArgs e)
        {
            var model = (ColorModel)LayoutRoot.DataContext;
            this._startOffsetX = e.HorizontalOffset;
            this._startOffsetY = e.VerticalOffset;
            model.HueX = (int)this._startOffsetX;
            model.SaturationY = (int)this._startOffsetY;
        }

        private void Thumb2_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var model = (ColorModel)LayoutRoot.DataContext;

            // Each axis is clamped to the grid. With a start of (10, 20), a change of (300, -40)
            // and a 255-pixel grid, x = 255 and y = 0, so hue becomes 255 and SaturationY becomes
            // 0, which means saturation 255.
            double x = this._startOffsetX + e.HorizontalChange;
            x = Math.Min(x, this.HueSatGrid.ActualWidth);
            x = Math.Max(x, 0.0);
            double y = this._startOffsetY + e.VerticalChange;
            y = Math.Min(y, this.HueSatGrid.ActualHeight);
            y = Math.Max(y, 0.0);

            model.HueX = (int)x;
            model.SaturationY = (int)y;
        }
        double _startOffsetX;
        double _startOffsetY;
        private void Thumb2_DragCompleted(object sender, DragCompletedEventArgs e)
        {
        }

        private void Border_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var model = (ColorModel)LayoutRoot.DataContext;
            Border b = (Border)sender;
            model.CurrentColorText = (string)b.DataContext;
        }

        /// <summary>
        /// Rejects a typed chunk unless it parses as a byte (0–255). Only the new text is checked,
        /// not the box's resulting content.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            byte res;
            if(!byte.TryParse(e.Text,out res))
                e.Handled = true;
        }
    }
}
