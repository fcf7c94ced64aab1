/*
 * Presents a DPI datalink to callers as a standard-drive datalink value, passing most reads,
 * writes and metadata straight through to the wrapped datalink. Validation and writability are
 * layered: the wrapped datalink checks first, and then the owning manager's enabled set checks.
 * When the wrapped datalink's data changes, the synchronizer created in the constructor re-reports
 * that change against this wrapper, so listeners on the wrapper see the same current and previous
 * values. Validation against peers unwraps any sibling wrappers, so the inner datalink always
 * compares against raw datalinks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    internal class CommDatalinkWrapperValue : IStdDriveDatalinkValue
    {
        /// <summary>
        /// Inner datalink that almost every member delegates to; its own updates are mirrored onto
        /// this wrapper through DatalinkSync.
        /// </summary>
        private IDpiEnableDatalinkValue m_datalink;
        /// <summary>
        /// Owning enabled set: it supplies the peer datalinks used in SelfValidate and also acts as
        /// the Manager for set-wide Validate and CanWrite.
        /// </summary>
        private IDpiCommIoEnabledSetClass m_manager;
        /// <summary>
        /// Chooses which enabled list SelfValidate reads; it is independent of the
        /// IsToDeviceDatalink property, which asks the inner datalink.
        /// </summary>
        private bool m_isToDeviceDatalink;
        private SingleSync m_sync;

        public CommDatalinkWrapperValue(IDpiCommIoEnabledSetClass manager, IDpiEnableDatalinkValue datalink, string pathID, bool isToDeviceDatalink)
        {
            m_manager = manager;
            m_datalink = datalink;
            PathId = pathID;
            m_isToDeviceDatalink = isToDeviceDatalink;
            // Ties change notification of the inner datalink to DatalinkSync.
            m_sync = SingleSync.Create(datalink, DatalinkSync);
        }

        /// <summary>
        /// Copies the inner datalink's entry from the update set and adds it again keyed on this
        /// wrapper, keeping both the new and the previous value.
        /// </summary>
        private void DatalinkSync(Datum<uint> data, UpdatedDataSet updater)
        {
            UpdateInfo info = updater[m_datalink];
            updater.AddUpdate(this, (Datum<uint>)info.Data, (Datum<uint>)info.PreviousData);
        }

        #region IStdDriveDatalinkValue Members

        public bool IsToDeviceDatalink
        {
            get { return m_datalink.IsToDeviceDatalink; }
        }

        /// <summary>
        /// Filters in two passes: first by the inner datalink's own Validate, then by the manager's
        /// set-wide check. For example, {A:1, B:2, C:3} where the datalink rejects 2 and the
        /// manager accepts only 3 returns {C:3}.
        /// </summary>
        public Dictionary<IStdDriveParameterItem, uint> GetLegalValues()
        {
            Dictionary<IStdDriveParameterItem, uint> legalValues = m_datalink.GetLegalValues();
            // Keys are collected first and removed afterwards because a dictionary cannot be
            // changed while it is being enumerated.
            List<IStdDriveParameterItem> invalidParameters = new List<IStdDriveParameterItem>();

            foreach (KeyValuePair<IStdDriveParameterItem, uint> kvp in legalValues)
            {
                if (!m_datalink.Validate(kvp.Value).Result.IsSuccess())
                {
                    invalidParameters.Add(kvp.Key);
                }
            }

            foreach (var param in invalidParameters)
            {
                legalValues.Remove(param);
            }

            List<ValidateResponse<uint>> validate = Manager.Validate(this, legalValues.Values).ToList();
            // Matching is by value, so two parameters that share an accepted value are both kept.
            HashSet<uint> validatedValues = new HashSet<uint>(validate.Where(a => a.Result.IsSuccess()).Select(a => a.Data));

            // Despite its name, this list holds the entries that are kept; the dictionary is
            // cleared and refilled from it.
            List<KeyValuePair<IStdDriveParameterItem, uint>> removeList = legalValues.Where(kvp => validatedValues.Contains(kvp.Value)).ToList();
            legalValues.Clear();

            foreach (KeyValuePair<IStdDriveParameterItem, uint> kvp in removeList)
            {
                legalValues.Add(kvp.Key, kvp.Value);
            }

            return legalValues;
        }

        public bool TryGetParameter(uint value, out IStdDriveParameterItem parameter)
        {
            return m_datalink.TryGetParameter(value, out parameter);
        }

        public bool TryGetValue(IStdDriveParameterItem parameter, out uint value)
        {
            return m_datalink.TryGetValue(parameter, out value);
        }

        #endregion

        #region IDataLinkValue Members

        public ValidateResponse<uint> TryGetValue(string valueString)
        {
            return m_datalink.TryGetValue(valueString);
        }

        public IWritable<uint> WriteSource
        {
            get { return m_datalink.WriteSource; }
        }

        #endregion

        /// <summary>
        /// Passes the inner datalink the enabled datalinks in the same direction. Wrappers are
        /// replaced by their inner datalinks, and other items are passed unchanged.
        /// </summary>
        private ValidateResponse<uint> SelfValidate(uint value)
        {
            IEnumerable<IStdDriveDatalinkValue> enabledDatalinks;

            if (m_isToDeviceDatalink)
            {
                enabledDatalinks = m_manager.EnabledToDeviceDatalinks;
            }
            else
            {
                enabledDatalinks = m_manager.EnabledToNetworkDatalinks;
            }

            List<IStdDriveDatalinkValue> converted = new List<IStdDriveDatalinkValue>();

            foreach (var item in enabledDatalinks)
            {
                CommDatalinkWrapperValue wrapper = item as CommDatalinkWrapperValue;

                if (wrapper.IsNotNull())
                {
                    converted.Add(wrapper.m_datalink);
                }
                else
                {
                    converted.Add(item);
                }
            }
            // value passed in could only be the from the enabled items
            return m_datalink.Validate(value, converted);
        }
        
        #region IChangingData Members
        
        public ValidateResponse<uint> Validate(uint value)
        {
            // self validates based on superset of parameters
            // and remaining parameters are validated by the encompasing set
            // if all pass, then report success
            ValidateResponse<uint> selfValidated = SelfValidate(value);

            if (!selfValidated.Result.IsSuccess())
            {
                return selfValidated;
            }

            // will put an explicit error into the collection if failed
            // so no need to check the result of the call
            Manager.Validate(this, selfValidated);

            return selfValidated;
        }

        public Result CanWrite
        {
            get 
            {
                // The inner datalink's refusal takes priority, and the manager is asked only when
                // that check succeeds.
                Result result = m_datalink.CanWrite;

                if (!result.IsSuccess())
                {
                    return result;
                }

                return Manager.CanWrite(this);
            }
        }
        
        public Datum<uint> Data
        {
            get { return m_datalink.Data; }
        }
        
        public Datum<uint> GetData(uint value, DateTime utcTimeStamp)
        {
            return m_datalink.GetData(value, utcTimeStamp);
        }

        public Datum<uint> Default
        {
            get { return m_datalink.Default; }
        }

        public IDataManager Manager
        {
            get
            {
                return m_manager;
            }
        }
        
        public string Description
        {
            get
            {
                return m_datalink.Description;
            }
        }

        public bool IsSupported
        {
            get { return m_datalink.IsSupported; }
        }
        
        #endregion

        #region IChangingData Members

        Datum IChangingData.Data
        {
            get { return m_datalink.Data; }
        }
        
        public Core.IReadable ReadSource
        {
            get { return m_datalink.ReadSource; }
        }

        public string PathId
        {
            get;
            private set;
        }

        public bool SetData(Datum data, UpdatedDataSet updater)
        {
            return m_datalink.SetData(data, updater);
        }
        
        #endregion

        #region ISyncRoot Members

        public object SyncRoot
        {
            get { return m_datalink.SyncRoot; }
        }
        #endregion

        #region ITrendData Members

        public DatumVariantType DataUsage
        {
            get { return m_datalink.DataUsage; }
        }

        public Datum Minimum 
        {
            get { return m_datalink.Minimum; }
        }

        public Datum Maximum
        {
            get { return m_datalink.Maximum; }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            return m_datalink.TryGetData(trendValue, utcTimeStamp, out data);
        }
        #endregion
    }
}
