/*
 * Indents a TreeViewItem in proportion to how deeply it is nested. Convert multiplies Length by
 * the item's depth to build a left margin, and the depth is counted by walking up the visual tree
 * through ancestor TreeViewItems.
 */
using System;

using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;

namespace LORLEVEX.Framework.Converters
{
    public class LeftMarginMultiplierConverter : IValueConverter
    {

        public double Length { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TreeViewItem item = value as TreeViewItem;
            if (item == null)
            {
                return new Thickness(0);
            }
            // With Length 16, an item two levels below the root gets a left margin of 32.
            return new Thickness(this.Length * item.GetDepth(), 0, 0, 0); 
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public static class TreeViewItemExtensions
    {
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;
            while ((parent = GetParent(item)) != null)
            {
                return GetDepth(parent) + 1;
            }
            return 0;
        }

        private static TreeViewItem GetParent(TreeViewItem item)
        {
            var parent = VisualTreeHelper.GetParent(item);
            while (parent != null && !(parent is TreeViewItem || parent is TreeView))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            // A TreeView ancestor ends the walk and converts to null, which makes GetDepth return
            // 0 for top-level items.
            return parent as TreeViewItem;
        }
    }

}
