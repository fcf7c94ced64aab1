/*
 * Takes a full online read of a diagnostic and spreads its fields over the owning item's separate
 * data items. The record itself is stored as a plain datum with empty text. SetData then, under
 * the owner's ItemSyncRoot, writes the name, units and scaling factors, then the default, maximum
 * and minimum in both internal and scaled form, and finally the internal value. Each field is
 * built with its target's own GetData at the read's timestamp before it is set.
 */
namespace LORLEVEX.Model.DPI.Diagnostics
{
    using System;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;

    internal class DpiDiagnosticReadFullValue : BasicChangingData<DpiDiagnosticOnlineFull, IDpiDiagnosticsClass>, 
                                                IDpiDiagnosticOnlineReadFull
    {
        private IDpiDiagnosticItem m_owner;
        private string m_description;

        public IDpiDiagnosticItem ParameterItem
        {
            get { return this.m_owner; }
        }
        public DpiDiagnosticReadFullValue(IDpiDiagnosticItem owner, string pathID, string description) :
            base(owner.Manager, pathID)
        {
            this.m_owner = owner;
            this.m_description = description;
        }

        /// <summary>
        /// No formatting is done here: the text is always empty and the value is stored as given.
        /// </summary>
        public override Datum<DpiDiagnosticOnlineFull> GetData(DpiDiagnosticOnlineFull value, DateTime utcTimeStamp)
        {
            return new Datum<DpiDiagnosticOnlineFull>(value, String.Empty, utcTimeStamp);
        }
        public override string Description
        {
            get { return this.m_description; }
        }
        public override Datum<DpiDiagnosticOnlineFull> Default
        {
            // A fresh empty record is built on every access rather than stored.
            get { return this.GetData(new DpiDiagnosticOnlineFull(), DateTime.MinValue); }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The cast throws InvalidCastException if data does not carry a
            // DpiDiagnosticOnlineFull.
            DpiDiagnosticOnlineFull parameterData = ((Datum<DpiDiagnosticOnlineFull>)data).Value;
            DateTime utcTimestamp = data.UtcTimeStamp;
            
            // Holding the owner's ItemSyncRoot across all the writes means other code taking the
            // same lock never sees the item's fields half updated.
            lock (m_owner.ItemSyncRoot)
            {
                bool onlineChanged = base.SetData(data, updater);

                // Each sibling item converts its raw field through its own GetData, using the
                // read's timestamp, before its SetData runs.
                this.ParameterItem.Name.SetData(this.ParameterItem.Name.GetData(parameterData.DiagnosticName, utcTimestamp), updater);
                this.ParameterItem.Units.SetData(this.ParameterItem.Units.GetData(parameterData.Units, utcTimestamp), updater);
                this.ParameterItem.Base.SetData(this.ParameterItem.Base.GetData(parameterData.Base, utcTimestamp), updater);
                this.ParameterItem.Divisor.SetData(this.ParameterItem.Divisor.GetData(parameterData.Divisor, utcTimestamp), updater);
                this.ParameterItem.Multiplier.SetData(this.ParameterItem.Multiplier.GetData(parameterData.Multiplier, utcTimestamp), updater);
                this.ParameterItem.Offset.SetData(this.ParameterItem.Offset.GetData(parameterData.Offset, utcTimestamp), updater);

                Datum<DpiParameterData> defaultData;
                Datum<DpiParameterData> scaledData;
                DpiParameterDescriptor descriptor = (DpiParameterDescriptor)this.ParameterItem.Descriptor;

                // Each bound is parsed against the item's descriptor, stored as internal data, and
                // converted to scaled with the matching MMDVType; the defaultData variable is
                // reused for maximum and minimum.
                defaultData = this.ParameterItem.DefaultInternalData.GetData(DpiParameterData.Create(parameterData.Default, descriptor), utcTimestamp);
                scaledData = this.ParameterItem.ConvertInternalToScaled(defaultData, MMDVType.Default);
                this.ParameterItem.DefaultInternalData.SetData(defaultData, updater);
                this.ParameterItem.DefaultScaledData.SetData(scaledData, updater);

                defaultData = this.ParameterItem.MaximumInternalData.GetData(DpiParameterData.Create(parameterData.Maximum, descriptor), utcTimestamp);
                scaledData = this.ParameterItem.ConvertInternalToScaled(defaultData, MMDVType.Maximum);
                this.ParameterItem.MaximumInternalData.SetData(defaultData, updater);
                this.ParameterItem.MaximumScaledData.SetData(scaledData, updater);

                defaultData = this.ParameterItem.MinimumInternalData.GetData(DpiParameterData.Create(parameterData.Minimum, descriptor), utcTimestamp);
                scaledData = this.ParameterItem.ConvertInternalToScaled(defaultData, MMDVType.Minimum);
                this.ParameterItem.MinimumInternalData.SetData(defaultData, updater);
                this.ParameterItem.MinimumScaledData.SetData(scaledData, updater);

                // The live value is written last, after the scaling factors and bounds are in
                // place.
                defaultData = this.ParameterItem.InternalValue.GetData(DpiParameterData.Create(parameterData.DiagnosticValue, descriptor), utcTimestamp);
                this.m_owner.InternalValue.SetData(defaultData, updater);

                // Only the record's own change is reported; changes to the sibling items are not
                // folded into the result.
                return onlineChanged;
            }
        }

        IDpiBasicParameterItem IDpiBasicParameterItemValue.ParameterItem
        {
            get { return this.ParameterItem; }
        }

        IDpiBasicParametersClass IDpiBasicParameterItemValue.Manager
        {
            get { return this.Manager; }
        }
    }
}
