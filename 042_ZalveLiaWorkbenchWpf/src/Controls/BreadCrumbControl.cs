/*
 * An items control whose default style is looked up by its own type, and which wraps every item in
 * a BreadCrumbItem container instead of the default one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ZalveLia.Workbench.Wpf.Controls
{
    public class BreadCrumbControl : ItemsControl
    {
        static BreadCrumbControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BreadCrumbControl), new FrameworkPropertyMetadata(typeof(BreadCrumbControl)));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new BreadCrumbItem();
        }
    }

}
