using System;
using System.Linq;
using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
	partial class TimePickerSecond : ITimePickerFormatPart<TimeSpan>, ITimePickerFormatPart<DateTime>
	{
		//	Methods

		public void ApplyToValue(ref DateTime value)
		{
			var seconds = Value ?? 0;
			// A value of 60 or more is a leap second shown in the field; it is applied one second
			// lower so AddSeconds lands on the listed :59 second.
			if(seconds >= 60)
			{
				//	Dealing with the programmer needing to select that leap second via UI because it's not as accurately identifiable.
				seconds--;
			}
			value = value.AddSecondsUnchecked(seconds);
		}

		public void UpdateFromValue(DateTime? value)
		{
			if(value.IsNull())
			{
				Value = null;
			}
			else
			{
				//	Assign the Whole Seconds
				var seconds = (double)value!.Value.Second;

				//	Add the fraction of seconds if any
				var secondFraction = value.Value.Ticks % TimeSpan.TicksPerSecond;
				seconds += (double)secondFraction / TimeSpan.TicksPerSecond;
				
				//	Add in the Leap Seconds
				var picker = (DateTimePicker)Owner;
				// The leap check uses the owner's value, not the argument, so the two must agree
				// when this runs.
				if(picker.LeapSeconds.IsNotNull() && picker.IsLeapSecond(picker.Value ?? DateTime.MinValue))
				{
					seconds++;
				}

				Value = seconds;
			}
		}
		
		internal void UpdateMaxForLeapSeconds(DateTime utcValue)
		{
			if(Owner as DateTimePicker == null) return;
			// Leap seconds are listed as the :59 second of their minute, so the minute is matched
			// with seconds set to 59.
			var leaps = new DateTime(utcValue.Year, utcValue.Month, utcValue.Day, utcValue.Hour, utcValue.Minute, 59);
			if(((DateTimePicker)Owner).LeapSeconds?.Contains(leaps) == true)
			{
				// Raise or lower only once, so repeated calls leave the maximum at 60-ish or
				// 59-ish and never drift.
				if(Maximum < 60)
					Maximum++;
			}
			else
			{
				if(Maximum >= 60)
					Maximum--;
			}
		}

		public void ApplyToValue(ref TimeSpan value)
		{
			var seconds = Value ?? 0;
			value = value.AddUnchecked(new TimeSpan((long)(seconds * TimeSpan.TicksPerSecond)));
		}

		public void UpdateFromValue(TimeSpan? value)
		{
			if(value.IsNull())
			{
				Value = null;
			}
			else
			{
				//	Assign the Whole Seconds
				var seconds = (double)Math.Abs(value!.Value.Seconds);
				
				//	Add the fraction of seconds if any, where the negative portion should be cancelled out because the integer portion should account as a whole second
				var secondFraction = Math.Abs(value.Value.Ticks % TimeSpan.TicksPerSecond);
				seconds += (double)secondFraction / TimeSpan.TicksPerSecond;
				
				Value = seconds;
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			TextBox.TextAlignment = TextAlignment.Left;
		}

		protected override void IncrementValue()
		{
			var amount = 1.0;
			if(Value.HasValue)
			{
				// A fractional value steps to the next whole second: 12.3 up gives +0.7, or +0.3
				// when the span is negative because the shown value runs backwards.
				var round = Value.Value % 1;
				if(round != 0)
				{
					//	Check to see if it's negative, which will change the directionality.
					if ((Owner as TimeSpanPicker)?.Value < TimeSpan.Zero)
					{
						amount = round;
					}
					else
					{
						amount = 1 - round;
					}
				}
			}

			Owner.ApplyIncrement(TimeSpan.FromTicks((long)Math.Round(amount * TimeSpan.TicksPerSecond)));
		}

		protected override void DecrementValue()
		{
			var amount = -1.0;
			if(Value.HasValue)
			{
				// Mirror of stepping up: 12.3 down gives -0.3, or -0.7 for a negative span.
				var round = Value.Value % 1;
				if(round != 0)
				{
					//	Check to see if it's negative, which will change the directionality.
					if((Owner as TimeSpanPicker)?.Value < TimeSpan.Zero)
					{
						amount = -1 + round;
					}
					else
					{
						amount = -round;
					}
				}
			}

			Owner.ApplyIncrement(TimeSpan.FromTicks((long)Math.Round(amount * TimeSpan.TicksPerSecond)));
		}
	}
}
