/*
 * Creates, merges and trims DpiExtensionsLiveData records. MergeData combines an original, a
 * modified and an importing record. The CRC and the ADC signature survive only when all three
 * records agree, and otherwise come out zeroed and invalid. User text is merged by MergeDataClass.
 * RemoveIdenticalInformation drops user text that matches the source and always clears the CRC and
 * signature.
 */
using System;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    public class DpiExtensionsLiveUtilityAdapter : ILiveUtilityAdapter
    {

        #region ILiveUtilityAdapter Members

        public RecordInfo CreateEmptyData()
        {
            return new DpiExtensionsLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            DpiExtensionsLiveData result = new DpiExtensionsLiveData();
            DpiExtensionsLiveData oldLd = (DpiExtensionsLiveData)originalValue;
            DpiExtensionsLiveData newLd = (DpiExtensionsLiveData)modifiedValue;
            DpiExtensionsLiveData impLd = (DpiExtensionsLiveData)importingValue;

            // The version is Math2.Min over the modified version, the importing version and
            // Version1, so a merge never reports a version above Version1.
            result.Version = Math2.Min(newLd.Version, impLd.Version, DsiModuleData.Version1);
            // The bitwise AND keeps only the flags both records carry. For example,
            // ConfigNvsData|Database merged with ConfigNvsData gives ConfigNvsData.
            result.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            // Both the value and its valid flag must match across all three records. A difference
            // in any one of them resets the CRC to 0 and marks it invalid.
            if (oldLd.NvsCrc == newLd.NvsCrc && oldLd.NvsCrc == impLd.NvsCrc &&
                oldLd.NvsCrcIsValid == newLd.NvsCrcIsValid && oldLd.NvsCrcIsValid == impLd.NvsCrcIsValid)
            {
                result.NvsCrc = oldLd.NvsCrc;
                result.NvsCrcIsValid = oldLd.NvsCrcIsValid;
            }
            else
            {
                result.NvsCrc = 0;
                result.NvsCrcIsValid = false;
            }

            if (oldLd.AdcConfigSignature == newLd.AdcConfigSignature && oldLd.AdcConfigSignature == impLd.AdcConfigSignature &&
                oldLd.AdcConfigSignatureIsValid == newLd.AdcConfigSignatureIsValid && oldLd.AdcConfigSignatureIsValid == impLd.AdcConfigSignatureIsValid)
            {
                result.AdcConfigSignature = oldLd.AdcConfigSignature;
                result.AdcConfigSignatureIsValid = oldLd.AdcConfigSignatureIsValid;
            }
            else
            {
                result.AdcConfigSignature = Guid.Empty;
                result.AdcConfigSignatureIsValid = false;
            }

            // The three-way user-text merge is delegated to the MergeDataClass extension.
            result.UserText = oldLd.UserText.MergeDataClass(newLd.UserText, impLd.UserText);

            return result;
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            DpiExtensionsLiveData toUpdateData = (DpiExtensionsLiveData)toUpdate;
            DpiExtensionsLiveData sourceData = (DpiExtensionsLiveData)source;

            // String == compares content. Matching text is set to null, and Download writes user
            // text only when it is non-null, so unchanged text is not sent again.
            if (toUpdateData.UserText == sourceData.UserText)
            {
                toUpdateData.UserText = null;
            }
            // The CRC and signature are cleared whatever the source holds, so they are never
            // carried forward as differences.
            toUpdateData.NvsCrc = 0;
            toUpdateData.NvsCrcIsValid = false;
            toUpdateData.AdcConfigSignature = Guid.Empty;
            toUpdateData.AdcConfigSignatureIsValid = false;
        }
        #endregion
    }
}
