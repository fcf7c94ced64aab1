/*
 * Mutable holder pairing a FullRatingData value with a special type name, implementing
 * IRatingData.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    public class SpecialTypeSelectionData : IRatingData
    {
        public FullRatingData RatingData
        {
            get;
            set;
        }

        public string SpecialTypeName
        {
            get;
            set;
        }
    }
}
