/*
 * One-way converter that maps a name to a WPF bitmap of the matching System.Drawing.SystemIcons
 * icon, found by reflection among that class's public static properties.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    #region - using directives


    using System;
    using System.Drawing;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Interop;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Diagnostics.CodeAnalysis;

    #endregion - using directives


    /// <summary>
    /// Converter to convert the system icons to bitmap format
    ///
    /// For more details, refer  http://msdn.microsoft.com/en-us/library/system.drawing.systemicons.aspx. 
    /// </summary>
    [ValueConversion(typeof(string), typeof(BitmapSource))]
    public class StatusToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,
                                    object parameter,
                                    System.Globalization.CultureInfo culture)
        {
            Icon icon = null;
            // A non-empty converter parameter takes priority over the bound value; for example,
            // value Status.Error with parameter "Warning" gives the warning icon.
            if (parameter != null
                && !String.IsNullOrEmpty(parameter.ToString()))
            {
                icon = (Icon)typeof(SystemIcons).GetProperty(parameter.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).GetValue(null, null);
            }
            else if (value != null
                && !String.IsNullOrEmpty(value.ToString()))
            {
                // Uses ToString, so a Status value maps by its member name, and Warning, Error and
                // Information are all SystemIcons property names. The name must match a property
                // exactly, since GetProperty returns null otherwise.
                icon = (Icon)typeof(SystemIcons).GetProperty(value.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).GetValue(null, null);
            }

            if (icon != null)
            {
                // Int32Rect.Empty takes the whole icon, and the empty size options keep its native
                // size.
                return Imaging.CreateBitmapSourceFromHIcon(
                        icon.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }

            // A null or empty name in both the value and the parameter gives null.
            return null;
        }

        public object ConvertBack(object value, Type targetType,
                                         object parameter,
                                         System.Globalization.CultureInfo culture)
        {
            // no need to convert back -object throw error
            throw new NotSupportedException();
        }

        #endregion
    }
}
