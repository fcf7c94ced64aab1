/*
 * Shows and edits a double in a spinner, either as decimal text shaped by digit-count settings or
 * as a hexadecimal bit pattern. Four dependency properties drive the display: two digit counts
 * held in order by their coercion and change callbacks, a switch that drops the exponent letter
 * from the accepted keys, and a round-trip switch. Text goes to a value through TryParseText and
 * back through GetValueText. Stepping, inverting and coercion pass results through Math2.Round
 * with MaxPastDecimalPoint, so stored values stay within the allowed decimal places.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace LORLEVEX.Utilities.WPF
{
	/// <summary>
	/// A spinner control with a text box and up/down buttons. Handles double values.
	/// </summary>
	public class DoubleSpinner : HexDecSpinner<double>
	{
		public static readonly System.Windows.DependencyProperty MinPastDecimalPointProperty = System.Windows.DependencyProperty.Register(
			"MinPastDecimalPoint",
			typeof(ushort),
			typeof(DoubleSpinner),
			new FrameworkPropertyMetadata(((ushort)0), FrameworkPropertyMetadataOptions.AffectsMeasure, OnMinPastDecimalPointChanged, CoerceMinPastDecimalPoint));

		public static readonly System.Windows.DependencyProperty MaxPastDecimalPointProperty = System.Windows.DependencyProperty.Register(
			"MaxPastDecimalPoint",
			typeof(ushort),
			typeof(DoubleSpinner),
			new FrameworkPropertyMetadata(((ushort)15), FrameworkPropertyMetadataOptions.AffectsMeasure, OnMaxPastDecimalPointChanged, CoerceMaxPastDecimalPoint));

		public static readonly System.Windows.DependencyProperty InhibitScientificNotationProperty = System.Windows.DependencyProperty.Register(
			"InhibitScientificNotation",
			typeof(bool),
			typeof(DoubleSpinner),
			new FrameworkPropertyMetadata(false, OnInhibitScientificNotationChanged));

		public static readonly System.Windows.DependencyProperty RoundTripNumberProperty = System.Windows.DependencyProperty.Register(
			"RoundTripNumber",
			typeof(bool),
			typeof(DoubleSpinner),
			new FrameworkPropertyMetadata(false, OnRoundTripNumberChanged));

		public ushort MinPastDecimalPoint
		{
			[DebuggerStepThrough]
			get
			{
				return (ushort)GetValue(DoubleSpinner.MinPastDecimalPointProperty);
			}

			[DebuggerStepThrough]
			set
			{
				SetValue(DoubleSpinner.MinPastDecimalPointProperty, value);
			}
		}

		/// <summary>
		/// Resets MeasuredMinWidth, since the digit count changes how wide the text can get, then
		/// runs the instance handler.
		/// </summary>
		static void OnMinPastDecimalPointChanged(
			DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			DoubleSpinner control = (DoubleSpinner)d;
			control.MeasuredMinWidth = null;
			control.OnMinPastDecimalPointChanged((ushort)e.OldValue, (ushort)e.NewValue);
		}

		static object CoerceMinPastDecimalPoint(DependencyObject d, object value)
		{
			return ((DoubleSpinner)d).CoerceMinPastDecimalPoint(value);
		}

		protected virtual ushort CoerceMinPastDecimalPoint(object value)
		{
			// Caps the minimum at 17 digits; a value that is not a ushort is replaced by the
			// current MaxPastDecimalPoint.
			return (value is ushort) ? Math.Min((ushort)value, (ushort)17) : MaxPastDecimalPoint;
		}

		protected virtual void OnMinPastDecimalPointChanged(ushort oldValue, ushort newValue)
		{
			// Pushes the maximum up when the new minimum passes it, so that Min ≤ Max holds; e.g.
			// Min set to 5 while Max is 3 makes Max 5.
			if (newValue.CompareTo(MaxPastDecimalPoint) > 0)
				MaxPastDecimalPoint = newValue;

			UpdateTextBoxForValue(Value);
		}

		/// <summary>
		/// MaxPastDecimalPoint
		/// The maximum number of decimals after the leading decimal point.
		/// </summary>
		public ushort MaxPastDecimalPoint
		{
			[DebuggerStepThrough]
			get
			{
				return (ushort)GetValue(DoubleSpinner.MaxPastDecimalPointProperty);
			}

			[DebuggerStepThrough]
			set
			{
				SetValue(DoubleSpinner.MaxPastDecimalPointProperty, value);
			}
		}

		static void OnMaxPastDecimalPointChanged(
			DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			DoubleSpinner control = (DoubleSpinner)d;
			control.MeasuredMinWidth = null;
			control.OnMaxPastDecimalPointChanged((ushort)e.OldValue, (ushort)e.NewValue);
		}

		static object CoerceMaxPastDecimalPoint(DependencyObject d, object value)
		{
			return ((DoubleSpinner)d).CoerceMaxPastDecimalPoint(value);
		}

		/// <summary>
		/// Clamps the maximum into the range from MinPastDecimalPoint to 17; e.g. with Min 4, a
		/// request of 2 becomes 4 and a request of 20 becomes 17.
		/// </summary>
		protected virtual ushort CoerceMaxPastDecimalPoint(object value)
		{
			if (!(value is ushort))
				return MinPastDecimalPoint;

			ushort ret = (ushort)value;

			if (ret.CompareTo(MinPastDecimalPoint) < 0)
				ret = MinPastDecimalPoint;

			if (ret > 17)
				ret = 17;

			return ret;
		}

		protected virtual void OnMaxPastDecimalPointChanged(ushort oldValue, ushort newValue)
		{
			UpdateTextBoxForValue(Value);
		}

		/// <summary>
		/// InhibitScientificNotation
		/// Determines if the text in the spinner can use scientific notation, such as "1.23456E-2".
		/// </summary>
		public bool InhibitScientificNotation
		{
			[DebuggerStepThrough]
			get
			{
				return (bool)GetValue(DoubleSpinner.InhibitScientificNotationProperty);
			}

			[DebuggerStepThrough]
			set
			{
				SetValue(DoubleSpinner.InhibitScientificNotationProperty, value);
			}
		}

		static void OnInhibitScientificNotationChanged(
			DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			((DoubleSpinner)d).OnInhibitScientificNotationChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		protected virtual void OnInhibitScientificNotationChanged(bool oldValue, bool newValue)
		{
		}

		/// <summary>
		/// RoundTripNumber
		/// Display all digits that are available, even past the specified max number of digits past the decimal point.
		/// </summary>
		public bool RoundTripNumber
		{
			[DebuggerStepThrough]
			get
			{
				return (bool)GetValue(DoubleSpinner.RoundTripNumberProperty);
			}

			[DebuggerStepThrough]
			set
			{
				SetValue(DoubleSpinner.RoundTripNumberProperty, value);
			}
		}

		static void OnRoundTripNumberChanged(
			DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			((DoubleSpinner)d).OnRoundTripNumberChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		protected virtual void OnRoundTripNumberChanged(bool oldValue, bool newValue)
		{
		}

		protected override void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			char? c = e.GetCharFromKey();
			// With no decimal places allowed, the first character of the culture's decimal
			// separator is swallowed and reported through OnKeyInputTossed instead of reaching the
			// text box.
			if ((MinPastDecimalPoint == 0) && (MaxPastDecimalPoint == 0))
			{
				if ((c == System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.FirstOrDefault()))
				{
					e.Handled = true;
					OnKeyInputTossed(new Tuple<char?, Key>(c, e.Key));
					return;
				}
			}

			base.TextBox_PreviewKeyDown(sender, e);
		}

		protected override string GetValueText(double? value)
		{
			string ret;

			if (value.HasValue)
			{
				double val = value.Value;

				if (IsHexadecimal)
				{
					// Hex text is the value's 64-bit pattern padded to 16 digits; the
					// LeadingZeroes padding below only widens it when LeadingZeroes is over 16.
					ret = Math2.ToHexString(Math2.ToUInt64PreserveBits(val)).PadLeft(16, '0');

					if (LeadingZeroes > 0)
						ret = ret.PadLeft(LeadingZeroes, '0');

					return ret;
				}

				// Round-trip mode skips the digit limits and prints every digit needed to read the
				// value back.
				if (RoundTripNumber)
					return val.ToString("R", CultureInfo.CurrentCulture);

				value = Math2.Round(val, ushort.MaxValue, MaxPastDecimalPoint);

				string format;
				if (LeadingZeroes > 0)
					format = new string('0', LeadingZeroes);
				else
					format = "0";

				// Builds a custom format such as "0.00##" for Min 2 and Max 4, which prints 3.1 as
				// "3.10" and 3.14159 as "3.1416"; LeadingZeroes of 3 gives "000.00##".
				format = format +
						  "." +
						  new string('0', MinPastDecimalPoint) +
						  new string('#', MaxPastDecimalPoint - MinPastDecimalPoint);

				ret = val.ToString(format, CultureInfo.CurrentCulture);
				return ret;
			}
			else
			{
				return string.Empty;
			}
		}

		protected override double? Coerce_Value(
			object value,
			bool keypress,
			bool validate = true)
		{
			// A null result from the base coercion becomes 0.0 rather than staying null.
			double? ret = base.Coerce_Value(value, keypress, validate);
			if (ret.HasValue)
				ret = Math2.Round((double)ret.Value, ushort.MaxValue, MaxPastDecimalPoint);
			else
				return 0.0;

			return (double)ret.Value;
		}

		/// <summary>
		/// Parses the displayed text back into the value that it represents.
		/// </summary>
		/// <param name="text">The text to parse.</param>
		/// <param name="value">An output location for the parsed value.</param>
		/// <returns><c>true</c> if the text was valid.</returns>
		protected override bool TryParseText(
			string text,
			out double? value)
		{
			value = 0.0;

			double val = 0.0;
			if (IsHexadecimal)
			{
				ulong v;
				if (!Math2.TryParseHex(text, out v))
					return false;

				val = Math2.ToDoublePreserveBits(v);
			}
			else
			{
				// Appending "0" lets a half-typed exponent such as "1.5E" parse as 1.5E0.
				if (text.EndsWith("E", StringComparison.OrdinalIgnoreCase))
					text = text + "0";

				// Empty text is valid and stands for no value.
				if (text == string.Empty)
				{
					value = null;
					return true;
				}

				if (!double.TryParse(text, out val))
					return false;
			}

			value = val;
			return true;
		}

		/// <summary>
		/// Gets the value after incrementing the value once.
		/// </summary>
		/// <param name="value">The value to use.</param>
		/// <returns>The incremented value.</returns>
		protected override double IncrementValue(double? value)
		{
			if (value.HasValue)
			{
				// Finds how far value + Increment lies past a multiple of Increment, so that
				// subtracting it snaps up to the next multiple; e.g. Increment 0.5 and value 1.2
				// give 1.7 % 0.5 = 0.2 and a result of 1.5, while 1.0 gives 1.5.
				double roundingOff = (value.Value + Increment) % Increment;
				if (roundingOff < 0)
					roundingOff += Increment;

				// Increment and round to the final place.
				double v = Math2.Round((double)((value.Value + Increment) - roundingOff), ushort.MaxValue, MaxPastDecimalPoint);
				// If rounding left the value unchanged, for example when Increment is below the
				// last kept place, the step falls back to the next representable double.
				if (v != value.Value)
					return v;

				else
				{
					// Convert to an int64, add 1, then convert back
					Int64Double ret = new Int64Double();
					ret.Double = v;

					// For a positive value, adding one to the Int64 view moves to the next larger
					// double; for a negative value, subtracting one moves toward zero.
					if (ret.Int64 > 0)
						ret.Int64 = unchecked(ret.Int64 + 1L);
					else
						ret.Int64 = unchecked(ret.Int64 - 1L);

					return ret.Double;
				}
			}

			// With no current value, stepping starts at Minimum.
			return Minimum;
		}

		/// <summary>
		/// Gets the value after inverting it.
		/// </summary>
		/// <param name="value">The value to use.</param>
		/// <returns>The inverted value.</returns>
		protected override double InvertValue(double? value)
		{
			if (value.HasValue)
				return Math2.Round((double)-value, ushort.MaxValue, MaxPastDecimalPoint);

			return 0.0;
		}

		/// <summary>
		/// Gets the value after decrementing the value once.
		/// </summary>
		/// <param name="value">The value to use.</param>
		/// <returns>The decremented value.</returns>
		protected override double DecrementValue(double? value)
		{
			if (value.HasValue)
			{
				// A value between multiples of Increment snaps down to the lower multiple; e.g.
				// Increment 0.5 and value 1.2 give 1.0, while 1.0 steps on to 0.5.
				double roundingOff = value.Value % Increment;
				if (roundingOff < 0)
					roundingOff += Increment;

				if (roundingOff != 0)
					return Math2.Round(value.Value - roundingOff, ushort.MaxValue, MaxPastDecimalPoint);

				else
				{
					double v = Math2.Round((double)(value.Value - Increment), ushort.MaxValue, MaxPastDecimalPoint);
					if (v != value.Value)
						return v;

					else
					{
						// Convert to an int64, subtract 1, then convert back
						Int64Double ret = new Int64Double();
						ret.Double = v;

						// Mirrors IncrementValue: positive values step down one representable
						// double, and negative values move away from zero.
						if (ret.Int64 > 0)
							ret.Int64 = unchecked(ret.Int64 - 1L);
						else
							ret.Int64 = unchecked(ret.Int64 + 1L);

						return ret.Double;
					}
				}
			}

			return Minimum;
		}

		protected override char[] GetValidChars(bool isHexadecimal)
		{
			if (isHexadecimal)
				return ("0123456789ABCDEF").ToCharArray();

			// The exponent letter is accepted only in upper case and only while scientific
			// notation is allowed.
			if (InhibitScientificNotation)
				return ("0123456789" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).ToCharArray();

			return ("0123456789E" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).ToCharArray();
		}

		protected override void OnLimitCharacterLengthChanged(bool oldValue, bool newValue)
		{
			// There is no need to limit the character length of a double. Supress this setting.
			LimitCharacterLength = false;
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);
			// Reformats on focus loss so that required trailing zeros dropped while editing are
			// put back.
			if (AllowInvalidState && MinPastDecimalPoint > 0)
				UpdateTextBoxForValue(Value);
		}
	}
}
