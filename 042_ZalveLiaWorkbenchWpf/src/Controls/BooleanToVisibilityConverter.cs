/*
 * Maps a value converted to bool to Visible for true, and to Hidden or Collapsed for false, as
 * UseHidden chooses. Convert.ToBoolean turns null into false and accepts strings such as "True".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ZalveLia.Workbench.Wpf.Controls {
   [Localizability(LocalizationCategory.NeverLocalize)]
   public sealed class BooleanToVisibilityConverter : IValueConverter {
      /// <summary>
      /// Hidden keeps the element's layout space, while Collapsed frees it.
      /// </summary>
      public bool UseHidden { get; set; }

      #region IValueConverter Members
      
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
         var val = System.Convert.ToBoolean(value, CultureInfo.InvariantCulture);
         if (val) {
            return Visibility.Visible;
         }
         return UseHidden ? Visibility.Hidden : Visibility.Collapsed;
      }

      
      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
         throw new NotSupportedException();
      }
      #endregion
   }
}
