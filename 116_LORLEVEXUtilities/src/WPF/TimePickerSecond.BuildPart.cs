using System;

namespace LORLEVEX.Utilities.WPF
{
	internal partial class TimePickerSecond : TimePickerDoubleSpinner
	{
		/// <summary>
		/// Parses a seconds format such as "ss.fff" into digit, fraction and range settings; any
		/// other shape throws ArgumentException.
		/// </summary>
		public TimePickerSecond(TimePickerBase owner, string format)
			: base(owner)
		{
			// The range starts at 0 and 59; fraction cases widen it, and leap handling may raise
			// it to 60 or more later.
			Minimum	= 0;
			var max = 59.0;

			SizeToCurrentContent = true;		//	Forcing the widths to fit the leader
			AllowInvalidState = false;			//	Force Value always at acceptable level and never invalid

			//	FORMAT GUIDE:
			//	-----------------------------------------
			//		s[s][.f{f}] or s[s][.F{F}]
			//	Where:
			//	[] 	Zero or One occurrences
			//	{} 	Zero or More occurrences
			//	s   Seconds, Requires Exactly 1 or 2 occurrences.
			//	. 	Separates the whole seconds from the fraction
			//	f 	Fraction of Second
			//  F	Fixed-width fractions
			//  Note: When specifying f, it's zero to the number of f's specified
			//  Note: When specifying F, the resolution is exactly the number of F's specified

			if(!format.StartsWith("s", StringComparison.Ordinal)) throw new ArgumentException("seconds format cannot be fractional only");
			// Only the first dot splits whole from fraction; "ss.ff.f" leaves a third piece that
			// is never read.
			var formats = format.Split('.');		//	Split the whole from the fraction;
			var whole					= formats[0];
			// No dot means whole seconds only, which takes the empty-fraction case below.
			if(!formats.TryGetAt(1, out var fraction)) fraction	= string.Empty;

			//	Assign the Seconds setting
			switch(whole)
			{
				case "s":	{ 	LeadingZeroes 			= 1;				}	break;
				case "ss":	{ 	LeadingZeroes 			= 2;				}	break;
				default:	{	throw new ArgumentException("invalid seconds");	}
			}

			//	Assign the Fraction of Seconds setting
			switch(fraction)
			{
				//	Whole Seconds
				case "":	{	MaxPastDecimalPoint 	= 0;	MinPastDecimalPoint	= 0;										}	break;

				//	Fractions to the lowest level of resolution.
				case "f":	{	MaxPastDecimalPoint 	= 1;	MinPastDecimalPoint	= 0; 							max += 0.9;	}	break;
				// Maximum grows by one unit of the last shown digit, so "ff" allows 59.99 and not
				// 60.
				case "ff":	{	MaxPastDecimalPoint 	= 2;	MinPastDecimalPoint	= 0; 							max += 0.99;}	break;
				case "fff":	{	MaxPastDecimalPoint 	= 3;	MinPastDecimalPoint	= 0; 							max += 0.999;	break;}
				case "ffff":	{	MaxPastDecimalPoint 	= 4;	MinPastDecimalPoint	= 0; 							max += 0.9999;	break;}
				case "fffff":	{	MaxPastDecimalPoint 	= 5;	MinPastDecimalPoint	= 0; 							max += 0.99999;	break;}
				case "ffffff":	{	MaxPastDecimalPoint 	= 6;	MinPastDecimalPoint	= 0; 							max += 0.999999;break;}
				case "fffffff":{	MaxPastDecimalPoint 	= 7;	MinPastDecimalPoint	= 0; 							max += 0.9999999;break;}

				//	Fixed-width fractions.
				case "F":	{	MaxPastDecimalPoint 	= 1;	MinPastDecimalPoint	= 1; 							max += 0.9;	}	break;
				// F cases share the same range as f; only the minimum shown digits differ.
				case "FF":	{	MaxPastDecimalPoint 	= 2;	MinPastDecimalPoint	= 2; 							max += 0.99;}	break;
				case "FFF":	{	MaxPastDecimalPoint 	= 3;	MinPastDecimalPoint	= 3; 							max += 0.999;	break;}
				case "FFFF":	{	MaxPastDecimalPoint 	= 4;	MinPastDecimalPoint	= 4; 							max += 0.9999;	break;}
				case "FFFFF":	{	MaxPastDecimalPoint 	= 5;	MinPastDecimalPoint	= 5; 							max += 0.99999;	break;}
				case "FFFFFF":	{	MaxPastDecimalPoint 	= 6;	MinPastDecimalPoint	= 6; 							max += 0.999999;break;}
				case "FFFFFFF":{	MaxPastDecimalPoint 	= 7;	MinPastDecimalPoint	= 7; 							max += 0.9999999;break;}

				//	default
				default:
				{	throw new ArgumentException("invalid fraction of seconds");	}
			}

			//	Assign the Maximum
			Maximum = max;
		}
	}
}
