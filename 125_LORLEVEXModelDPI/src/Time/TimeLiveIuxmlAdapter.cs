/*
 * Converts a TimeLiveData record to and from an XML fragment. SaveData writes an ActiveTimeZoneID
 * element when that value is set, then a CustomTimeZoneData element every time, and a TimerValues
 * list when timers exist. LoadData walks the child elements and rebuilds the record, passing work
 * to ReadTimeZoneData and ReadTimers. Every number is written with Math2.ToHexString and read back
 * with the matching Math2.ParseHex* call, so the written values must fit the parse types. Timer
 * date and time attributes are written as fixed values and never read back; only
 * ClockOptionsEnable survives the round trip.
 */
#region Using directives

using System;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System.Diagnostics;

#endregion

namespace LORLEVEX.Model.DPI.Time
{
	/// <summary>
	/// Holds no instance state; every name it uses is a constant below, so one instance can serve
	/// any number of records.
	/// </summary>
	public class TimeLiveIuxmlAdapter : IBaseIuxmlAdapter
	{
        private const string s_XmlActiveTimeZoneID = "ActiveTimeZoneID";
        private const string s_XmlCustomTimeZoneData = "CustomTimeZoneData";
        /// <summary>
        /// The zone field names are internal, so other code in the assembly can use them together
        /// with the internal ReadTimeZoneData.
        /// </summary>
        internal const string s_XmlStandardBias = "StandardBias";
        internal const string s_XmlStandardMonth = "StandardMonth";
        internal const string s_XmlStandardDayOfWeek = "StandardDayOfWeek";
        internal const string s_XmlStandardWeek = "StandardWeek";
        internal const string s_XmlStandardHour = "StandardHour";
        internal const string s_XmlStandardMinute = "StandardMinute";
        internal const string s_XmlStandardSecond = "StandardSecond";
        internal const string s_XmlDaylightBias = "DaylightBias";
        internal const string s_XmlDaylightMonth = "DaylightMonth";
        internal const string s_XmlDaylightDayOfWeek = "DaylightDayOfWeek";
        internal const string s_XmlDaylightWeek = "DaylightWeek";
        internal const string s_XmlDaylightHour = "DaylightHour";
        internal const string s_XmlDaylightMinute = "DaylightMinute";
        internal const string s_XmlDaylightSecond = "DaylightSecond";
        /// <summary>
        /// The TimerValues element holds one TimerX child per timer.
        /// </summary>
        private const string s_XmlTimers = "TimerValues";
        private const string s_XmlTimer = "TimerX";
        private const string s_XmlTimerClockOptionsEnable = "ClockOptionsEnable";
        private const string s_XmlTimerYear = "Year";
        private const string s_XmlTimerMonth = "Month";
        private const string s_XmlTimerDay = "Day";
        private const string s_XmlTimerHour = "Hour";
        private const string s_XmlTimerMinute = "Minute";
        private const string s_XmlTimerSecond = "Second";
        private const string s_XmlTimerMillisecond = "Millisecond";

