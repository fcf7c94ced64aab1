/*
 * Mutable holder pairing a FullRatingData value with a duty mode name, implementing IRatingData.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    public class DutySelectionData : IRatingData
    {
        public FullRatingData RatingData
        {
            get;
            set;
        }

        public string DutyModeName
        {
            get;
            set;
        }
    }
}
