using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    public static class KeyEventArgsExtensions
    {
        /// <summary>
        /// The character that the key of a key-down event types on a standard keyboard layout, or
        /// null for a key that types none.
        /// </summary>
        public static char? GetCharFromKey(this KeyEventArgs e)
        {
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            bool shift = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
            if (key >= Key.D0 && key <= Key.D9 && !shift) return (char)('0' + (key - Key.D0));
            if (key >= Key.NumPad0 && key <= Key.NumPad9) return (char)('0' + (key - Key.NumPad0));
            if (key >= Key.A && key <= Key.Z)
            {
                char c = (char)('a' + (key - Key.A));
                return shift ^ Keyboard.IsKeyToggled(Key.CapsLock) ? char.ToUpperInvariant(c) : c;
            }
            switch (key)
            {
                case Key.Space: return ' ';
                case Key.OemMinus: return shift ? '_' : '-';
                case Key.Subtract: return '-';
                case Key.OemPlus: return shift ? '+' : '=';
                case Key.Add: return '+';
                case Key.OemPeriod: return shift ? '>' : '.';
                case Key.Decimal: return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.FirstOrDefault();
                case Key.OemComma: return shift ? '<' : ',';
                case Key.Divide: return '/';
                case Key.Oem2: return shift ? '?' : '/';
                case Key.Oem1: return shift ? ':' : ';';
                case Key.Oem5: return shift ? '|' : '\\';
                case Key.Multiply: return '*';
            }
            return null;
        }
    }
}
