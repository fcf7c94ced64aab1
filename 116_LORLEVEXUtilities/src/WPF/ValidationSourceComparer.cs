using System.Collections.Generic;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Orders validation sources so that the view layer comes first.
    /// </summary>
    internal class ValidationSourceComparer : Comparer<ValidationSource>
    {
        /// <summary>
        /// This comparer has no state, so one shared instance serves every SortedList.
        /// </summary>
        private static readonly ValidationSourceComparer s_instance = new ValidationSourceComparer();

        /// <summary>
        /// Gets the single instance.
        /// </summary>
        public static ValidationSourceComparer Instance
        {
            get { return s_instance; }
        }

        private ValidationSourceComparer()
        {
        }

        /// <summary>
        /// ViewLayer sorts before every other source. Any two non-ViewLayer sources compare as 1
        /// both ways, so a SortedList can hold at most one entry per source.
        /// </summary>
        public override int Compare(ValidationSource x, ValidationSource y)
        {
            if (x == y)
                return 0;

            if (x == ValidationSource.ViewLayer)
                return -1;

            return 1;
        }
    }
}
