/*
 * Walks up the logical Parent chain, returning fe itself or the nearest ancestor of type T, else
 * null.
 */
using System.Windows;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public static class WPFControls
    {
        public static T FindAncestor<T>(FrameworkElement fe)
            where T : FrameworkElement
        {
            var parent = fe;
            while (parent != null && (parent as T) == null)
            {
                parent = parent.Parent as FrameworkElement;
            }
            return parent as T;
        }
    }
}
