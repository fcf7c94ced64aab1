/*
 * Pairs a parameter set id with its rating parameter data. PeripheralFrameRatingTable looks these
 * up by id.
 */
using System.Collections.Generic;
using LORLEVEX.Model.DPI.RatingTable;

namespace LORLEVEX.Model.DPI.File
{
    public class ParameterSet
    {
        public int Id { get; private set; }

        public IReadOnlyList<RatingParameterData> ParameterData { get; private set; }

        public ParameterSet(int id, IReadOnlyList<RatingParameterData> ratingData)
        {
            Id = id;
            ParameterData = ratingData;
        }
    }
}
