namespace LORLEVEX.Model.DPI.StatusEvent
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using SD = LORLEVEX.Model.StdDrive;
    using Properties = LORLEVEX.Model.DPI.Properties;
    using LORLEVEX.Utilities;
    using LORLEVEX.Model.Core;

    /// <summary>
    /// One queue slot of an event item; the value is an event code plus its text.
    /// </summary>
    internal class DpiEventEntryValue :
        BasicChangingData<EventInfo, IDpiStatusEventClass>,
        IDpiEventEntryValue
    {
        /// <summary>
        /// queueIndex is the slot number shown in the description and is kept as given.
        /// </summary>
        public DpiEventEntryValue(IDpiStatusEventItem owner, UInt16 queueIndex, String path)
            : base(owner.Manager, path)
        {
            Owner = owner;
            Index = queueIndex;
        }

        public override Datum<EventInfo> Default
        {
            get
            {
                // 1) Event code should never be < 4000; 0 is invalid and should be "indefinite" on span.
                //
                // Example of 0 default from IUXML: <bargrph name="Event Code" minr="0x0000" maxr="0x0000" type="ui2"></bargrph>
                //
                // 2) Text: Use Event table with 0 for default text. This is followed by Live data update that gets updated when the
                //    property frame spins and gets a true Event value.
                //
                String text = EventQueueDataDpiAdapter.TryGetString(this, 0);

                return this.GetData(new EventInfo(0, text, EventSeverity.Informative, new LORLEVEX.Model.DPI.Time.TimerData(), new System.Collections.Generic.List<System.Tuple<ushort, uint>>()));
            }
        }

        public override String Description
        {
            get
            {
                return String.Format(CultureInfo.CurrentCulture, Properties.Resources.Desc_StatusEvent_EventEntry,
                    Owner.Name, Index);
            }
        }

        public IDpiStatusEventItem Owner
        { get; private set; }

        public UInt16 Index
        { get; private set; }
        
        #region Implementation of ITrendData

        public DatumVariantType DataUsage
        {   
            [System.Diagnostics.DebuggerStepThrough]
            get { return DatumVariantType.UInt_64; }
        }

        /// <summary>
        /// With DataUsage as UInt_64, the range spans 0 to 65535, the full ushort code space.
        /// </summary>
        public Datum Minimum
        {
            get
            {
                // Not possible to get a true "minimum" value since the type isn't scaled.
                //
                // 1) Same behavior as .Default
                //
                String minText = EventQueueDataDpiAdapter.TryGetString(this, 0);

                return this.GetData(new EventInfo(0, minText, EventSeverity.Informative, new LORLEVEX.Model.DPI.Time.TimerData(), new System.Collections.Generic.List<System.Tuple<ushort, uint>>()));
            }
        }

        public Datum Maximum
        {
            get
            {
                // The code is a UInt16, so 65535 is the largest code that can be shown.
                UInt16 maxValue = UInt16.MaxValue;

                // Text: Use Event table with the maximum value. This is followed by Live data update that gets updated when the
                // property frame spins and gets a true matching Event value.
                //
                String maxText = EventQueueDataDpiAdapter.TryGetString(this, maxValue);

                return this.GetData(new EventInfo(maxValue, maxText, EventSeverity.Informative, new LORLEVEX.Model.DPI.Time.TimerData(), new System.Collections.Generic.List<System.Tuple<ushort, uint>>()));
            }
        }

        /// <summary>
        /// Get (convert) the data using the IChangingData interpretation
        /// </summary>
        public override Datum<EventInfo> GetData(EventInfo value, DateTime utcTimeStamp)
        {
            return new Datum<EventInfo>(value, value.Text, value.Code, utcTimeStamp);
        }

        /// <summary>
        /// Values above 65535 are truncated by the cast, so for example 65536 becomes code 0; this
        /// always reports success.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The number passed is the actaul major value (integer)
            //
            UInt16 majorNumber = (UInt16) trendValue.UInt_64;

            // 1) Text: Use Event table with 0 for default text. This is followed by Live data update that gets updated when the
            //    property frame spins and gets a true matching Event value.
            //
            String minText = EventQueueDataDpiAdapter.TryGetString(this, majorNumber);

            data = this.GetData(new EventInfo(majorNumber, minText, EventSeverity.Informative, new LORLEVEX.Model.DPI.Time.TimerData(), new System.Collections.Generic.List<System.Tuple<ushort, uint>>()), utcTimeStamp);
            
            return Result.GetSuccessResult();
        }

        #endregion
        /// <summary>
        /// Reapplies the text after language tables arrive, keeping code, severity, time and data
        /// unchanged.
        /// </summary>
        public void SetLanguageData()
        {
            // Note: Interlock required due to use of read/modify/write cycle
            //
            lock (this.SyncRoot)
            {
                // Make sure ESL table is up-to-date. Update the existing data since live data arrived first!

                // Modify the previous data's Text component (only).
                EventInfo changeValue = this.Data.Value;

                // 1) Text: Use Event table with 0 for default text. This is followed by Live data update that gets updated when the
                //    property frame spins and gets a true matching Event value.
                //
                String text = EventQueueDataDpiAdapter.TryGetString(this, changeValue.Code);

                // The original timestamp is kept so the text refresh does not look like a new
                // sample.
                Datum<EventInfo> revisedData = this.GetData(new EventInfo(changeValue.Code, text, changeValue.Severity, changeValue.TimeStamp, changeValue.Data), this.Data.UtcTimeStamp);

                this.Data = revisedData;
            }
        }
    }
}
