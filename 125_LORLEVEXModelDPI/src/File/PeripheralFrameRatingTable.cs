/*
 * Resolves rating parameters through two lookups. A rating code and then an option select a
 * RatingSet, and that set's parameter set ids index the table of parameter sets.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.File
{
    public class PeripheralFrameRatingTable : IParsedItem
    {
        private IReadOnlyDictionary<int, IDictionary<int, RatingSet>> m_ratingOptions;

        private IReadOnlyDictionary<int, ParameterSet> m_parameterSets;

        public PeripheralFrameRatingTable(IReadOnlyDictionary<int, IDictionary<int, RatingSet>> ratingOptions, IReadOnlyDictionary<int, ParameterSet> parameterSets)
        {
            ratingOptions.ArgumentNotNull(nameof(ratingOptions));
            parameterSets.ArgumentNotNull(nameof(parameterSets));

            m_ratingOptions = ratingOptions;
            m_parameterSets = parameterSets;
        }

        /// <summary>
        /// Returns an empty dictionary when the code or the option is unknown. Otherwise the
        /// parameters of each listed set are added in list order, keyed by ParameterNumber cast to
        /// ushort; sets [1, 3] holding parameters 10, 11 and 12 give keys 10, 11 and 12. A repeated
        /// parameter number makes Dictionary.Add throw, and a set id missing from the table throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<UInt16, RatingTable.RatingParameterData> FindRatingParameters(int ratingCode, int ratingOption)
        {
            Dictionary<UInt16, RatingTable.RatingParameterData> ret = new Dictionary<UInt16, RatingTable.RatingParameterData>();

            RatingSet set = null;
            if (m_ratingOptions.ContainsKey(ratingCode) && m_ratingOptions[ratingCode].ContainsKey(ratingOption))
            {
                set = m_ratingOptions[ratingCode][ratingOption];
            }

            if (set.IsNotNull())
            {
                foreach (var paramSetId in set.ParameterSets)
                {
                    foreach (var param in m_parameterSets[paramSetId].ParameterData)
                    {
                        ret.Add((ushort)param.ParameterNumber, param);
                    }
                }
            }

            return ret;
        }
    }
}
