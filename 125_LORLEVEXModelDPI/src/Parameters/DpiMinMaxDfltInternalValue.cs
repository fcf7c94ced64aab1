/*
 * Holds one of a parameter's minimum, maximum or default values, selected by MMDVType, as changing
 * DpiParameterData. Formatting is delegated to the owning item's GetFullInternalData. Alongside
 * the live data it keeps offline copies: the constructed value, an optional rating value and an
 * active value. OfflineDefault decides which stored default applies by consulting a referenced
 * parameter or the link source, and otherwise falls back to the rating or constructed offline
 * data. Writes lock the manager and are propagated through it unless suppressed.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.DPI.Parameters
{
    internal class DpiMinMaxDfltInternalValue : BasicChangingData<DpiParameterData, IDpiParametersClass>,
                                                IDpiParameterMMDInternalValue, IDpiParameterValuePropagate
    {
        #region Constructors and Helpers
        IDpiParameterItem m_owner;
        MMDVType m_mmdType;
        string m_description;

        public IDpiParameterItem ParameterItem { [DebuggerStepThrough] get { return m_owner; } }
        IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem { [DebuggerStepThrough] get { return m_owner; } }

        public Datum<DpiParameterData> OfflineData { get; private set; }
        public Datum<DpiParameterData> OfflineRatingData { get; set; }
        /// <summary>
        /// For the Default type with CurrentValueIsDefault, the owner is the first candidate. If
        /// the owner's link default is non-zero, the referenced instance replaces it. A candidate
        /// equal to the owner is dropped. For example, with the link default 0 the owner is
        /// dropped, and the result is OfflineRatingData if set, else OfflineData.
        /// </summary>
        public Datum<DpiParameterData> OfflineDefault
        {
            get
            {
                // first get the default parameter, or if this is only rating value and this parameter doesn't have default parameter - the parameter on which this is rated.
                IDpiParameterItem defautlInternalOwner = null;
                if (this.m_mmdType == MMDVType.Default && this.ParameterItem.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.CurrentValueIsDefault))
                {
                    defautlInternalOwner = this.ParameterItem;
                }
                else if (RefParameterInstance != 0)
                {
                    // If the referenced instance is missing from the table, the candidate stays
                    // null and the fallbacks apply.
                    Manager.Items.TryGetValue(RefParameterInstance, out defautlInternalOwner);
                }

                // second get the default parameter of the link source - if this is the default, and there is a link NOT from 0.
                if (m_mmdType == MMDVType.Default && this.ParameterItem.RefEquals(defautlInternalOwner) && this.ParameterItem.Link.Default.Value != 0)
                {
                    Manager.Items.TryGetValue(RefParameterInstance, out defautlInternalOwner);
                }

                // Guarantees the owner's own internal data is never consulted for its default.
                if (defautlInternalOwner.RefEquals(ParameterItem))
                    defautlInternalOwner = null;

                // third, just take the given defaults.
                if (defautlInternalOwner.IsNotNull())
                {
                    switch (m_mmdType)
                    {
                        case MMDVType.Default:
                            return defautlInternalOwner.DefaultInternalData.OfflineDefault;
                        case MMDVType.Minimum:
                            return defautlInternalOwner.MinimumInternalData.OfflineDefault;
                        case MMDVType.Maximum:
                        // Maximum shares the default branch, so any value other than Default or
                        // Minimum reads the maximum.
                        default:
                            return defautlInternalOwner.MaximumInternalData.OfflineDefault;
                    }
                }
                else if (OfflineRatingData.IsNotNull())
                {
                    return OfflineRatingData;
                }
                else
                {
                    return OfflineData;
                }
            }
        }
        public Datum<DpiParameterData> OfflineActiveData { get; set; }
        public UInt16 RefParameterInstance { get; private set; }
        public MMDVType MMDType { [DebuggerStepThrough]get { return m_mmdType; } }

        public DpiMinMaxDfltInternalValue(IDpiParameterItem owner, MMDVType mmdType, string pathID, string description, DpiParameterData defaultValue, UInt16 parInstance)
            : base(owner.Manager, pathID)
        {
            this.m_owner = owner;

            m_description = description;
            m_mmdType = mmdType;
            // The data type is fixed from the constructor's default value.
            DataUsage = defaultValue.DataUsage;

            RefParameterInstance = parInstance;

            Datum<DpiParameterData> data = GetData(defaultValue, DateTime.MinValue);
            OfflineData = data;
            // Both offline copies start as the same formatted datum. OfflineRatingData stays null
            // until set.
            OfflineActiveData = data;
        }
        #endregion

        public override Datum<DpiParameterData> GetData(DpiParameterData value, DateTime utcTimeStamp)
        {
            return ((IDpiBasicParameterItem)m_owner).GetFullInternalData(value, m_mmdType, utcTimeStamp);
        }
        public override string Description { [DebuggerStepThrough]get { return m_description; } }
        public override Datum<DpiParameterData> Default { get { return this.OfflineDefault; } }
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            return SetData(data, updater, true);
        }

        /// <summary>
        /// Holds the manager's lock across the base write and propagation. Passing false records
        /// the change without notifying the manager.
        /// </summary>
        public bool SetData(Datum data, UpdatedDataSet updater, bool propagate)
        {
            lock (Manager.SyncRoot)
            {
                bool rtn = base.SetData(data, updater);
                if (propagate)
                {
                    Manager.PropagateUpdate(this, rtn, updater);
                }
                return rtn;
            }
        }

        public DatumVariantType DataUsage { get; private set; }
        /// <summary>
        /// Limits come from the range of the current value's data type, not from the parameter's
        /// configured limits.
        /// </summary>
        public Datum Minimum { get { return GetData(base.Data.Value.GetMinimumForDataType(), DateTime.MinValue); } }
        public Datum Maximum { get { return GetData(base.Data.Value.GetMaximumForDataType(), DateTime.MinValue); } }
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The trend value is narrowed to 32 bits and rebuilt according to the owner's
            // descriptor before formatting.
            DpiParameterData val = DpiParameterData.Create((UInt32)trendValue.UInt_64, this.m_owner.Descriptor);
            data = GetData(val, utcTimeStamp);
            return Result.GetSuccessResult();
        }
        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager { [DebuggerStepThrough] get { return base.Manager; } }
    }
}
