/*
 * Wraps a single elementary value of an IEC 61131 model as a plain object and exposes it through
 * typed properties that convert it with System.Convert on each read. Text is the central path.
 * StringValue renders a TimeSpan as a T# literal, a DateTime as a D# literal and anything else
 * through Convert.ToString, then may normalize the result for the effective data type. Writes go
 * through the same normalization and raise change notifications. The data type comes from a typed
 * parent element when there is one, otherwise from the value's own field. Date and time reads that
 * find text fall back to the literal parser, using a symbol table taken from the current library.
 * Equality and hashing combine the stored value with the effective data type.
 */
namespace ZalveLia.ObviFen.Control
{
	using System;
	using System.ComponentModel.Design;
	using System.Linq;
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Control.Iec61131;
	using ZalveLia.Acf.Control.Iec61499;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.Core.Diagnostics;
	using ZalveLia.Acf.Core.Rights;
	using ZalveLia.ObviFen;
	using ZalveLia.ObviFen.Control;
	using ZalveLia.ObviFen.Control.Imperative;
	using ZalveLia.ObviFen.Core.Authoring;
	using ZalveLia.ObviFen.Utilities;

	public class Isa5ElementaryValue : AcfServiceProviderElement, IAcfElementaryValue, IFormattable, IEquatable<Isa5ElementaryValue>
	{
		/// <summary>
		/// Holds whatever type the last setter wrote. Every typed getter converts it on demand, so
		/// a getter throws when the stored value cannot be converted to that getter's type.
		/// </summary>
		private object _coreValue;
		/// <summary>
		/// Used only when GetDataTypeCore finds no typed parent to take the data type from.
		/// </summary>
		private IAcfDataType _dataType;

		/// <summary>
		/// A single validator instance shared by all elementary values and returned by
		/// CreateValidatorCore.
		/// </summary>
		internal static readonly Isa5SimpleBodyValueValidator SimpleBodyValueValidator = new Isa5SimpleBodyValueValidator();

		/// <summary>
		/// Property names passed to NotifyPropertyChanging and NotifyPropertyChanged by the two
		/// setters that raise notifications.
		/// </summary>
		public struct PropertiesNames
		{
			public const string StringValue = "StringValue";
			public const string SintValue = "SintValue";
		}


		public Isa5ElementaryValue()
		{
			// Starts with a fresh object rather than null. The hash then falls back to that
			// object's identity, so two default-constructed values are not equal unless they are
			// the same instance.
			_coreValue = new object();
			ApplyStringFormat = true;
		}


		public Isa5ElementaryValue(object coreValue)
		{
			_coreValue = coreValue;
			ApplyStringFormat = true;
		}


		public Isa5ElementaryValue(object coreValue, IAcfDataType valueType)
		{
			_coreValue = coreValue;
			_dataType = valueType;
			ApplyStringFormat = true;
		}

		protected override IAcfValidator CreateValidatorCore()
		{
			return SimpleBodyValueValidator;
		}


		public Object Value
		{
			get
			{
				return _coreValue;
			}
		}


		public bool ApplyStringFormat { get; set; }

		protected override Boolean DemandFeature(Guid featureId, IAcfFeatureArgs args)
		{
			// When the caller passes no arguments, an argument naming this element is supplied
			// instead, so the feature check still receives the element being edited.
			return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
		}

		/// <summary>
		/// This is the single point where the stored value changes. The typed setters below call it
		/// directly, so only the String and Sint paths skip unchanged values and raise change
		/// notifications.
		/// </summary>
		protected virtual void SetValueCore(object value)
		{
			_coreValue = value;
		}


