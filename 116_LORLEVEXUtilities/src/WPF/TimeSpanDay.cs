/*
 * Edits the whole-day count of a TimeSpan as a numeric spinner inside a TimeSpanPicker, while a
 * separate part holds the sign. Each edit or step goes back to the owning picker.
 */
using System;
using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
    internal class TimeSpanDay : TimePickerDecimalSpinner, ITimePickerFormatPart<System.TimeSpan>, ITimePickerFormatPart
    {
        private DependencyPropertyChangeNotifier m_maxFollower;

        /// <summary>
        /// The number of 'd' letters, one to eight, sets LeadingZeroes, and any other string throws
        /// ArgumentException. The upper limit starts at TimeSpan.MaxValue.Days (10675199), then
        /// follows the owner's Maximum.Days through m_maxFollower.
        /// </summary>
        public TimeSpanDay(TimeSpanPicker owner, string format) : base(owner)
        {
            this.Minimum = 0.0M;
            this.Maximum = TimeSpan.MaxValue.Days;
            this.SizeToCurrentContent = true;

            switch (format)
            {
                case "d":
                    this.LeadingZeroes = 1;
                    break;

                case "dd":
                    this.LeadingZeroes = 2;
                    break;

                case "ddd":
                    this.LeadingZeroes = 3;
                    break;

                case "dddd":
                    this.LeadingZeroes = 4;
                    break;

                case "ddddd":
                    this.LeadingZeroes = 5;
                    break;

                case "dddddd":
                    this.LeadingZeroes = 6;
                    break;

                case "ddddddd":
                    this.LeadingZeroes = 7;
                    break;

                case "dddddddd":
                    this.LeadingZeroes = 8;
                    break;

                default:
                    throw new ArgumentException();
            }

            m_maxFollower = new DependencyPropertyChangeNotifier(owner, TimePicker<TimeSpan>.MaximumProperty);
            m_maxFollower.ValueChanged += this.MaxFollower_ValueChanged;
        }

        private void MaxFollower_ValueChanged(object sender, EventArgs e)
        {
            this.Maximum = ((TimeSpanPicker)this.Owner).Maximum.Days;
        }

        /// <summary>
        /// Adds this part's days to the value being built, counting an empty field as zero.
        /// </summary>
        public void ApplyToValue(ref TimeSpan value)
        {
            var days = (int)(this.Value ?? 0);
            value = Math2.AddUnchecked(value, TimeSpan.FromDays((double)days));
        }

        public void UpdateFromValue(TimeSpan? value)
        {
            if (value.IsNull())
            {
                this.Value = default(decimal?);
                return;
            }

            // Shows the absolute day count because the sign is displayed separately; -2.05:00:00
            // has Days -2 and displays 2.
            int days = Math.Abs(value.Value.Days);
            this.Value = days;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.TextBox.TextAlignment = TextAlignment.Right;
        }

        /// <summary>
        /// Steps the whole picker value through the owner, not this field alone, so the owner's
        /// zero-crossing handling and limits apply.
        /// </summary>
        protected override void IncrementValue()
        {
            this.Owner.ApplyIncrement(TimeSpan.FromDays(1.0));
        }

        protected override void DecrementValue()
        {
            this.Owner.ApplyIncrement(TimeSpan.FromDays(-1.0));
        }
    }
}
