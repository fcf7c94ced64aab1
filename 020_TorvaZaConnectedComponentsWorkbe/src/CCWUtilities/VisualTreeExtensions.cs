using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    /// <summary>
    /// Walks a WPF element's visual tree: up to the nearest parent of a type, or down to every
    /// child of a type.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The element itself when it is a T, else its nearest visual parent that is; null when none is.
        /// </summary>
        public static DependencyObject GetVisualTreeParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = VisualTreeHelper.GetParent(element);
            }
            return element;
        }

        public static IEnumerable<T> FindChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T descendant in FindChildrenOfType<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
