/*
 * A rule that describes which input a property accepts: a per-element predicate, a regex string,
 * and whether a decimal separator or a negative sign is allowed. All four are settable and start
 * as null or false.
 */
using System;

namespace LORLEVEX.Utilities.WPF
{
    public class FilteredInputRule : AbstractValidationRule
    {
        public FilteredInputRule(string propertyName, 
            ValidationSource sourceLayer = ValidationSource.DataLayer) : 
            base(propertyName, sourceLayer)
        {
        }

        public Predicate<string> AllowableElement
        {
            get;
            set;
        }
        public string Regex
        {
            get;
            set;
        }
        public bool AllowDecimalSeparator
        {
            get;
            set;
        }
        public bool AllowNegativeSign
        {
            get;
            set;
        }
    }
}
