/*
 * Value converter that turns a visual element into a left indent for tree-list rows. It walks up
 * the visual tree, counts TreeViewItems including the element itself, and multiplies the depth by
 * Indentation.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace ZalveLia.Workbench.Wpf
{
    public class TreeListViewConverter : IValueConverter
    {
        public const double Indentation = 10;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // A target type other than double, or a value outside the visual tree, yields
            // UnsetValue, so the binding falls back to its default.
            if (targetType != typeof (double) || !typeof (DependencyObject).IsAssignableFrom(value.GetType()))
            {
                return DependencyProperty.UnsetValue;
            }

            var element = value as DependencyObject;
            // Starts at -1 so a top-level item gets 0. An element inside a grandchild item passes
            // three TreeViewItems, so depth is 2 and the indent is 20.
            var depth = -1;
            while (element != null)
            {
                if (typeof (TreeViewItem).IsAssignableFrom(element.GetType()))
                {
                    depth++;
                }
                element = VisualTreeHelper.GetParent(element);
            }

            return Indentation*depth;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Not needed as we are not changing the depth
            return DependencyProperty.UnsetValue;
        }
    }
}
