/*
 * Utility operations on comm-I/O live data: an empty record, a three-way merge, and trimming a
 * target record down to what differs from a source. Trimming first fills in any link key the
 * source has but the target lacks, unless it names one of the target device's datalink parameters.
 * The filled-in link is the target device's current link, or the source module's default link when
 * the target device lacks the parameter. It then removes every target entry whose value matches
 * the source. A link missing from the target therefore survives only if the filled-in link differs
 * from the source's.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.CommIo
{
    public class CommIoLiveUtilityAdapter : ILiveUtilityAdapter
    {
        #region ILiveUtilityAdapter
        public RecordInfo CreateEmptyData()
        {
            return new CommIoLiveData();
        }

        public RecordInfo MergeData(RecordInfo originalValue, RecordInfo modifiedValue, RecordInfo importingValue)
        {
            // The merged result is cloned unfrozen so callers get an editable record.
            return (RecordInfo)((CommIoLiveData)originalValue.MergeDataClass(modifiedValue, importingValue)).CloneUnfrozen();
        }

        public void RemoveIdenticalInformation(RecordInfo toUpdate, IDataManager toUpdateManager, RecordInfo source, IDataManager sourceManager)
        {
            var dest = (CommIoLiveData)toUpdate;
            var sources = (CommIoLiveData)source;

            IDpiHostIoClass device;
            // If the primary module holds no host I/O data, device stays null, the datalink set
            // stays empty and no key is excluded.
            toUpdateManager.Node.PrimaryModule.Data.TryGetValue(out device);

            IReadOnlyCollection<IDpiBasicParameterItem> datalinks = device?.DatalinkParameters;
            HashSet<ushort> datalinkValues = new HashSet<ushort>();

            if (datalinks.IsNotNull())
            {
                datalinkValues.AddRange(datalinks.Select(a => a.Instance));
            }

            foreach(var key in sources.ParameterValues.Keys.ToList())
            {
                if(!dest.ParameterValues.ContainsKey(key) && key.IsLink && !datalinkValues.Contains(key.Parameter))
                {
                    // A source link of 0 is logged and skipped, so that key stays absent from the
                    // target.
                    if (sources.ParameterValues[key] == 0)
                    {
                        Logger.Instance.Warn("Parameter link to datalink parameter 0");
                        continue;
                    }

                    ushort link = 0;

                    IDpiParameterItem destValue;
                    // The target device's current link is preferred. The source module's default
                    // link is used only when there is no device or it lacks the parameter.
                    if(device != null && device.Parameters.Items.TryGetValue(key.Parameter, out destValue))
                    {
                        link = destValue.Link.Data.Value;
                    }
                    else
                    {
                        var sourceParam = ((IDpiModule)sourceManager.Node.PrimaryModule).Parameters.Items[key.Parameter];
                        link = sourceParam.Link.Default.Value;
                    }

                    dest.ParameterValues[key] = link;
                }
            }

            // Keys are copied first because entries are removed while looping.
            foreach(var key in dest.ParameterValues.Keys.ToList())
            {
                uint value;

                // For example, with source {A:3, B:5} and target {A:3, B:6}, A is removed and only
                // B:6 remains.
                if(sources.ParameterValues.TryGetValue(key, out value) &&
                    value == dest.ParameterValues[key])
                {
                    dest.ParameterValues.Remove(key);
                }
            }
        }
        #endregion
    }
}
