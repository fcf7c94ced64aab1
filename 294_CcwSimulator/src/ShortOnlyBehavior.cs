/*
 * Limits a TextBox to 16-bit signed integers, letting "" and "-" stand while typing and replacing
 * them on commit.
 */
namespace Ccw.Simulator
{
    /// <summary>
    /// Short only behavior.
    /// Validate Short max value range.
    /// </summary>
    public class ShortOnlyBehavior : InputBaseBehavior
    {
        public override string ValidateOnTextChanged(string value, string previewValue)
        {
            // These pass through so a user can clear the box or start a negative number.
            if (value.Length == 0 || value.Equals("-"))
            {
                return value;
            }

            short newValue;

            if (short.TryParse(value, out newValue))
            {
                // Re-formatting normalizes the text, e.g. "007" becomes "7"; out-of-range input
                // such as "40000" fails and falls back.
                return newValue.ToString();
            }

            return previewValue;
        }

        public override string ValidateOnUpdateSource(string value, string previewValue)
        {
            if (value.Length == 0 || value.Equals("-"))
            {
                // On commit the focus-time value is used if it is a real number, otherwise "0".
                return previewValue.Length != 0 && !previewValue.Equals("-") ? previewValue : "0";
            }

            return value;
        }
    }
}
