/*
 * Presents a controller I/O enable parameter as a typed enable value and keeps the two in step in
 * both directions. The constructor wires three things. It takes the read source from the
 * controller parameter, or uses an offline reader when the connection is offline and none exists.
 * It builds a proxy writer over the controller and any master/slave parameters. It sets up a sync
 * that feeds parameter changes into UpdateDataFromParameter. SetData sends writes back down to the
 * controller parameter and the optional master/slave input and output parameters, and the update
 * set decides which direction still needs the change. Dispose closes the sync subscription.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Enable value built over one required controller parameter, with optional master/slave input
    /// and output parameters that receive the same number on every propagated write.
    /// </summary>
    internal class DpiAbcdNetworkEnableValue
        : BasicChangingData<DpiAbcdIoEnable, IDpiCommIoDLEnableClass>, IDpiAbcdNetworkEnableValue, IDisposable
    {
        public IDpiParameterItemEnum ControllerIOParameter { get; private set; }

        public IDpiParameterItemEnum MasterSlaveInputParameter { get; private set; }

        public IDpiParameterItemEnum MasterSlaveOutputParameter { get; private set; }

        private string m_description;

        public DpiAbcdNetworkEnableValue(IDpiCommIoDLEnableClass owner, string pathID, IDpiParameterItemEnum controllerIOParameter, IDpiParameterItemEnum masterSlaveInputParameter, IDpiParameterItemEnum masterSlaveOutputParameter, string description)
            : base(owner, pathID)
        {
            // Only the controller parameter is checked; the master/slave parameters may be null,
            // which is what the four-argument constructor passes.
            Guard.ArgumentNotNull(controllerIOParameter, @"parameter");
            ControllerIOParameter = controllerIOParameter;
            MasterSlaveInputParameter = masterSlaveInputParameter;
            MasterSlaveOutputParameter = masterSlaveOutputParameter;
            m_description = description;
            // WriteSource is assigned only when the controller parameter's internal value has a
            // write source; otherwise it stays null.
            if (ControllerIOParameter.InternalValue.WriteSource.IsNotNull())
            {
                WriteSource = new NetworkEnableProxyWriter(RetrieveParametersToProxyWrite());
            }
            ReadSource = ControllerIOParameter.InternalValue.ReadSource;
            // When offline and the controller parameter offers no read source, reads are answered
            // from the parameter's cached data by OfflineReadSource.
            if (Manager.Connection.IsOffline() && ReadSource.IsNull())
            {
                ReadSource = new OfflineReadSource(this);
            }
            // This subscription keeps the value following the controller parameter until Dispose
            // closes it.
            m_updater = SingleSync.Create(ControllerIOParameter.InternalValue, UpdateDataFromParameter);
        }

        public DpiAbcdNetworkEnableValue(IDpiCommIoDLEnableClass owner, string pathID, IDpiParameterItemEnum controllerIOParameter, string description)
            : this(owner, pathID, controllerIOParameter, null, null, description)
        {

        }

        /// <summary>
        /// Builds the list in a fixed order, controller first, then input, then output, skipping
        /// nulls; with only an input parameter set, the list holds two items.
        /// </summary>
        private IList<IDpiParameterItem> RetrieveParametersToProxyWrite()
        {
            List<IDpiParameterItem> parametersToWrite = new List<IDpiParameterItem>();

            parametersToWrite.Add(ControllerIOParameter);

            if (MasterSlaveInputParameter.IsNotNull())
                parametersToWrite.Add(MasterSlaveInputParameter);

            if (MasterSlaveOutputParameter.IsNotNull())
                parametersToWrite.Add(MasterSlaveOutputParameter);

            return parametersToWrite;
        }

        private void UpdateDataFromParameter(Datum<DpiParameterData> parameterData, UpdatedDataSet updater)
        {
            // This check is the reverse of the one in SetData, so a change that started on this
            // value is not copied back from the parameter in the same update set.
            if (updater.HasBeenUpdatedLess(this, ControllerIOParameter.InternalValue))
            {
                // The parameter's raw unsigned number is cast straight to the enum, and the
                // parameter's timestamp is kept.
                base.SetData(GetData((DpiAbcdIoEnable)parameterData.Value.GetUIntToWrite(), parameterData.UtcTimeStamp), updater);
            }
        }

        public override Datum<DpiAbcdIoEnable> GetData(DpiAbcdIoEnable value, DateTime utcTimeStamp)
        {

            // The display text comes from the controller parameter's own formatting of the same
            // number, so both show the same string.
            string valueString = ControllerIOParameter.InternalValue.GetData(ControllerIOParameter.GetInternalValue((uint)value), utcTimeStamp).String;
            return new Datum<DpiAbcdIoEnable>(value, valueString, (uint)value, utcTimeStamp);
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // Holding SyncRoot keeps the base update and the downward propagation together under
            // one lock.
            lock (SyncRoot)
            {
                var result = base.SetData(data, updater);
                if (updater.HasBeenUpdatedLess(ControllerIOParameter.InternalValue, this))
                {
                    uint valueToWrite = (uint)((Datum<DpiAbcdIoEnable>)data).Value;
                    // The controller parameter is written first, then the master/slave parameters
                    // with the same number and timestamp.
                    ControllerIOParameter.InternalValue.SetData(ControllerIOParameter.InternalValue.GetData(ControllerIOParameter.GetInternalValue(valueToWrite), data.UtcTimeStamp), updater);
                    SetDataForMasterSlaveInputOutput(valueToWrite, data, updater);
                }
                return result;
            }
        }

        private void SetDataForMasterSlaveInputOutput(uint value, Datum data, UpdatedDataSet updater)
        {
            if (MasterSlaveInputParameter.IsNotNull())
                MasterSlaveInputParameter.InternalValue.SetData(MasterSlaveInputParameter.InternalValue.GetData(MasterSlaveInputParameter.GetInternalValue(value), data.UtcTimeStamp), updater);

            if (MasterSlaveOutputParameter.IsNotNull())
                MasterSlaveOutputParameter.InternalValue.SetData(MasterSlaveOutputParameter.InternalValue.GetData(MasterSlaveOutputParameter.GetInternalValue(value), data.UtcTimeStamp), updater);
        }

        public override string Description
        {
            get { return m_description; }
        }

        public override Datum<DpiAbcdIoEnable> Default
        {
            // The default comes from the controller parameter's default data and is stamped with
            // DateTime.MinValue.
            get { return GetData((DpiAbcdIoEnable)ControllerIOParameter.DefaultInternalData.Data.Value.GetUIntToWrite(), DateTime.MinValue); }
        }

        public ValidateResponse<DpiAbcdIoEnable> TryGetValue(string valueString)
        {
            Datum<DpiParameterData> parameterValue;
            var result = ControllerIOParameter.TryParseInternal(valueString, DateTime.MinValue, out parameterValue);
            // If parsing produced no data, 0 is returned together with the failing result.
            return new ValidateResponse<DpiAbcdIoEnable>((null == parameterValue) ? (DpiAbcdIoEnable)0 : (DpiAbcdIoEnable)parameterValue.Value.GetUIntToWrite(), result);
        }

        public IWritable<DpiAbcdIoEnable> WriteSource { get; private set; }

        public ValidateResponse<DpiAbcdIoEnable> Validate(DpiAbcdIoEnable value)
        {
            // The controller parameter validates first; if it fails, its result is returned
            // without its side effects and without Manager.Validate.
            var response = ControllerIOParameter.InstanceValidateInternal(DpiParameterData.Create((uint)value, ControllerIOParameter.Descriptor));
            if (!response.Result.IsSuccess())
            {
                return new ValidateResponse<DpiAbcdIoEnable>(value, response.Result);
            }

            // On success, the response carries this value's own write check plus the parameter's
            // side effects, and Manager.Validate then sees it.
            var results = new ValidateResponse<DpiAbcdIoEnable>(value, this.WriteValueLine(value));
            results.SideEffects.AddRange(response.SideEffects);

                    Manager.Validate(this, results);
            return results;
        }

        public Result CanWrite
        {
            get
            {
                // A failure from the controller parameter wins before the manager is asked.
                var result = ControllerIOParameter.InstanceCanWrite;
                if (!result.IsSuccess())
                {
                    return result;
                }
                return Manager.CanWrite(this);
            }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return ControllerIOParameter.MinimumInternalData.Default; }
        }

        public Datum Maximum
        {
            get { return ControllerIOParameter.MaximumInternalData.Default; }
        }

        public Result TryGetData(DatumVariant trendValue, System.DateTime utcTimeStamp, out Datum data)
        {
            data = null;
            // The enum is handled as a 32-bit unsigned value, so wider trend values fail; for
            // example, 4294967296 is rejected and data stays null.
            if (trendValue.UInt_64 > uint.MaxValue)
            {
                return new Result(string.Format(System.Globalization.CultureInfo.InvariantCulture, "The trend value of {0} is greater than {1}.", trendValue.UInt_64, uint.MaxValue));
            }
            data = GetData((DpiAbcdIoEnable)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #region IDisposable Members
        private SingleSync m_updater;
        private bool m_disposed;

        /// <inheritdoc/>
        public void Dispose() //implements IDisposable
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="isDisposing">
        /// true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Repeated calls do nothing after the first.
            if (m_disposed) { return; }

            if (isDisposing)
            {
                // Closing the sync stops parameter notifications, so this value no longer follows
                // the controller parameter.
                m_updater.Close();
            }
            m_disposed = true;
        }
        #endregion

        /// <summary>
        /// Offline reader that answers every read from the controller parameter's current cached
        /// data.
        /// </summary>
        private class OfflineReadSource : IReadable
        {
            private DpiAbcdNetworkEnableValue m_owner;

            public OfflineReadSource(DpiAbcdNetworkEnableValue owner)
            {
                m_owner = owner;
            }

            public void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
            {
                // The cached data is restamped with the current time and sent through the normal
                // update path, then the callback is invoked synchronously with success.
                var responseData = m_owner.ControllerIOParameter.InternalValue.Data.ChangeTime(DateTime.UtcNow);
                m_owner.UpdateDataFromParameter(responseData, updater);
                callback(new Response<UpdatedDataSet>(userToken, Result.GetSuccessResult(), updater, responseData.UtcTimeStamp));
            }
        }
    }
}
