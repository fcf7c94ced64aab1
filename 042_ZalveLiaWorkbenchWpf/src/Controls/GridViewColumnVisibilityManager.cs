/*
 * Adds an attached IsVisible flag to GridView columns. Turning it false saves the column's width
 * in a static dictionary and sets the width to zero; turning it true restores the saved width.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZalveLia.Workbench.Wpf.Controls
{
    public class GridViewColumnVisibilityManager
    {
        /// <summary>
        /// Shared by every column in the application and keyed by column instance. Entries remain
        /// after a column is shown again.
        /// </summary>
        private static readonly Dictionary<GridViewColumn, double> _originalColumnWidths = new Dictionary<GridViewColumn, double>();

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(GridViewColumnVisibilityManager),
            new UIPropertyMetadata(true, OnIsVisibleChanged));

        public static bool GetIsVisible(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsVisibleProperty);
        }

        public static void SetIsVisible(DependencyObject obj, bool value)
        {
            obj.SetValue(IsVisibleProperty, value);
        }

        private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var column = d as GridViewColumn;

            if (column == null)
            {
                return;
            }

            if (!GetIsVisible(column))
            {
                _originalColumnWidths[column] = column.Width;
                column.Width = 0;
            }
            else
            {
                // Restores only while the width is still about zero, so a width set while the
                // column was hidden is kept. The lookup relies on the entry written when the
                // column was hidden.
                if (System.Math.Abs(column.Width) < 0.1f)
                {
                    column.Width = _originalColumnWidths[column];
                }
            }
        }
    }
}
