/*
 * Lays out child elements top to bottom in equal-width columns, starting a new column when the
 * current one would overflow a height limit. Measure and arrange both call CalculateSize to work
 * out the column width and height. Measure first measures every child. Arrange then reuses those
 * desired sizes without measuring again, so a measure pass must come before it. ColumnPad and
 * ProperHeight both invalidate measure when they change, which starts the layout again.
 */
using LORLEVEX.Utilities.WPF;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    public class ColumnWrapPanel : Panel
    {
        /// <summary>
        /// Horizontal gap between columns. Coercion replaces a non-double, infinite or NaN value
        /// with the default of 20. Negative and zero values are kept as given.
        /// </summary>
        public static readonly DependencyProperty ColumnPadProperty =
            DependencyProperty.Register(
                "ColumnPad", typeof(double), typeof(ColumnWrapPanel),
                new FrameworkPropertyMetadata(
                    20.0, FrameworkPropertyMetadataOptions.AffectsMeasure,
                    OnColumnPadChanged, CoerceColumnPad
                ));

        public double ColumnPad
        {
            set { SetValue(ColumnPadProperty, value); }
            get { return (double)GetValue(ColumnPadProperty); }
        }

        static void OnColumnPadChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ColumnWrapPanel).OnColumnPadChanged((double)e.OldValue, (double)e.NewValue);
        }

        static object CoerceColumnPad(DependencyObject d, object value)
        {
            return (d as ColumnWrapPanel).CoerceColumnPad(value);
        }

        /// <summary>
        /// Any value that cannot be used as a finite double is replaced by the default, so the
        /// layout arithmetic never receives NaN or infinity from this property.
        /// </summary>
        protected virtual double CoerceColumnPad(object value)
        {
            if (!(value is double) || double.IsInfinity((double)value) || double.IsNaN((double)value))
                return 20;

            return (double)value;
        }

        protected virtual void OnColumnPadChanged(double oldValue, double newValue)
        {
            InvalidateMeasure();
        }

        /// <summary>
        /// Target height for a column before the panel starts another one. Invalid values are
        /// coerced back to 200, the same way as ColumnPad.
        /// </summary>
        public static readonly DependencyProperty ProperHeightProperty =
            DependencyProperty.Register(
                "ProperHeight", typeof(double), typeof(ColumnWrapPanel),
                new FrameworkPropertyMetadata(
                    200.0, FrameworkPropertyMetadataOptions.AffectsMeasure,
                    OnProperHeightChanged, CoerceProperHeight
                ));

        public double ProperHeight
        {
            set { SetValue(ProperHeightProperty, value); }
            get { return (double)GetValue(ProperHeightProperty); }
        }

        static void OnProperHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ColumnWrapPanel).OnProperHeightChanged((double)e.OldValue, (double)e.NewValue);
        }

        static object CoerceProperHeight(DependencyObject d, object value)
        {
            return (d as ColumnWrapPanel).CoerceProperHeight(value);
        }

        protected virtual double CoerceProperHeight(object value)
        {
            if (!(value is double) || double.IsInfinity((double)value) || double.IsNaN((double)value))
                return 200;

            return (double)value;
        }

        protected virtual void OnProperHeightChanged(double oldValue, double newValue)
        {
            InvalidateMeasure();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size size;
            double maxColWidth;

            size = CalculateSize(availableSize, out maxColWidth, true);
            // Each width gets one extra unit but never more than the available width. For example,
            // a 340-wide result with 500 available becomes 341.
            maxColWidth = Math.Min(maxColWidth + 1, availableSize.Width);
            size.Width = Math.Min(size.Width + 1, availableSize.Width);

            // The extra unit of height is added only when the content is taller than ProperHeight,
            // and it is capped at the available height.
            if (size.Height > ProperHeight)
            {
                size.Height = Math.Min(size.Height + 1, availableSize.Height);
            }

            // With an unbounded width, CalculateSize returned a single column, so the panel
            // reports the widest child by the total stacked height.
            if (!double.IsInfinity(availableSize.Width))
                return size;

            return new Size(maxColWidth, size.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double maxColWidth;

            // The children are not measured again here; the positions come from the desired sizes
            // recorded during measure.
            var size = CalculateSize(finalSize, out maxColWidth, false);

            var collection = InternalChildren;
            var colNum = 0;
            double x = 0;
            double y = 0;
            // The reported width starts as one column and grows by one column plus the pad each
            // time the layout wraps.
            double wrapWidth = maxColWidth;
            double actualHeight = 0;
            for (colNum = 0; colNum < collection.Count; colNum++)
            {
                // Children that are not FrameworkElements fail the cast and are skipped, so they
                // are never arranged.
                var child = collection[colNum] as FrameworkElement;
                if (child.IsNull()) continue;

                var childBottom = y + child.DesiredSize.Height;
                // A child moves to the top of the next column when its bottom edge would pass the
                // column height that CalculateSize computed.
                if (childBottom > size.Height)
                {
                    y = 0;
                    x += maxColWidth + ColumnPad;
                    wrapWidth += maxColWidth + ColumnPad;
                }

                child.Arrange(new Rect(x, y, child.DesiredSize.Width, child.DesiredSize.Height));
                y += child.DesiredSize.Height;
                actualHeight = Math.Max(actualHeight, childBottom);
            }

            return new Size(wrapWidth, actualHeight);
        }

        private Size CalculateSize(Size availableSize, out double maxColWidth, bool measure)
        {
            var collection = InternalChildren;
            int i;
            double totalHight = 0;
            int totalCols = 1;
            double sumHight = 0;
            double maxHight = 0;

            maxColWidth = 0;
            for (i = 0; i < collection.Count; i++)
            {
                var child = collection[i];
                if (child.IsNull()) continue;

                if (measure)
                    child.Measure(availableSize);

                maxColWidth = Math.Max(maxColWidth, child.DesiredSize.Width);
                totalHight += child.DesiredSize.Height;
            }

            if (double.IsInfinity(availableSize.Width))
                return new Size(maxColWidth, totalHight);

            //Alter column quantity
            double pad = ColumnPad;
            // Gives how many columns fit when n columns need n·width + (n−1)·pad. For example, 500
            // available, width 100 and pad 20 give (520)/(120) = 4.33, which truncates to 4. The
            // result is never below 1.
            int totalAvaliableCols = (int)Math.Truncate((availableSize.Width + pad) / (maxColWidth + pad));
            totalAvaliableCols = Math.Max(totalAvaliableCols, 1);

            for (i = 0; i < collection.Count; i++)
            {
                var child = collection[i];
                if (child.IsNull()) continue;

                // Greedy packing: a new column starts only when the current column already holds
                // something, so a child taller than ProperHeight sits alone in its own column.
                if (sumHight > 0 && sumHight + child.DesiredSize.Height > ProperHeight)
                {
                    totalCols++;
                    sumHight = child.DesiredSize.Height;
                    maxHight = Math.Max(sumHight, maxHight);
                }
                else
                {
                    sumHight += child.DesiredSize.Height;
                    maxHight = Math.Max(sumHight, maxHight);
                }
            }

            // When the greedy columns fit, the width is the columns plus the gaps between them.
            // For example, 3 columns of width 100 with pad 20 give 3·120 − 20 = 340.
            if (totalCols <= totalAvaliableCols)
                return new Size((maxColWidth + pad) * totalCols - pad, maxHight);

            maxHight = 0;
            sumHight = 0;

            // When the greedy columns do not fit, the total height is spread over the columns that
            // fit. For example, six children of height 50 with 2 columns give an average of 150.
            // The running sum hits 150 twice, so the column height is 150. A leftover sum below
            // the average cannot exceed a recorded column.
            double averageCommonHight = totalHight / totalAvaliableCols;

            for (i = 0; i < collection.Count; i++)
            {
                var child = collection[i];
                if (child.IsNull()) continue;

                sumHight += child.DesiredSize.Height;
                if (sumHight >= averageCommonHight)
                {
                    maxHight = Math.Max(sumHight, maxHight);
                    sumHight = 0;
                }
            }

            return new Size((maxColWidth + pad) * totalAvaliableCols - pad, maxHight);
        }
    }
}
