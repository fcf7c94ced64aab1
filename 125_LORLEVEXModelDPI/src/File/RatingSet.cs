/*
 * Holds one rating option value and the ids of the parameter sets it uses.
 * PeripheralFrameRatingTable resolves these ids in list order.
 */
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File
{
    public class RatingSet
    {
        public int OptionValue { get; private set; }

        public IReadOnlyList<int> ParameterSets { get; private set; }

        public RatingSet(int optionValue, IReadOnlyList<int> parameterSet)
        {
            OptionValue = optionValue;
            ParameterSets = parameterSet;
        }
    }
}