        /// <summary>
        /// Reports DpiModuleData.Version1_1 as the highest data version this adapter declares it
        /// handles.
        /// </summary>
        public Version MaxSupportedVersion
        {
            [DebuggerStepThrough]
            get { return DpiModuleData.Version1_1; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            // The caller must pass a TimeLiveData; any other RecordInfo makes this cast throw
            // InvalidCastException.
            TimeLiveData data = (TimeLiveData)databaseData;

            // When ActiveTimeZoneID is null the element is left out, and LoadData then never
            // assigns the property. LoadData parses it back as a ushort.
            if (data.ActiveTimeZoneID != null)
            {
                writer.WriteElementString(s_XmlActiveTimeZoneID, Math2.ToHexString(data.ActiveTimeZoneID.Value));
            }
            // A null CustomTimeZoneData is replaced by a default DpiTimeZoneData, so this element
            // is always written. A record saved with null therefore loads back with a non-null
            // value.
            DpiTimeZoneData customData = data.CustomTimeZoneData ?? new DpiTimeZoneData();
            writer.WriteStartElement(s_XmlCustomTimeZoneData);
            // The attributes are written in a different order from the one ReadTimeZoneData reads
            // them in. This is harmless, because the reader looks each attribute up by name.
            writer.WriteAttributeString(s_XmlDaylightSecond, Math2.ToHexString(customData.DaylightSecond));
            writer.WriteAttributeString(s_XmlDaylightMinute, Math2.ToHexString(customData.DaylightMinute));
            writer.WriteAttributeString(s_XmlDaylightHour, Math2.ToHexString(customData.DaylightHour));
            writer.WriteAttributeString(s_XmlDaylightWeek, Math2.ToHexString(customData.DaylightWeek));
            writer.WriteAttributeString(s_XmlDaylightDayOfWeek, Math2.ToHexString(customData.DaylightDayOfWeek));
            writer.WriteAttributeString(s_XmlDaylightMonth, Math2.ToHexString(customData.DaylightMonth));
            // Both Bias values are read back as short and every other field as byte, so their hex
            // text must fit those types.
            writer.WriteAttributeString(s_XmlDaylightBias, Math2.ToHexString(customData.DaylightBias));
            writer.WriteAttributeString(s_XmlStandardSecond, Math2.ToHexString(customData.StandardSecond));
            writer.WriteAttributeString(s_XmlStandardMinute, Math2.ToHexString(customData.StandardMinute));
            writer.WriteAttributeString(s_XmlStandardHour, Math2.ToHexString(customData.StandardHour));
            writer.WriteAttributeString(s_XmlStandardWeek, Math2.ToHexString(customData.StandardWeek));
            writer.WriteAttributeString(s_XmlStandardDayOfWeek, Math2.ToHexString(customData.StandardDayOfWeek));
            writer.WriteAttributeString(s_XmlStandardMonth, Math2.ToHexString(customData.StandardMonth));
            writer.WriteAttributeString(s_XmlStandardBias, Math2.ToHexString(customData.StandardBias));
            writer.WriteEndElement();//s_XmlCustomTimeZoneData
            // An empty timer list writes no TimerValues element, and a loaded record then keeps an
            // empty list.
            if (data.TimerValues.Count > 0)
            {
                writer.WriteStartElement(s_XmlTimers);
                foreach (TimeLiveTimerData timer in data.TimerValues)
                {
                    writer.WriteStartElement(s_XmlTimer);
                    // These seven date and time attributes are constants (month 1, year 1970, the
                    // rest 0) that never depend on the timer. ReadTimers ignores them.
                    writer.WriteAttributeString(s_XmlTimerMillisecond, Math2.ToHexString(0));
                    writer.WriteAttributeString(s_XmlTimerSecond, Math2.ToHexString(0));
                    writer.WriteAttributeString(s_XmlTimerMinute, Math2.ToHexString(0));
                    writer.WriteAttributeString(s_XmlTimerHour, Math2.ToHexString(0));
                    writer.WriteAttributeString(s_XmlTimerDay, Math2.ToHexString(0));
                    writer.WriteAttributeString(s_XmlTimerMonth, Math2.ToHexString(1));
                    writer.WriteAttributeString(s_XmlTimerYear, Math2.ToHexString(1970));
                    // The attribute is written only when the value is set and is not None. An
                    // explicit None therefore cannot be told apart from an unset value after
                    // loading.
                    if (timer.ClockOptionsEnable != null)
                    {
                        if (timer.ClockOptionsEnable.Value != DpiClockOptionsEnableOptions.None)
                        {
                            // The enum goes out as its int value in hex; ReadTimers parses it with
                            // ParseHexInt and casts it back.
                            writer.WriteAttributeString(s_XmlTimerClockOptionsEnable, Math2.ToHexString((int)timer.ClockOptionsEnable.Value));
                        }
                    }
                    writer.WriteEndElement();                    
                }
                writer.WriteEndElement();
            }
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            TimeLiveData data = new TimeLiveData();
            // Enumerating ChildNodes positions the reader on each child in turn, and the switch
            // tests that current element's name. Elements with unknown names match no case and are
            // skipped.
            foreach (string nodeName in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlActiveTimeZoneID:
                        // The element's text content is parsed as hex into a ushort.
                        data.ActiveTimeZoneID = Math2.ParseHexUShort(reader.ReadElementContentAsString());
                        break;

                    case s_XmlCustomTimeZoneData:
                        // Only the element's attributes are read here; any child content is not
                        // examined.
                        data.CustomTimeZoneData = ReadTimeZoneData(reader);
                        break;

                    case s_XmlTimers:
                        ReadTimers(reader, data);                        
                        break;
                }
            }
            return data;
        }

