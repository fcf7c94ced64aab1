/*
 * WPF validation rules that accept text only when it parses as an integer or double within an
 * inclusive Min..Max range, reporting localized messages from ResColor otherwise.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Globalization;
using ZalveLia.Workbench.Globalization;


namespace ZalveLia.Workbench.Wpf.Controls
{
    /// <summary>
    /// With Min 1 and Max 10, "10" passes and "11" fails. Both bounds default to 0 when left unset,
    /// so only 0 passes then.
    /// </summary>
    public class NumericRuleInt : ValidationRule
    {
        public int Min { get; set; }
        public int Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int result;
            // Parsing uses the value's string form; text that does not parse fails before the
            // range check runs.
            if (!Int32.TryParse(value.ToString(), out result))
                return new ValidationResult(false, ResColor.ErrorNumericValue);
            if (result < this.Min || result > this.Max)
                return new ValidationResult(false, string.Format(ResColor.ErrorNumberBetween, this.Min, this.Max));
            return new ValidationResult(true, null);
        }
    }

    /// <summary>
    /// Same rule as NumericRuleInt, but for doubles, so fractional values such as 2.5 pass when
    /// they lie within range.
    /// </summary>
    public class NumericRuleReal : ValidationRule
    {
        public double Min { get; set; }
        public double Max { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double result;
            if (!Double.TryParse(value.ToString(), out result))
                return new ValidationResult(false, ResColor.ErrorNumericValue);
            if (result < this.Min || result > this.Max)
                return new ValidationResult(false, string.Format(ResColor.ErrorNumberBetween, this.Min, this.Max));
            return new ValidationResult(true, null);
        }
    }
}
