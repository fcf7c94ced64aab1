/*
 * Fills a composite format string, passed as the converter parameter, with the bound values. Each
 * value is mapped first: null becomes an empty string, an enum goes through EnumToStringConverter,
 * and anything else goes to string.Format as it is.
 */
using NORSAREX.Base;
using NORSAREX.WpfBase.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;
using NORSAREX.Enums;
using NORSAREX.Logger;
using NORSAREX.Utilities;

namespace NORSAREX.DeviceGraphicViewCtrl.Converters
{
    public class StickParametersToStringConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            var strParam = parameter as string;
            // A missing or non-string parameter throws, because there is no format to fill.
            if (strParam == null)
            {
                throw new LcException(this.ToString(), "parameter must be string type");
            }

            var valuesTemp = new List<object>();
            foreach (var value in values)
            {
                if (value == null)
                {
                    valuesTemp.Add(string.Empty);
                }
                else if (value.GetType().IsEnum)
                {
                    // A fresh converter is created for each enum value; the target type and
                    // culture are passed on, but no parameter.
                    var converter = new EnumToStringConverter();
                    var stringRepresetation = converter.Convert(value, targetType, null, culture);
                    valuesTemp.Add(stringRepresetation);
                }
                else
                {
                    valuesTemp.Add(value);
                }
            }

            // Example: format "{0} ({1})" with values null and 5 gives " (5)"; a placeholder index
            // beyond the number of values makes string.Format throw a FormatException.
            return string.Format(strParam, valuesTemp.ToArray());
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
