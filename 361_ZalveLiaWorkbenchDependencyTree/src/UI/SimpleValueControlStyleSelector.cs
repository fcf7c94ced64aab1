using System.Windows;
using System.Windows.Controls;
using ZalveLia.Workbench.Controls.Monitoring;

namespace ZalveLia.Workbench.DependencyTree.UI
{
    /// <summary>
    /// Picks the template of a monitored simple value by its DataTypeStyle: the resource keyed
    /// "SimpleValue" + style (e.g. "SimpleValueBoolean"), else the "SimpleValue" template, else none.
    /// The keys are this selector's own, as no file names them.
    /// </summary>
    public class SimpleValueControlStyleSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var value = item as SimpleValue;
            var element = container as FrameworkElement;
            if (value == null || element == null)
            {
                return base.SelectTemplate(item, container);
            }
            return (element.TryFindResource("SimpleValue" + value.DataTypeStyle) ?? element.TryFindResource("SimpleValue")) as DataTemplate;
        }
    }
}
