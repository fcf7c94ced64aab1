using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ZalveLia.Workbench.Wpf{
    /// <summary>
    /// General WPF-related LINQ to Objects and extension methods.
    /// </summary>
    public static class WpfLinq{
        /// <summary>
        /// A predicate function to return true always.
        /// </summary>
        /// <typeparam name="T">The type of the input.</typeparam>
        /// <param name="obj">The object to input.</param>
        /// <returns>Always true.</returns>
        static bool AlwaysTrue<T>(T obj){ return true; }

        /// <summary>
        /// Try to find a parent object of a given type, using the Visual Tree and the Logical Tree.
        /// </summary>
        /// <typeparam name="T">The type of the parent object to look for.</typeparam>
        /// <param name="child">The child reference at which to start.</param>
        /// <returns>The found parent, or null if none found.</returns>
        public static T TryFindParent<T>(this DependencyObject child)
            where T : DependencyObject
        {
            // Passing AlwaysTrue makes this the same walk as the predicate overload, with every
            // ancestor of type T accepted.
            return child.TryFindParent<T>(AlwaysTrue);
        }

        /// <summary>
        /// Try to find a parent object of a given type, using the Visual Tree and the Logical Tree.
        /// </summary>
        /// <typeparam name="T">The type of the parent object to look for.</typeparam>
        /// <param name="child">The child reference at which to start.</param>
        /// <param name="predicate">A predicate function, if not null, will also be invoked and has to be true before cast.</param>
        /// <returns>The found parent, or null if none found.</returns>
        public static T TryFindParent<T>(this DependencyObject child, Predicate<T> predicate)
            where T : DependencyObject
        {
            // The walk starts at the parent, so the child itself is never returned, even when it
            // is a T.
            var parentObject = child.GetParentObject();
            if (null == parentObject) return null;

            // The predicate only ever sees non-null objects already of type T.
            var result = parentObject as T;
            if (null != result && predicate(result))
                return result;

            // Ancestors that are the wrong type or fail the predicate are skipped. The climb
            // continues until the root returns null, using one stack frame per level.
            return TryFindParent(parentObject, predicate);
        }

        /// <summary>
        /// Tests whether current reference is a child of a given parent.
        /// </summary>
        /// <param name="child">The child reference to check.</param>
        /// <param name="parent">The parent reference to check.</param>
        /// <returns>True if current reference is a child of the given parent.</returns>
        public static bool IsChildOf(this DependencyObject child, DependencyObject parent)
        {
            // The child itself does not count, and a null parent always gives false.
            if (null == child) return false;

            var parentObject = child.GetParentObject();
            while (null != parentObject)
            {
                // This compares references, so only the very same instance matches.
                if (parentObject == parent) return true;

                parentObject = parentObject.GetParentObject();
            }

            return false;
        }

        /// <summary>
        /// Gets a parent object, using the Visual Tree and the Logical Tree.
        /// </summary>
        /// <param name="child">The child reference.</param>
        /// <returns>The parent object found, or null if not found.</returns>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (null == child) return null;

            DependencyObject parentObject = null;

            // VisualTreeHelper.GetParent throws for anything that is neither Visual nor Visual3D,
            // so content elements go straight to the logical tree.
            if (child is Visual || child is Visual3D)
                parentObject = VisualTreeHelper.GetParent(child);

            // When there is no visual parent, for example at a popup root, the logical parent is
            // tried.
            return parentObject ?? LogicalTreeHelper.GetParent(child);
        }

        /// <summary>
        /// Try to find the object under a given point.
        /// </summary>
        /// <typeparam name="T">The type of the target object to try to return.</typeparam>
        /// <param name="reference">The reference framework element.</param>
        /// <param name="point">The point relative to the reference.</param>
        /// <returns>The found object or null if not found.</returns>
        public static T TryFindFromPoint<T>(UIElement reference, Point point)
            where T : DependencyObject
        {
            // The point is in the reference's coordinates. A hit that is not a DependencyObject
            // gives null.
            var element = reference.InputHitTest(point) as DependencyObject;
            if (null == element) return null;

            // TryFindParent starts above its argument, so the hit element itself must be checked
            // here first.
            if (element is T) return (T)element;

            return TryFindParent<T>(element);
        }

        /// <summary>
        /// Search for elements of a certain type in the visual tree.
        /// </summary>
        /// <param name="obj">The parent element.</param>
        /// <param name="type">The type of element to find.</param>
        /// <returns>All elements of the specified type.</returns>
        public static IEnumerable<DependencyObject> FindInVisualTreeDown(DependencyObject obj, Type type)
        {
            if (null != obj)
            {
                // Only the exact runtime type matches; subclasses of type are not returned.
                if (obj.GetType() == type) yield return obj;

                // Being an iterator, nothing runs until enumeration, and the child count is read
                // again on each pass.
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    foreach (var child in FindInVisualTreeDown(VisualTreeHelper.GetChild(obj, i), type))
                    {
                        if (null != child) yield return child;
                    }
                }
            }
        }

        public static bool SetSelectedItem(this System.Windows.Controls.TreeView treeView, object item)
        {
            return SetSelected(treeView, item);
        }


        static bool SetSelected(System.Windows.Controls.ItemsControl parent, object child)
        {
            if (parent == null || child == null)
                return false;

            // ContainerFromItem yields null for items without a generated container, such as
            // collapsed or virtualized nodes, so those branches cannot be reached.
            var treeViewItem = parent.ItemContainerGenerator.ContainerFromItem(child) as System.Windows.Controls.TreeViewItem;
            if (treeViewItem != null)
            {
                treeViewItem.Focus();
                // The assignment's value is returned, so a found container always reports true.
                return treeViewItem.IsSelected = true;
            }
            if(parent.Items.Count > 0)
            {
                foreach (var childItem in parent.Items)
                {
                    // A null or non-ItemsControl container makes the recursive call return false.
                    var childControl = parent.ItemContainerGenerator.ContainerFromItem(childItem) as System.Windows.Controls.ItemsControl;
                    if (SetSelected(childControl, child))
                        return true;
                }
            }
            
            return false;
        }
    }
}
