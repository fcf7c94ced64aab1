/*
 * Event data for an address validation result: four segment values and the source text. When built
 * through the four-argument constructor, it also carries an exception, a message and HasErrors set
 * to true. That constructor chains to the two-argument one, which sets the no-error defaults, and
 * then overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LORLEVEX.Utilities.WPF
{
    public class IPv4TextBoxAddressValidationErrorEventArgs : EventArgs
    {
        public ReadOnlyCollection<ushort> SegmentValues { get; private set; }
        public string Text { get; private set; }
        public Exception Exception { get; private set; }
        public string ErrorMessage { get; private set; }
        public bool HasErrors { get; private set; }

        public IPv4TextBoxAddressValidationErrorEventArgs(IList<ushort> segmentValues, string text, Exception exception, string errorMessage)
            : this(segmentValues, text)
        {
            this.Exception = exception;
            this.ErrorMessage = errorMessage;
            this.HasErrors = true;
        }

        public IPv4TextBoxAddressValidationErrorEventArgs(IList<ushort> segmentValues, string text)
        {
            // The list must hold exactly four values; any other count throws before any property
            // is assigned.
            if (segmentValues.Count != 4)
            {
                throw new ArgumentOutOfRangeException("segments", "must have 4 segments");
            }

            // The read-only collection wraps the caller's list rather than copying it.
            this.SegmentValues = new ReadOnlyCollection<ushort>(segmentValues);
            this.Text = text;
            this.Exception = null;
            this.ErrorMessage = string.Empty;
            this.HasErrors = false;
        }
    }
}