		protected virtual string GetStringValueCore()
		{
			string result;

			// Time and date values get IEC literal text and return early, so ApplyStringFormat has
			// no effect on them.
			if(_coreValue is TimeSpan)
			{
				TimeSpan timeValue = (TimeSpan) _coreValue;
				// A zero span is handled separately because every component check below would be
				// skipped, leaving a bare T# prefix.
				if(timeValue == TimeSpan.Zero)
				{
					return "T#0s";
				}

				var stringBuilder = new System.Text.StringBuilder();
				stringBuilder.Append("T#");
				if(timeValue < TimeSpan.Zero)
				{
					stringBuilder.Append("-");
					timeValue = timeValue.Negate();
				}

				// Zero components are left out. For example, 1 hour 30 seconds gives "T#1h30s" and
				// 250 ms gives "T#250ms". A negative span is written with a leading sign, followed
				// by its magnitude.
				if(timeValue.Days > 0)
				{
					stringBuilder.Append(timeValue.Days + "d");
				}

				if(timeValue.Hours > 0)
				{
					stringBuilder.Append(timeValue.Hours + "h");
				}

				if(timeValue.Minutes > 0)
				{
					stringBuilder.Append(timeValue.Minutes + "m");
				}

				if(timeValue.Seconds > 0)
				{
					stringBuilder.Append(timeValue.Seconds + "s");
				}

				if(timeValue.Milliseconds > 0)
				{
					stringBuilder.Append(timeValue.Milliseconds + "ms");
				}

				return stringBuilder.ToString();
			}

			if(_coreValue is DateTime)
			{
				var dateValue = (DateTime) _coreValue;
				// Month and day are not zero-padded, so month 2 and day 3 appear as -2-3 rather
				// than -02-03.
				return String.Format("D#{0}-{1}-{2}", dateValue.Year, dateValue.Month, dateValue.Day);
			}

			// Any other value, including a string already stored, goes through Convert.ToString,
			// which yields an empty string for null.
			result = Convert.ToString(_coreValue);
			if(ApplyStringFormat)
			{
				// Normalization uses the effective DataType, so the same stored text can render
				// differently under different parents.
				result = FormatStringValueCore(result, DataType);
			}

			return result;
		}


		protected virtual void SetStringValueCore(string stringValue)
		{
			string text;
			// The incoming text is normalized before the comparison. Writing abc to a STRING value
			// that already holds 'abc' therefore changes nothing and raises no notification.
			if(ApplyStringFormat)
			{
				text = FormatStringValueCore(stringValue, DataType);
			}
			else
			{
				text = stringValue;
			}
			if(_coreValue is string && text == (string)_coreValue)
			{
				return;
			}
			NotifyPropertyChanging(PropertiesNames.StringValue);
			// The normalized text is stored rather than the caller's text, so the value becomes a
			// string whatever type it held before.
			SetValueCore(text);
			NotifyPropertyChanged(PropertiesNames.StringValue);
		}


		protected virtual sbyte GetSintValueCore()
		{
			// Convert.ToSByte throws OverflowException outside -128..127 and FormatException for
			// text it cannot parse.
			return Convert.ToSByte(_coreValue);
		}


		protected virtual void SetSintValueCore(sbyte value)
		{
			// An unchanged sbyte returns without notifications. A different stored type, such as
			// an int 5, is replaced even when it is numerically equal.
			if(_coreValue is sbyte && (sbyte) _coreValue == value)
			{
				return;
			}
			NotifyPropertyChanging(PropertiesNames.SintValue);
			SetValueCore(value);
			NotifyPropertyChanged(PropertiesNames.SintValue);
		}


		protected virtual DateTime GetDateTimeValueCore()
		{
			return ConvertToDateTime(_coreValue);
		}


		protected virtual TimeSpan GetTimeValueCore()
		{
			return ConvertToTimeSpan(_coreValue);
		}


