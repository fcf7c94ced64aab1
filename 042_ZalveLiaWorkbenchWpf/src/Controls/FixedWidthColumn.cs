/*
 * Defines a GridView column whose Width is pinned to its FixedWidth dependency property. The
 * static constructor registers FixedWidth with a change callback and overrides Width's metadata
 * with a coerce callback. Whenever FixedWidth changes, Width is coerced again, and the coercion
 * returns FixedWidth, so any width set by code or by dragging is replaced.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveLia.Workbench.Wpf.Controls
{
    public class FixedWidthColumn : GridViewColumn
    {
        public static readonly DependencyProperty FixedWidthProperty;

        public double FixedWidth
        {
            get { return (double)this.GetValue(FixedWidthProperty); }
            set { this.SetValue(FixedWidthProperty, value); }
        }

        private static void OnFixedWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var column = o as FixedWidthColumn;
            if (column != null)
            {
                column.CoerceValue(WidthProperty);
            }
        }

        static FixedWidthColumn()
        {
            FixedWidthProperty = DependencyProperty.Register(
                    "FixedWidth",
                    typeof(double),
                    typeof(FixedWidthColumn),
                    new FrameworkPropertyMetadata(double.NaN, new PropertyChangedCallback(OnFixedWidthChanged)));

            WidthProperty.OverrideMetadata(typeof(FixedWidthColumn),
                new FrameworkPropertyMetadata(null,
                    new CoerceValueCallback(OnCoerceWidth)));
        }

        /// <summary>
        /// baseValue is ignored. With FixedWidth left at its NaN default, Width coerces to NaN,
        /// which a GridViewColumn treats as auto-size.
        /// </summary>
        private static object OnCoerceWidth(DependencyObject o, object baseValue)
        {
            var column = o as FixedWidthColumn;
            return column == null ? 0d : column.FixedWidth;
        }
    }
}
