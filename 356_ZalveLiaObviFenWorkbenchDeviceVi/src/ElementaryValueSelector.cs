/*
 * Chooses between two DataTemplates for elementary value view models, depending on whether the
 * value's data type is complex.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Workbench.DeviceView
{
    using System.Windows;
    using System.Windows.Controls;

    using ZalveLia.ObviFen.Workbench.DeviceView.ViewModel;

    /// <summary>
    /// Selects which DataTemplate to utilise for a specific <see cref="ZalveLia.Acf.Control.IAcfValue"/>.
    /// </summary>
    internal class ElementaryValueSelector : DataTemplateSelector
    {
        /// <summary>
        /// Both templates are assigned from outside, and one that is left unset makes the selector
        /// return null for that case.
        /// </summary>
        public DataTemplate SimpleValueTemplate { get; set; }

        public DataTemplate ComplexValueTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var viewModel = item as ElementaryValueViewModel;
            if (viewModel != null)
                if (!viewModel.DataType.IsComplexType)
                    return SimpleValueTemplate;
                else
                    return ComplexValueTemplate;

            // Items that are not an ElementaryValueViewModel fall back to the WPF base selector,
            // which returns null by default.
            return base.SelectTemplate(item, container);
        }
    }
}
