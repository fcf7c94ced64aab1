/*
 * Collects every logical-tree descendant of a WPF element in depth-first order, so callers can
 * search a whole loaded page for controls of one type.
 */
using System.Collections.Generic;
using System.Windows;

namespace SELDALOR.MSP.XamlConfig
{
    public static class DependencyObjectExtension
    {
        public static IEnumerable<DependencyObject> GetDependencyObjects(this DependencyObject root)
        {
            var children = LogicalTreeHelper.GetChildren(root);
            var result = new List<DependencyObject>();
            foreach (var child in children)
            {
                // Logical children can be plain objects such as strings; those are skipped and not
                // descended into.
                var depObj = child as DependencyObject;
                if (depObj == null)
                {
                    continue;
                }
                result.Add(depObj);
                result.AddRange(depObj.GetDependencyObjects());
            }
            return result;
        }
    }
}
