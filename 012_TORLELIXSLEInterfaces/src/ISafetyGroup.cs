/*
 * Pairs a safety function lane tag with its list of categories.
 */
using System.Collections.Generic;

namespace TORLELIX.SLE.Interfaces
{
    public interface ISafetyGroup
    {
        SafetyFunctionLane GroupTag { get; }
        List<ISafetyCategory> Categories { get; }
    }
}
