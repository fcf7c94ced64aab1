/*
 * Gives comm I/O live data its utility operations: creating an empty record, merging three
 * versions of a record, and removing parameter values the destination shares with a source. Both
 * records in RemoveIdenticalInformation must be HsDsiCommIoLiveData, or the casts throw.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.CommIo
{
    public class HsDsiCommIoLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new HsDsiCommIoLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            var newValue = originalValue.MergeDataClass(modifiedValue, importingValue);
            // Returns an unfrozen clone so callers can edit the merged result.
            return (RecordInfo)newValue.CloneUnfrozen();
        }

        /// <summary>
        /// Removes all parameter values from the destination that are identical in the source.
        /// </summary>
        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            var destination = (HsDsiCommIoLiveData)toUpdate; 
            var originData = (HsDsiCommIoLiveData)source; 
            var destParams = destination.ParameterValues;
            // The keys are copied to a list first because entries are removed inside the loop. For
            // example, destination {1:5, 2:6} and source {1:5, 2:7} leave {2:6}, and keys found
            // only in the destination are kept.
            foreach (var key in destParams.Keys.ToList())
            {
                ushort originParam = 0;
                if (originData.ParameterValues.TryGetValue(key, out originParam) && originParam == destParams[key])
                {
                    destination.ParameterValues.Remove(key);
                }
            }
        }
    }
}
