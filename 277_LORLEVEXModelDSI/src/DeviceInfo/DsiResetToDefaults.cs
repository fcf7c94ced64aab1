/*
 * Models a reset-to-defaults command on a DSI device as a boolean changing-data value that only
 * accepts true. Online writes go through the write source that DsiDeviceInfoClass.PreInitialize
 * gets from its read factory. When the connection is offline, Initialize replaces that source with
 * a local adapter. The local adapter resets every module data item that has both a live utility
 * adapter and a record cache adapter to empty config NVS data, then reports success.
 */
namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;
    using Utilities;
    using Core;
    using Core.UseComm;
    using StdDrive;
    using Utilities.Message;

    internal class DsiResetToDefaults : BasicChangingData<bool, IDsiDeviceInfoClass>, IDsiResetToDefaults
    {
        public DsiResetToDefaults(IDsiDeviceInfoClass owner)
            : base(owner, "ResetToDefaults")
        {
        }

        internal void Initialize()
        {
            // Online, the write source set during PreInitialize is kept; offline, no device is
            // reached and the reset is done on the cached data.
            if (Manager.Connection.IsOffline())
            {
                WriteSource = new NvsCommandOfflineAdapter(this);
            }
        }

        public override Datum<bool> GetData(bool value, DateTime utcTimeStamp)
        {
            // The display text is bool.ToString, which gives "True" or "False".
            return new Datum<bool>(value, value.ToString(), utcTimeStamp);
        }

        public override string Description
        {
            get { return Properties.Resources.ResetToDefaults_Desc; }
        }

        public override Datum<bool> Default
        {
            get { return GetData(false, DateTime.MinValue); }
        }

        public ValidateResponse<bool> TryGetValue(string valueString)
        {
            bool boolError;
            // bool.TryParse accepts "true" or "false" in any letter case. For example, "1" falls
            // through to the byte branch and gives true, while "2" gives false with an error
            // result.
            if (bool.TryParse(valueString, out boolError))
            {
                return new ValidateResponse<bool>(boolError, Result.GetSuccessResult());
            }
            else
            {
                byte byteError;
                if (byte.TryParse(valueString, out byteError) && (0 == byteError || 1 == byteError))
                {
                    return new ValidateResponse<bool>((1 == byteError), Result.GetSuccessResult());
                }
                else
                {
                    Result result = new Result(
                        "string was not a boolean or a '0' or '1'.",
                        DescriptionHelper.InvalidValueHeader(this),
                        string.Empty);

                    return new ValidateResponse<bool>(false, result);
                }
            }
        }

        public IWritable<bool> WriteSource { get; set; }

        public ValidateResponse<bool> Validate(bool value)
        {
            // Writing false is rejected, because the command is only triggered by true.
            if (!value)
            {
                return new ValidateResponse<bool>(value, new Result("Can only write true"));
            }

            return Manager.Validate(this, true);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        private class NvsCommandOfflineAdapter : IWritable<bool>
        {
            private DsiResetToDefaults m_owner;

            public NvsCommandOfflineAdapter(DsiResetToDefaults owner)
            {
                m_owner = owner;
            }

            #region IWritable<bool> Members

            public void BeginWrite(bool value, object userToken, Action<Response> callback)
            {
                var utcTimeStamp = DateTime.UtcNow;
                // All records are reset inside one update set, so the whole change goes out as a
                // single update.
                using (UpdatedDataSet updater = new UpdatedDataSet(m_owner.Manager.Node))
                {
                    foreach (var ii in m_owner.Manager.Owner.Data.Values)
                    {
                        ILiveUtilityAdapter nvsCommandAdapter;
                        // Data types without a live utility adapter have nothing to reset and are
                        // skipped.
                        if (!Adapters.LiveUtilityAdapters.TryGetValue(ii.DataGuid, out nvsCommandAdapter))
                        {
                            continue;
                        }

                        ILiveCacheAdapter recordCacheAdapter;
                        if (m_owner.Manager.Owner.RecordCacheAdapters.TryGetValue(ii.DataGuid, out recordCacheAdapter))
                        {
                            // A new empty record, marked as ConfigNvsData, replaces the cached
                            // data for this data type.
                            var reInit = nvsCommandAdapter.CreateEmptyData();
                            reInit.RecordType = RecordTypes.ConfigNvsData;
                            recordCacheAdapter.SetData(reInit, SetLiveDataOptions.None, utcTimeStamp, updater);
                        }
                    }
                }

                // The callback is invoked through ThreadInvoker with success and the same
                // timestamp that was used for the records.
                ThreadInvoker.BeginInvoke(callback, new Response(userToken, Result.GetSuccessResult(), utcTimeStamp));
            }

            #endregion
        }
    }
}
