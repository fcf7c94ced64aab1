using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace LORLEVEX.ParameterComponents.Utilities
{
  /// <summary>
  /// Converts a multi-value bool to a bool that indicates
  /// if the data grid row is deselected.
  /// </summary>
  public class DataGridUnfocusedSelectedRowConverter : IMultiValueConverter
  {
    /// <summary>
    /// Converts source values to a value for the binding target.
    /// </summary>
    /// <param name="values">The array of values that the source bindings in the
    /// associated System.Windows.Data.MultiBinding object produce.
    /// The value System.Windows.DependencyProperty.UnsetValue indicates
    /// that the source binding has no value to provide for conversion.</param>
    /// <param name="targetType">The System.Type of data for the binding target property.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>A converted value. If the method returns null, the valid
    /// null value is used. A return value of System.Windows.DependencyProperty.UnsetValue
    /// indicates that the converter did not produce a value, and that the binding will
    /// use the System.Windows.Data.BindingBase.FallbackValue if it is available, or else
    /// will use the default value.
    /// A return value of System.Windows.Data.Binding.DoNothing indicates that the
    /// binding does not transfer the value or use the System.Windows.Data.BindingBase.FallbackValue
    /// or the default value.</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Needs at least two values; fewer throws IndexOutOfRange, and UnsetValue or null in either
      // slot throws ArgumentException.
      if ((!(values[0] is bool)) || (!(values[1] is bool)))
        throw new ArgumentException("First and second values must be bools.");

      bool isSelected = (bool)values[0];
      bool isFocused = (bool)values[1];

      // Returns false only for a selected row that has focus. Selected and unfocused gives true;
      // any unselected row gives true whatever its focus.
      return isSelected ? !isFocused : true;
    }

    /// <summary>
    /// Converts a binding target value to the binding source values.
    /// </summary>
    /// <param name="value">The value that the binding target produces.</param>
    /// <param name="targetTypes">The array of types to convert to.
    /// The array length indicates the number and types of values that are suggested for the method to return.</param>
    /// <param name="parameter">The converter parameter to use.</param>
    /// <param name="culture">The culture to use in the converter.</param>
    /// <returns>An array of values that have been converted from
    /// the target value back to the source values.</returns>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      // One-way only; a binding that writes back through this converter will throw.
      throw new System.NotSupportedException();
    }
  }
}