		public Boolean BoolValue
		{
			get
			{
				return Convert.ToBoolean(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public Byte ByteValue
		{
			get
			{
				return Convert.ToByte(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public DateTime DateValue
		{
			get
			{
				return GetDateTimeValueCore();
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}


		public String IEC61131DateValue
		{
			get
			{
				return String.Empty;
			}
			set
			{
			}
		}


		public Int32 DintValue
		{
			get
			{
				return Convert.ToInt32(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public DateTime DTValue
		{
			get
			{
				return DateValue;
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				DateValue = value;
			}
		}

		public UInt32 DWordValue
		{
			get
			{
				return Convert.ToUInt32(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public Int16 IntValue
		{
			get
			{
				return Convert.ToInt16(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public Int64 LintValue
		{
			get
			{
				return Convert.ToInt64(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public Double LRealValue
		{
			get
			{
				return Convert.ToDouble(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public UInt64 LWordValue
		{
			get
			{
				return Convert.ToUInt64(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public float RealValue
		{
			get
			{
				return Convert.ToSingle(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public SByte SintValue
		{
			get
			{
				return GetSintValueCore();
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetSintValueCore(value);
			}
		}

		public String StringValue
		{
			get
			{
				return GetStringValueCore();
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetStringValueCore(value);
			}
		}

		public TimeSpan TimeValue
		{
			get
			{
				return GetTimeValueCore();
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public String IEC61131TimeValue
		{
			get
			{
				return String.Empty;
			}
			set
			{
			}
		}


		public DateTime TimeOfDayValue
		{
			get
			{
				// Unlike DateValue, this getter calls Convert.ToDateTime directly, so stored text
				// is parsed with current-culture rules instead of the IEC literal parser.
				return Convert.ToDateTime(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public UInt32 UDintValue
		{
			get
			{
				return Convert.ToUInt32(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public UInt16 UIntValue
		{
			get
			{
				return Convert.ToUInt16(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public UInt64 ULintValue
		{
			get
			{
				return Convert.ToUInt64(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public Byte USintValue
		{
			get
			{
				return Convert.ToByte(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public UInt16 WordValue
		{
			get
			{
				return Convert.ToUInt16(_coreValue);
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				SetValueCore(value);
			}
		}

		public string WStringValue
		{
			get
			{
				// Shares the StringValue path, so formatting, the unchanged-value check and
				// notifications all match StringValue.
				return StringValue;
			}
			set
			{
				DemandFeature(Acf61131Features.EditElementaryValue, AcfFeatureArgs.Empty);
				StringValue = value;
			}
		}

		public IAcfDataType DataType
		{
			get
			{
				return GetDataTypeCore();
			}
			set
			{
				SetDataTypeCore(value);
			}
		}

		protected virtual IAcfDataType GetDataTypeCore()
		{
			// A typed parent's data type takes precedence over _dataType, so setting DataType has
			// no visible effect while such a parent exists. A parent that is itself an elementary
			// value is skipped.
			if(Parent is IAcfTypedElement && !(Parent is Isa5ElementaryValue))
			{
				return ((IAcfTypedElement) Parent).DataType;
			}
			return _dataType;
		}


		protected virtual void SetDataTypeCore(IAcfDataType value)
		{
			_dataType = value;
		}


		private static string FormatStringValueCore(string textValue, IAcfDataType dataType)
		{
			// Null becomes empty text, and empty text is returned unchanged, so null input always
			// yields an empty string.
			if(textValue == null)
			{
				textValue = String.Empty;
			}

			// Without a data type, the text is returned exactly as given, untrimmed.
			if(dataType == null)
			{
				return textValue;
			}

			if(textValue == string.Empty)
			{
				return textValue;
			}

			// Trimming happens only past this point, so surrounding spaces survive when there is
			// no data type or the text is empty.
			textValue = textValue.Trim();
			switch(dataType.StandardDataType)
			{
				case AcfStandardDataType.String:
				case AcfStandardDataType.WString:
					{
						// Quotes are added only where missing: abc becomes 'abc', 'abc becomes
						// 'abc', and abc' becomes 'abc'.
						if(!textValue.StartsWith("'", StringComparison.Ordinal))
						{
							textValue = "'" + textValue;
						}

						// A lone quote both starts and ends with a quote, so the length test is
						// what turns ' into ''.
						if(textValue.Length == 1 || !textValue.EndsWith("'", StringComparison.Ordinal))
						{
							textValue += "'";
						}

					}
					break;
				case AcfStandardDataType.Real:
				case AcfStandardDataType.LReal:
					{
						textValue = Isa5Utility.FormatStringRealValue(textValue);
					}
					break;

				default:
					{
						if(dataType.StandardDataType == AcfStandardDataType.Bool)
						{
							// Only true or false, in any casing, are uppercased; for example True
							// becomes TRUE, while other text such as 1 is left alone.
							if(textValue.Equals(Boolean.FalseString, StringComparison.OrdinalIgnoreCase)
										  || textValue.Equals(Boolean.TrueString, StringComparison.OrdinalIgnoreCase))
							{
								textValue = textValue.ToUpper();
							}
						}
					}
					break;
			}

			return textValue;
		}


		private DateTime ConvertToDateTime(object value)
		{
			// A stored DateTime is returned directly. Anything else, such as a string written
			// through StringValue, is read as literal text.
			if(value is DateTime)
			{
				return (DateTime) value;
			}
			// The parser's result is cast to this class, so a parser returning another IAcfValue
			// type raises InvalidCastException here. A null stored value makes ToString throw
			// NullReferenceException.
			var expectedDateTimeValue = (Isa5ElementaryValue) InvokeLiteralParser(value.ToString());
			if(expectedDateTimeValue == null)
			{
				throw new InvalidCastException();
			}
			// Text that parses to a non-date literal, such as a time, is rejected with the same
			// exception as text that does not parse.
			if(!(expectedDateTimeValue._coreValue is DateTime))
			{
				throw new InvalidCastException();
			}
			return expectedDateTimeValue.DateValue;
		}


		private TimeSpan ConvertToTimeSpan(object value)
		{
			// Mirrors ConvertToDateTime for TimeSpan values and throws the same exceptions.
			if(value is TimeSpan)
			{
				return (TimeSpan) value;
			}
			var expectedTimeSpanValue = (Isa5ElementaryValue) InvokeLiteralParser(value.ToString());
			if(expectedTimeSpanValue == null)
			{
				throw new InvalidCastException();
			}
			if(!(expectedTimeSpanValue._coreValue is TimeSpan))
			{
				throw new InvalidCastException();
			}

			return expectedTimeSpanValue.TimeValue;
		}


		private IAcfSymbolicElementTable GetElementaryTypes()
		{
			// Uses the first library found among the thread's elements. When there is none, null
			// tells the caller to fall back.
			var model = GetThreadElements<IAcfLibrary>().FirstOrDefault();
			if(model != null)
			{
				return model.CreateSymbolicElementTable();
			}
			return null;
		}


		private IAcfValue InvokeLiteralParser(string constantLiteral)
		{
			var table = GetElementaryTypes();
			if(table == null)
			{
				// Falls back to the empty table so that parsing is still attempted without a
				// library.
				table = AcfSymbolicElementTable.Empty;
			}
			var symbolTable = table;
			// TryParseLiteral returns a parse function for the literal, or null when no parser
			// fits. The function is then called with the same table and text.
			var parserFct = Isa5LiteralParser.TryParseLiteral(symbolTable, constantLiteral);
			if(parserFct != null)
			{
				return parserFct(symbolTable, constantLiteral);
			}
			return null;
		}

		/// <summary>
		/// Both format and provider are ignored; the result is StringValue, including its data type
		/// normalization.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return ToString();
		}

		public override string ToString()
		{
			return StringValue;
		}

		public override bool Equals(object obj)
		{
			if(obj is Isa5ElementaryValue)
			{
				return Equals((Isa5ElementaryValue) obj);
			}
			// Objects that are not elementary values get base equality.
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			// The hash uses whichever of the value and the effective data type are non-null,
			// mirroring the four null cases that Equals tests.
			if(_coreValue == null && DataType == null)
			{
				return base.GetHashCode();
			}
			if(_coreValue == null)
			{
				return DataType.GetHashCode();
			}
			if(DataType == null)
			{
				return _coreValue.GetHashCode();
			}
			return _coreValue.GetHashCode() ^ DataType.GetHashCode();
		}

		public bool Equals(Isa5ElementaryValue other)
		{
			if(ReferenceEquals(this, other))
			{
				return true;
			}
			if(ReferenceEquals(other, null))
			{
				return false;
			}
			// Differing hashes return false before any field comparison. DataType is read through
			// GetDataTypeCore, so parent elements take part in equality.
			if(GetHashCode() != other.GetHashCode())
			{
				return false;
			}
			// Each remaining branch requires both sides to share the same null pattern, so a value
			// with a data type never equals one without.
			if(_coreValue == null && DataType == null && other._coreValue == null && other.DataType == null)
			{
				return true;
			}
			if(_coreValue == null && DataType != null && other._coreValue == null && other.DataType != null)
			{
				return other.DataType.Equals(DataType);
			}
			if(_coreValue != null && DataType == null && other._coreValue != null && other.DataType == null)
			{
				return other._coreValue.Equals(_coreValue);
			}
			return _coreValue != null && DataType != null
				   && other._coreValue != null && other.DataType != null
				   && other._coreValue.Equals(_coreValue)
				   && other.DataType.Equals(DataType);
		}

		/// <summary>
		/// Returns true for null, or when the pattern finds no match anywhere in the text. The
		/// pattern uses .NET balancing groups and is evaluated on each call.
		/// </summary>
		public static bool IsNullOrEmpty(string expression)
		{
			return expression == null || !System.Text.RegularExpressions.Regex.IsMatch(expression, @"(?:(?:\'(?>[^'']+|\' (?<stringValue>)|\' (?<-stringValue>))*(?(stringValue)(?!))\')|[^(),](?!\())");
		}
	}
}