        /// <summary>
        /// Appends one TimeLiveTimerData per TimerX child, in document order, to the record's
        /// existing list. Other child elements are ignored, so two TimerValues elements would add
        /// their timers together.
        /// </summary>
        private void ReadTimers(XmlReaderEx reader, TimeLiveData data)  
        {
            TimeLiveTimerData timer;
            foreach (string timerNode in reader.ChildNodes)
            {
                if (reader.Name == s_XmlTimer)
                {
                    timer = new TimeLiveTimerData();
                    // MoveToAttribute returns false when the attribute is missing, which leaves
                    // ClockOptionsEnable as a new TimeLiveTimerData sets it.
                    if (reader.MoveToAttribute(s_XmlTimerClockOptionsEnable))
                    {
                        timer.ClockOptionsEnable = (DpiClockOptionsEnableOptions)Math2.ParseHexInt(reader.Value);
                    }
                    data.TimerValues.Add(timer);
                }
            }
        }

        /// <summary>
        /// Reads the fourteen zone fields from attributes on the current element. Each attribute is
        /// optional and a missing one yields 0. For example, an element with only StandardMonth
        /// passes that month and thirteen zeros to the constructor.
        /// </summary>
        internal static DpiTimeZoneData ReadTimeZoneData(XmlReaderEx reader)
        {
            short standardBias = 0;
            byte standardMonth = 0;
            byte standardDayOfWeek = 0;
            byte standardWeek = 0;
            byte standardHour = 0;
            byte standardMinute = 0;
            byte standardSecond = 0;
            short daylightBias = 0;
            byte daylightMonth = 0;
            byte daylightDayOfWeek = 0;
            byte daylightWeek = 0;
            byte daylightHour = 0;
            byte daylightMinute = 0;
            byte daylightSecond = 0;
            // Each lookup is by name, so the order of the attributes in the XML does not matter.
            if (reader.MoveToAttribute(s_XmlStandardBias))
            {
                standardBias = Math2.ParseHexShort(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlStandardMonth))
            {
                standardMonth = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlStandardDayOfWeek))
            {
                standardDayOfWeek = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlStandardWeek))
            {
                standardWeek = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlStandardHour))
            {
                standardHour = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlStandardMinute))
            {
                standardMinute = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlStandardSecond))
            {
                standardSecond = Math2.ParseHexByte(reader.Value);
            }
            // The daylight fields are read in the same order as the standard ones, each defaulting
            // to 0 when absent.
            if (reader.MoveToAttribute(s_XmlDaylightBias))
            {
                daylightBias = Math2.ParseHexShort(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlDaylightMonth))
            {
                daylightMonth = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlDaylightDayOfWeek))
            {
                daylightDayOfWeek = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlDaylightWeek))
            {
                daylightWeek = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlDaylightHour))
            {
                daylightHour = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlDaylightMinute))
            {
                daylightMinute = Math2.ParseHexByte(reader.Value);
            }
            if (reader.MoveToAttribute(s_XmlDaylightSecond))
            {
                daylightSecond = Math2.ParseHexByte(reader.Value);
            }
            // Every field of the same type is interchangeable here, so the arguments must follow
            // the constructor's order: all standard fields, then all daylight fields. Swapping two
            // would still compile and quietly mix up the values.
            return new DpiTimeZoneData(standardBias, standardMonth, standardDayOfWeek, standardWeek, standardHour, standardMinute, standardSecond, daylightBias, daylightMonth, daylightDayOfWeek, daylightWeek, daylightHour, daylightMinute, daylightSecond);
        }
            
    }
}
