/*
 * Chooses a WPF data template for device tree items. Dummy nodes get DummyTemplate. Other device
 * nodes and device info items get BoardTemplate when they are boards and EquipmentTemplate
 * otherwise. Any other item is handled by the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using ZalveLia.Workbench.IoWiringTool.ViewModel;

namespace ZalveLia.Workbench.IoWiringTool.Util
{
    internal class DeviceTemplateSelector : DataTemplateSelector
    {
        public DataTemplate EquipmentTemplate { get; set; }
        public DataTemplate DummyTemplate { get; set; }
        public DataTemplate BoardTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IDeviceNodeViewModel)
            {
                // IsDummy is checked before IsBoard. This matters because dummy nodes also report
                // IsBoard as true and would otherwise receive BoardTemplate.
                if (((IDeviceNodeViewModel)item).IsDummy)
                {
                    return DummyTemplate;
                }
                else
                {
                    if (!((IDeviceNodeViewModel)item).IsBoard)
                    {
                        return EquipmentTemplate;
                    }
                    else
                    {
                        return BoardTemplate;
                    }
                }
            }

            else if (item is IDeviceInfoViewModel)
            {
                if (!((IDeviceInfoViewModel)item).IsBoard)
                {
                    return EquipmentTemplate;
                }
                else
                {
                    return BoardTemplate;
                }
            }
            // Items that are neither kind fall through to the default selection.
            return base.SelectTemplate(item, container);
        }
    }
}
