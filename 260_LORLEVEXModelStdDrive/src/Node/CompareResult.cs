using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Compare result class.
    /// </summary>
    public class CompareResult
    {
        /// <summary>
        /// Constructor for the results.
        /// </summary>
        /// <param name="compareDifferences">Compare differences.</param>
        /// <param name="isCompatible">Is compatible.</param>
        public CompareResult(IReadOnlyDictionary<CompareAttribute, Tuple<string, string>> compareDifferences, bool isCompatible)
        {
            // Both values are fixed at construction; the dictionary maps each differing attribute
            // to a pair of strings.
            CompareDifferences = compareDifferences;
            IsCompatible = isCompatible;
        }

        /// <summary>
        /// Differences.
        /// </summary>
        public IReadOnlyDictionary<CompareAttribute, Tuple<string, string>> CompareDifferences { get; private set; }

        /// <summary>
        /// Is compatible.
        /// </summary>
        public bool IsCompatible { get; private set; }
    }
}
