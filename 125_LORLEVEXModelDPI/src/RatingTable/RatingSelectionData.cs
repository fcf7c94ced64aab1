/*
 * Mutable holder pairing a FullRatingData value with a rating name, implementing IRatingData like
 * its sibling holders.
 */
namespace LORLEVEX.Model.DPI.RatingTable
{
    public class RatingSelectionData : IRatingData
    {
        #region Properties

        public FullRatingData RatingData
        {
            get;
            set;
        }

        public string RatingName
        {
            get;
            set;
        }

        #endregion

    }
}
