/*
 * A WPF list control that expands its first entry once the list has loaded, plus a static helper
 * that searches a visual tree depth-first for the first descendant of a given type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SELDALOR.DeviceManager.Utilities
{

    public partial class NetworkNodesAccordianView : UserControl
    {
        #region CTOR

        public NetworkNodesAccordianView()
        {
            this.InitializeComponent();
        }

        #endregion CTOR

        #region helper methods

        /// <summary>
        /// Expands the first device once the list has loaded
        /// </summary>
        private void listBox1_Loaded(object sender, RoutedEventArgs e)
        {
            // An empty list has nothing to expand, and without this guard Items[0] would throw.
            if (this.listBox1.Items.Count == 0)
            {
                return;
            }

            // Expand only first device by default
            Expander firstDevice = this.listBox1.Items[0] as Expander;

            // Only an item that is itself an Expander gets expanded; any other item type is left
            // alone without an error.
            if (firstDevice != null)
            {
                firstDevice.IsExpanded = true;
            }
        }

        /// <summary>
        /// Utility method to simplify testing visual tree for matches
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                // Each child is tested and then its whole subtree is searched before the next
                // sibling, so the first match in depth-first pre-order wins; null comes back when
                // depObj is null or nothing matches.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        return (T)child;
                    }

                    T childItem = FindVisualChild<T>(child);
                    if (childItem != null)
                    {
                        return childItem;
                    }
                }
            }
            return null;
        }
        #endregion IHelper
    }
}
