/*
 * Provides blank records, removal of duplicate data and three-way merging for the live
 * device-information record. RemoveIdenticalInformation drops UserText from the record being
 * updated when it matches the source. It always clears the CRC and signature fields, whether or
 * not they differ. MergeData builds a new record from an original, a modified and an importing
 * value. It keeps the CRC and the signature only when all three agree, and delegates UserText to
 * DataExtensions.MergeDataClass.
 */
namespace LORLEVEX.Model.DPI.DeviceInfo
{
    using System;
    using System.Linq;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Utilities;

    public class DeviceInfoLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new DeviceInfoLiveData();
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            var pToUpdate = (DeviceInfoLiveData)toUpdate;
            var pSource = (DeviceInfoLiveData)source;

            // String == compares by value, ordinally, and treats two nulls as equal. Matching text
            // is therefore nulled, while differing text is kept.
            if (pToUpdate.UserText == pSource.UserText)
                pToUpdate.UserText = null;

            // These fields are reset whatever the source holds, so they never survive this step.
            pToUpdate.NvsCrc = 0;
            pToUpdate.NvsCrcIsValid = false;
            pToUpdate.AdcConfigSignature = Guid.Empty;
            pToUpdate.AdcConfigSignatureIsValid = false;
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            var ret = new DeviceInfoLiveData();

            var pop = (DeviceInfoLiveData)originalValue;
            var pmod = (DeviceInfoLiveData)modifiedValue;
            var pdis = (DeviceInfoLiveData)importingValue;

            // The result's version is the lowest of the three. For example, if modified is 2,
            // importing is 1 and Version1 is higher than 1, the result is 1.
            ret.Version = Math2.Min(pmod.Version, pdis.Version, DpiModuleData.Version1);
            // The bitwise AND keeps only the record-type bits that are set in both the modified
            // and the importing value.
            ret.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            // NvsCrc
            if (pop.NvsCrc == pmod.NvsCrc && pop.NvsCrc == pdis.NvsCrc &&
                pop.NvsCrcIsValid == pmod.NvsCrcIsValid && pop.NvsCrcIsValid == pdis.NvsCrcIsValid)
            {
                ret.NvsCrc = pop.NvsCrc;
                ret.NvsCrcIsValid = pop.NvsCrcIsValid;
            }
            else
            {
                ret.NvsCrc = 0;
                ret.NvsCrcIsValid = false;
            }

            // AdcConfigSignature
            if (pop.AdcConfigSignature == pmod.AdcConfigSignature && pop.AdcConfigSignature == pdis.AdcConfigSignature &&
                pop.AdcConfigSignatureIsValid == pmod.AdcConfigSignatureIsValid && pop.AdcConfigSignatureIsValid == pdis.AdcConfigSignatureIsValid)
            {
                ret.AdcConfigSignature = pop.AdcConfigSignature;
                ret.AdcConfigSignatureIsValid = pop.AdcConfigSignatureIsValid;
            }
            else
            {
                ret.AdcConfigSignature = Guid.Empty;
                ret.AdcConfigSignatureIsValid = false;
            }

            ret.UserText = DataExtensions.MergeDataClass(pop.UserText, pmod.UserText, pdis.UserText);

            return ret;
        }
    }
}
