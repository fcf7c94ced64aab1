/*
 * Converts a number to a boolean by comparing it with TestInteger using the chosen ExpressionType,
 * which is GreaterThan unless set otherwise; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows.Data;

namespace LORLEVEX.Utilities.WPF {
    public class IntToBoolConverter : IValueConverter {
        public int TestInteger { get; set; }
        public ExpressionType ExpressionType { get; set; } = ExpressionType.GreaterThan;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Converts with the binding culture, so numeric strings and other convertible values
            // are accepted as well as integers.
            int iVal = System.Convert.ToInt32(value, culture);
            switch (ExpressionType) {
                // Bitwise test: TestInteger 4 and value 6 give 6 & 4 = 4, so the result is true.
                case ExpressionType.And: return (iVal & TestInteger) != 0;
                case ExpressionType.Equal: return iVal == TestInteger;
                case ExpressionType.ExclusiveOr: return (iVal ^ TestInteger) != 0;
                case ExpressionType.GreaterThan: return iVal > TestInteger;
                case ExpressionType.GreaterThanOrEqual: return iVal >= TestInteger;
                case ExpressionType.LessThan: return iVal < TestInteger;
                case ExpressionType.LessThanOrEqual: return iVal <= TestInteger;
                case ExpressionType.NotEqual: return iVal != TestInteger;
                // Any other ExpressionType yields false rather than throwing.
                default: return false;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
