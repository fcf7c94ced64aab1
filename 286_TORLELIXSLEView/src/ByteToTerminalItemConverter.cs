/*
 * Maps a byte terminal number to the matching embedded output terminal view model, looked up
 * through the SafetyEditorVM passed as the converter parameter, and maps a selected terminal back
 * to its number.
 */
using System;
using System.Windows.Data;
using TORLELIX.SLE.ViewModel;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.View
{
    public class ByteToTerminalItemConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            byte number = (byte)value;
            TerminalItemVM item = null;
            // Without a SafetyEditorVM parameter no lookup happens and the binding receives null.
            if (parameter is SafetyEditorVM)
            {
                SafetyEditorVM editorVm = parameter as SafetyEditorVM;
                item = editorVm.IOVm.FindTerminalByNumber(IOSource.Embedded, IOPinType.Output, number);
            }
            return item;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TerminalItemVM item = value as TerminalItemVM;
            if (null != item)
            {
                return item.Number;
            }
            // A null or non-terminal value converts back to 0.
            return (byte)0;
        }
    }
}
