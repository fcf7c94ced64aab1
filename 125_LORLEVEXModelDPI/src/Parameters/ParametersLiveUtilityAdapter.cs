/*
 * Creates, merges and trims live parameter records. MergeData combines an original, a modified and
 * an imported record: it caps the version, keeps only the record types both newer records have,
 * and passes the password and each parameter entry through the three-way merge helpers.
 * RemoveIdenticalInformation clears from toUpdate every password, value and link that equals the
 * one in source, so only differences remain.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    public class ParametersLiveUtilityAdapter : ILiveUtilityAdapter
    {
        public RecordInfo CreateEmptyData()
        {
            return new ParameterLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            ParameterLiveData mergedLive = new ParameterLiveData();
            ParameterLiveData originalLive = (ParameterLiveData)originalValue;
            ParameterLiveData modifiedLive = (ParameterLiveData)modifiedValue;
            ParameterLiveData importedLive = (ParameterLiveData)importingValue;

            // The merged version never exceeds either input version or Version1.
            mergedLive.Version = Math2.Min(modifiedLive.Version, importedLive.Version, DpiModuleData.Version1);

            // The bitwise AND keeps only the record-type flags that both the modified and the
            // imported record have.
            mergedLive.RecordType = modifiedValue.RecordType & importingValue.RecordType;

            mergedLive.Password = Model.Core.DataExtensions.MergeDataStruct(originalLive.Password,
                                               modifiedLive.Password,
                                               importedLive.Password);


            // parameters
            // start with parameters from original
            var pIds = new HashSet<ushort>(originalLive.Parameters.Keys);

            // add the modified ids
            pIds.UnionWith(modifiedLive.Parameters.Keys);

            // add the import ids
            pIds.UnionWith(importedLive.Parameters.Keys);

            // loop each id
            foreach (var id in pIds)
            {
                ParameterLiveItemData orig, modified, import;

                // TryGetValue leaves the out variable null when the id is missing, so the merge
                // helper receives null for any record that lacks this parameter.
                originalLive.Parameters.TryGetValue(id, out orig);
                modifiedLive.Parameters.TryGetValue(id, out modified);
                importedLive.Parameters.TryGetValue(id, out import);

                var mergedValue = Model.Core.DataExtensions.MergeDataClass(orig, modified, import);

                // Entries whose merge result is null are left out of the merged record. All others
                // are stored as CloneUnfrozen copies rather than as the source objects.
                if (!mergedValue.IsNull())
                {
                    mergedLive.Parameters[id] = (ParameterLiveItemData)mergedValue.CloneUnfrozen();
                }
            }

            return mergedLive;
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source,
            IDataManager sourceManager)
        {
            ParameterLiveData toUpdateLive = (ParameterLiveData)toUpdate;
            ParameterLiveData sourceLive = (ParameterLiveData)source;

            // Comparing as int? makes two missing passwords equal, and both being null then just
            // sets null again.
            if ((int?)toUpdateLive.Password == (int?) sourceLive.Password)
            {
                toUpdateLive.Password = null;
            }

            // ToList takes a copy of the keys first, because removing from a dictionary while
            // enumerating its own key collection throws.
            foreach (var id in toUpdateLive.Parameters.Keys.ToList())
            {
                ParameterLiveItemData sourceItem;

                if (sourceLive.Parameters.TryGetValue(id, out sourceItem))
                {
                    // original live value exists, see if all entries match
                    ParameterLiveItemData destItem = toUpdateLive.Parameters[id];

                    // Entries that exist only in toUpdate are never touched; only those also
                    // present in source can be cleared or removed.
                    if (destItem.Value == sourceItem.Value)
                    {
                        destItem.Value = null;
                    }

                    if ((int?)destItem.Link == (int?)sourceItem.Link)
                    {
                        destItem.Link = null;
                    }

                    // if we no longer have a value, then we have nothing interesting left, remove
                    if (destItem.Value == null && destItem.Link == null)
                    {
                        toUpdateLive.Parameters.Remove(id);
                    }
                }
            }
        }
    }
}
