/*
 * Binds one ControllerSwitch value to several checkable controls, each naming its mode in the
 * converter parameter as "Run", "Program" or "Remote".
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator
{
    /// <summary>
    /// Represent mode switch state isChecked value to the desired switch mode.
    /// </summary>
    [ValueConversion(typeof(ControllerSwitch), typeof(bool))]
    public class SwitchModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A control is checked only when the bound mode matches its parameter; for example,
            // Program with parameter "Run" gives false.
            if (ControllerSwitch.Run.Equals(value) && "Run".Equals(parameter))
            {
                return true;
            }
            if (ControllerSwitch.Program.Equals(value) && "Program".Equals(parameter))
            {
                return true;
            }
            if (ControllerSwitch.Remote.Equals(value) && "Remote".Equals(parameter))
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning DoNothing means the control being unchecked leaves the source alone, so
            // only the newly checked control sets the mode.
            if (false.Equals(value))
            {
                // Do nothing.
                return Binding.DoNothing;
            }
            if (true.Equals(value) && "Run".Equals(parameter))
            {
                return ControllerSwitch.Run;
            }
            if (true.Equals(value) && "Program".Equals(parameter))
            {
                return ControllerSwitch.Program;
            }
            if (true.Equals(value) && "Remote".Equals(parameter))
            {
                return ControllerSwitch.Remote;
            }

            // Reached when the value is true but the parameter names none of the three modes.
            return ControllerSwitch.Undefined;
        }

    }
}
