/*
 * Represents a parameter's link, which is the instance number of another parameter to take a value
 * from, where 0 means no link. Values are displayed as "number - name" by looking the target up in
 * the manager's item table. Text input is accepted either as a number or as a parameter name.
 * Validation rejects targets that do not exist, targets flagged NotALinkSource, and any link that
 * would close a cycle in the chain of links. Writes go through the base SetData under the
 * manager's lock and are then propagated by the manager unless the caller suppresses it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.CommIo;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    using Resources = Properties.Resources;

    public struct LinkDefault
    {
        public ushort Value { get; set; }
        public ushort Default { get; set; }
    }

    internal class DpiLinkValue : BasicChangingData<UInt16, IDpiParametersClass>, IDpiLinkValue, IDpiParameterValuePropagate
    {
        #region Properties
        private IDpiParameterItem m_owner;
        private String m_description;
        /// <summary>
        /// Stored as a formatted datum so its display text can be rebuilt by ReloadLanguageData.
        /// </summary>
        private Datum<ushort> m_defaultLink;

        public IDpiParameterItem ParameterItem { [DebuggerStepThrough] get { return m_owner; } }
        IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem { [DebuggerStepThrough] get { return m_owner; } }
        #endregion

        #region Constructors and Re-init
        public DpiLinkValue(IDpiParameterItem owner, string pathID, String description, UInt16 defaultLink)
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
            // The default is formatted with DateTime.MinValue as its timestamp, so it never looks
            // newer than real data.
            m_defaultLink = GetData(defaultLink, DateTime.MinValue);
        }

        /// <summary>
        /// Rebuilds the display text of the default and the current data under SyncRoot, keeping
        /// their values and the current timestamp. This lets the target names shown beside link
        /// numbers follow the current culture and name data.
        /// </summary>
        public void ReloadLanguageData()
        {
            lock (SyncRoot)
            {
                m_defaultLink = GetData(m_defaultLink.Value, DateTime.MinValue);
                Data = GetData(Data.Value, Data.UtcTimeStamp);
            }
        }
        #endregion

        #region Get Data

        /// <summary>
        /// Appends the target's name only when an item with that instance exists and its offline
        /// name datum is non-null. For example, value 42 whose item is named "Speed Ref" yields "42
        /// - Speed Ref", while a value with no matching item yields just "42".
        /// </summary>
        public override Datum<UInt16> GetData(UInt16 value, DateTime utcTimeStamp)
        {
            String valueStr = value.ToString(CultureInfo.CurrentCulture);
            IDpiParameterItem item;
            if (m_owner.Manager.Items.TryGetValue(value, out item) && ((Datum)item.Name.OfflineValue).IsNotNull())
            {
                valueStr = value.ToString(CultureInfo.CurrentCulture) + " - " + item.Name.OfflineValue.String;
            }
            return new Datum<UInt16>(value, valueStr, value, utcTimeStamp);
        }
        #endregion

        #region Write Stuff
        public override string Description { [DebuggerStepThrough] get { return m_description; } }
        public override Datum<UInt16> Default { [DebuggerStepThrough] get { return m_defaultLink; } }

        /// <summary>
        /// A null input is treated as empty text and any other input is trimmed. A numeric parse is
        /// tried first, so text that parses as a number is never matched as a name. Values above
        /// 65535 fail that parse and fall through to the name search.
        /// </summary>
        public ValidateResponse<UInt16> TryGetValue(string valueString)
        {
            if (valueString == null)
            {
                valueString = String.Empty;
            }
            else
            {
                valueString = valueString.Trim();
            }

            UInt16 rtn;
            if (UInt16.TryParse(valueString, out rtn))
            {
                return new ValidateResponse<UInt16>(rtn, Result.GetSuccessResult());
            }
            else
            {
                foreach (IDpiParameterItem item in m_owner.Manager.Items.Values)
                {
                    // Names compare case-insensitively, and the first match in the item table's
                    // enumeration order wins.
                    if (((Datum)item.Name.OfflineValue).IsNotNull() && String.Equals(item.Name.OfflineValue.Value, valueString, StringComparison.OrdinalIgnoreCase))
                    {
                        return new ValidateResponse<UInt16>(item.Instance, Result.GetSuccessResult());
                    }
                }
                Result message
                    = new Result("DpiLinkValue.TryParse - string isn't a number, nor a parameter name.", Resources.UnableToParse, String.Format(CultureInfo.CurrentCulture, Resources.UnableToParseLink_Message, valueString));
                // On failure the response carries 0 together with the error result.
                return new ValidateResponse<UInt16>(0, message);
            }
        }

        public IWritable<UInt16> WriteSource { get; set; }
        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            return SetData(data, updater, true);
        }

        /// <summary>
        /// Holds the manager's lock for the whole write so the change and its propagation are seen
        /// together.
        /// </summary>
        public bool SetData(Datum data, UpdatedDataSet updater, bool propagate)
        {
            lock (m_owner.Manager.SyncRoot)
            {
                bool rtn = base.SetData(data, updater);

                // Reads the previous value from the updater's entry for this object after
                // base.SetData. A change between 0 and non-zero, such as 0 to 15, sets
                // RefreshCanWrite. A change such as 15 to 20 does not.
                bool wasNoLink = ((Datum<UInt16>)updater[this].PreviousData).Value == 0;
                bool isNoLink = ((Datum<UInt16>)data).Value == 0;

                if (wasNoLink != isNoLink)
                {
                    updater.RefreshCanWrite = true;
                }
                if (propagate)
                {
                    Manager.PropagateUpdate(this, rtn, updater);
                }
                return rtn;
            }
        }

        public ValidateResponse<UInt16> Validate(UInt16 value)
        {
            if (value == 0)     // a NoLink value is always allowed.
            {
                return Manager.Validate(this, value);
            }

            // Only a non-zero target reaches the existence, source-flag and cycle checks.
            IDpiParameterItem valParameter;
            if (!m_owner.Manager.Items.TryGetValue(value, out valParameter))
            {
                Result message
                    = new Result("desired parameter to link to doesn't exist.", this.InvalidValueHeader(), String.Format(CultureInfo.CurrentCulture, Resources.IllegalLink_Message, value));
                return new ValidateResponse<UInt16>(value, message);
            }

            if (valParameter.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSource))
            {
                Result message
                                    = new Result("desired parameter does not support being a link source.", this.InvalidValueHeader(), String.Format(CultureInfo.CurrentCulture, Resources.ParNotLinkSource_Message, value, valParameter.Name));
                return new ValidateResponse<UInt16>(value, message);
            }

            // Tree checking
            lock (m_owner.Manager.SyncRoot)
            {

                // The set is seeded with the owner's own instance, so any chain that leads back to
                // it counts as a cycle.
                HashSet<UInt16> checkingSet = new HashSet<ushort>();
                checkingSet.Add(this.m_owner.Instance);
                // Follows each item's current link until reaching an instance not in the table.
                // For example, if the owner is 10, the requested value is 20, item 20 links to 30
                // and item 30 links to 10, the set grows to {10, 20, 30} and adding 10 fails.
                for (ushort valCheck = value; ParameterItem.Manager.Items.TryGetValue(valCheck, out valParameter); valCheck = valParameter.Link.Data.Value)
                {
                    if (!checkingSet.Add(valCheck))
                    {
                        // already there cycle created.
                        Result message = new Result("cannot cause a cycle of links", this.InvalidValueHeader(),
                            String.Format(CultureInfo.CurrentCulture, Resources.LinkCycle, value));
                        return new ValidateResponse<UInt16>(value, message);
                    }
                }
            }
            // After the structural checks pass, the manager applies its own validation.
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                // An unsupported link fails before the manager is asked.
                if (!IsSupported)
                    return new Result("link not supported on this parameter", this.InvalidValueHeader(), String.Format(CultureInfo.CurrentCulture, Resources.ParNotLinkSink_Message, ParameterItem.Instance));
                return Manager.CanWrite(this);
            }
        }
        #endregion

        /// <summary>
        /// Links need both manager-wide link support and an owner not flagged NotALinkSink before
        /// the base check applies.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                if (!this.m_owner.Manager.IsLinksSupported)
                    return false;
                if (this.m_owner.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSink))
                    return false;

                return base.IsSupported;
            }
        }

        /// <summary>
        /// Trend values are stored as 64-bit unsigned values; TryGetData narrows them back to 16
        /// bits.
        /// </summary>
        public DatumVariantType DataUsage { get { return DatumVariantType.UInt_64; } }
        public Datum Minimum { get { return GetData(0, DateTime.MinValue); } }
        /// <summary>
        /// Uses the last key of the manager's item key collection, or 0 when there are no items.
        /// </summary>
        public Datum Maximum
        {
            get
            {
                ushort max = 0;
                if (this.Manager.Items.Count > 0)
                    max = this.Manager.Items.Keys[this.Manager.Items.Keys.Count - 1];
                return GetData(max, DateTime.MinValue);
            }
        }
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData((UInt16)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        public ICollection<IStdDriveParameterItem> GetAllAvailableLinks()
        {
            IDpiHostIoClass hostIo;
            // The host IO lookup may leave hostIo null, in which case all data-link checks are
            // skipped.
            ParameterItem.Manager.Owner.Data.TryGetValue(out hostIo);

            List<IStdDriveParameterItem> allParameters = new List<IStdDriveParameterItem>();
            // A candidate matches when its type is Single exactly when this parameter's type is
            // Single.
            bool isInt = this.ParameterItem.Descriptor.ParameterType() == DpiParameterType.Single;
            bool isDataLink = false;
            if (hostIo.IsNotNull())
            {
                isDataLink = hostIo.DatalinkParameters.Contains(this.ParameterItem);
            }
            foreach (IDpiParameterItem par in this.Manager.Items.Values)
            {
                bool thisParInt = par.Descriptor.ParameterType() == DpiParameterType.Single;
                if (!par.Descriptor.HasFlag(DpiParameterDescriptor.NotALinkSource)  // parameter isn't marked as NoLinkSink...
                    && par != this.ParameterItem                                    // ... it isn't this parameter...
                    )
                {
                    // If this parameter is a data-link parameter, every type is accepted.
                    // Otherwise a mismatched candidate is accepted only when it is itself a
                    // data-link parameter.
                    if ((thisParInt == isInt) | isDataLink)                         // ... and it is either of the same type, or this is a data link parameter.
                    {
                        allParameters.Add(par);
                    }
                    else if (hostIo.IsNotNull() && hostIo.DatalinkParameters.Contains(par))           // ... or that parameter supports DataLinks.
                    {
                        allParameters.Add(par);
                    }
                }
            }
            // we still have to go through each of them now in order to make sure that settting this value indeed won't cause any cicles or such.

            List<UInt16> values = allParameters.Select(a => a.Instance).ToList();
            // Batch validation returns results in the same order as the values list, so index i
            // refers to the same candidate in both lists.
            List<ValidateResponse<ushort>> results = Manager.Validate(this, values);
            List<IStdDriveParameterItem> finalRtn = new List<IStdDriveParameterItem>();

            for (int i = 0; i < values.Count; i++)
                if (results[i].Result.IsSuccess())
                    finalRtn.Add(allParameters[i]);

            return finalRtn;
        }

        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager { [DebuggerStepThrough] get { return base.Manager; } }
    }
}
