/*
 * Limits a TextBox to unsigned 16-bit integers from 0 to 65535, allowing an empty box while typing
 * and filling it on commit.
 */
namespace Ccw.Simulator
{
    /// <summary>
    /// Check text value As UInt16.
    /// </summary>
    public class UShortOnlyBehavior : InputBaseBehavior
    {
        public override string ValidateOnTextChanged(string value, string previewValue)
        {
            if (value.Length == 0)
            {
                return value;
            }

            ushort newValue;

            // A sign or out-of-range text such as "70000" fails to parse and returns the last
            // usable value.
            if (ushort.TryParse(value, out newValue))
            {
                return newValue.ToString();
            }

            return previewValue;
        }

        public override string ValidateOnUpdateSource(string value, string previewValue)
        {
            if (value.Length == 0)
            {
                // An empty box on commit takes the focus-time value, or "0" if that is also empty.
                return previewValue.Length != 0 ? previewValue : "0";
            }

            return value;
        }
    }
}
