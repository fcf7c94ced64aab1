/*
 * Extension methods that walk the WPF visual tree. One climbs parent by parent to the nearest
 * ancestor of a given type. The other searches descendants depth-first for the first element of a
 * given type. Both return null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;

namespace TORLELIX.SLE.View.Helpers
{
    public static class UIHelper
    {
        /// <summary>
        /// Usage: MyWpfWindow window = UIHelper.FindVisualParent&lt;MyWpfWindow&gt;(myWpfWindowInstance);
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            // The child itself is never tested; the search starts at its parent and recurses until
            // GetParent yields null at the root.
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null) return null;
            T parent = parentObject as T;

            if (parent != null)
                return parent;
            else
                return FindVisualParent<T>(parentObject);
        }

        // get T from parent.uiElement
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

            // Each child's whole subtree is searched before its next sibling, so a deep match
            // under an earlier child wins over a direct later child.
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);

                T retChild = child as T;

                if (retChild != null)
                {
                    return retChild;
                }
                retChild = FindVisualChild<T>(child);
                if (retChild != null)
                {
                    return retChild;
                }
            }
            return null;
        }
    }
}
