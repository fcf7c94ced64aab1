/*
 * Builds a name string for an ElementaryValueViewModel by prefixing its GroupName with the
 * converter parameter, for one-way bindings only.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Workbench.DeviceView
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    using ZalveLia.ObviFen.Workbench.DeviceView.ViewModel;

    internal class ElementaryValueNameGeneratorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModel = value as ElementaryValueViewModel;
            if (viewModel == null)
                return string.Empty;
            // For example, parameter "Rb_" with GroupName "Mode" gives "Rb_Mode"; a null parameter
            // adds nothing.
            return string.Format("{0}{1}", parameter, viewModel.GroupName);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
