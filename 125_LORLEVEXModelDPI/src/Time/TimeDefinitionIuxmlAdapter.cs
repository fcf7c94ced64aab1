/*
 * Converts time definition records to and from XML. SaveData writes the timer list, the time zone
 * list, a fixed active time zone index element and an optional first device-specific timer number,
 * with numbers as hex strings. LoadData goes through the child elements by name and hands the two
 * list elements to ReadTimeZones and ReadTimers, which rebuild the lists one item at a time.
 * Per-zone time zone data is written only for records at version 1.1 or later. When loading, that
 * data is parsed by TimeLiveIuxmlAdapter.ReadTimeZoneData.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.Core.Properties;
using LORLEVEX.Utilities;

using Math = System.Math;

#pragma warning disable 1591


namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// Definition-record XML adapter for the time class; a record passes through CreateEmptyData or
    /// LoadData and then SetData.
    /// </summary>
    public class TimeDefinitionIuxmlAdapter :
        IDefinitionIuxmlAdapter
    {
        /// <summary>
        /// Element and attribute names shared by SaveData and the readers; changing one changes the
        /// stored format, and files saved earlier would then no longer match on load.
        /// </summary>
        const string s_XmlTimeZones = "TimeZones";
        const string s_XmlTimeZone = "Zone";
        const string s_XmlTimeZoneID = "ID";

        const string s_XmlFirstDeviceSpecificTimer = "FirstDeviceSpecificTimer";

        const string s_XmlTimers = "Timers";
        const string s_XmlTimer = "Timer";
        const string s_XmlTimerType = "Type";
        const string s_XmlTimerClockOptions = "ClockOptions";

        /// <summary>
        /// SaveData writes this element, but LoadData has no case for it, so it is skipped when
        /// loading.
        /// </summary>
        const string s_XmlActiveTimeZoneListIndex = "ActiveTimeZoneListIndex";
        const string s_XmlActiveTimeZoneListIndexID = "ID";

        const string s_XmlTimeZoneData = "TimeZoneData";

        /// <summary>
        /// Gives a new, empty TimeDefinitionData; LoadData builds its result the same way before
        /// filling it.
        /// </summary>
        public RecordInfo CreateEmptyData()
        {
            return new TimeDefinitionData();
        }

        /// <summary>
        /// Both casts are direct, so a target that is not an IDpiTimeClass, or a record that is not
        /// TimeDefinitionData, throws InvalidCastException.
        /// </summary>
        public void SetData(
            RecordInfo databaseData,
            IDataManager target)
        {
            ((IDpiTimeClass)target).DefinitionData =
                (TimeDefinitionData)databaseData;
        }

        /// <summary>
        /// Version 1.1 is the level at which SaveData starts writing the per-zone TimeZoneData
        /// element.
        /// </summary>
        public Version MaxSupportedVersion
        {
            [DebuggerStepThrough]
            get { return DpiModuleData.Version1_1; }
        }

        /// <summary>
        /// Writes in this order: Timers, TimeZones, ActiveTimeZoneListIndex,
        /// FirstDeviceSpecificTimer. Reading matches elements by name, so this order is not
        /// required when loading.
        /// </summary>
        public void SaveData(
            RecordInfo databaseData,
            XmlWriter writer)
        {
            var data = (TimeDefinitionData)databaseData;
            // An empty list writes no element at all, so LoadData leaves the list exactly as
            // TimeDefinitionData created it.
            if (data.Timers.Count > 0)
            {
                writer.WriteStartElement(s_XmlTimers);
                foreach (var timer in data.Timers)
                {
                    writer.WriteStartElement(s_XmlTimer);
                    // The enum is narrowed to ushort before hex formatting, which matches the
                    // ParseHexUShort used in ReadTimers.
                    writer.WriteAttributeString(
                        s_XmlTimerType,
                        ((ushort)timer.Type).ToHexString());
                    // A None value writes no attribute, so on load the timer keeps whatever
                    // ClockOptions a new TimeDefinitionTimerData has.
                    if (timer.ClockOptions != DpiClockOptions.None)
                    {
                        writer.WriteAttributeString(
                            s_XmlTimerClockOptions,
                            ((int)timer.ClockOptions).ToHexString());
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (data.TimeZones.Count > 0)
            {
                writer.WriteStartElement(s_XmlTimeZones);
                foreach (var timeZone in data.TimeZones)
                {
                    writer.WriteStartElement(s_XmlTimeZone);
                    writer.WriteAttributeString(
                        s_XmlTimeZoneID,
                        timeZone.ID.ToHexString());

                    // The version of the record, not MaxSupportedVersion, decides this. A 1.0
                    // record drops its zone data here even when the data is present.
                    if (databaseData.Version >= DpiModuleData.Version1_1)
                    {
                        if (timeZone.TimeZoneData.IsNotNull())
                        {
                            writer.WriteStartElement(s_XmlTimeZoneData);

                            // Safe to read Value only because the IsNotNull check above returned
                            // true.
                            var tzData = timeZone.TimeZoneData.Value;

                            // Attribute names come from nameof, so renaming a property of the zone
                            // data also renames its attribute in the written XML.
                            writer.WriteAttributeString(nameof(tzData.DaylightSecond), tzData.DaylightSecond.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.DaylightMinute), tzData.DaylightMinute.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.DaylightHour), tzData.DaylightHour.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.DaylightWeek), tzData.DaylightWeek.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.DaylightDayOfWeek), tzData.DaylightDayOfWeek.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.DaylightMonth), tzData.DaylightMonth.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.DaylightBias), tzData.DaylightBias.ToHexString());

                            writer.WriteAttributeString(nameof(tzData.StandardSecond), tzData.StandardSecond.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.StandardMinute), tzData.StandardMinute.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.StandardHour), tzData.StandardHour.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.StandardWeek), tzData.StandardWeek.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.StandardDayOfWeek), tzData.StandardDayOfWeek.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.StandardMonth), tzData.StandardMonth.ToHexString());
                            writer.WriteAttributeString(nameof(tzData.StandardBias), tzData.StandardBias.ToHexString());

                            writer.WriteEndElement();
                        }
                    }

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // Always written with ID zero, whatever the record holds.
            writer.WriteStartElement(s_XmlActiveTimeZoneListIndex);
            writer.WriteAttributeString(s_XmlActiveTimeZoneListIndexID, 0.ToHexString());
            writer.WriteEndElement();

            // Zero is treated as no value and writes nothing, so a record without this element
            // loads with the field left at its initial value.
            if (data.FirstDeviceSpecificTimer != 0)
            {
                writer.WriteElementString(
                    s_XmlFirstDeviceSpecificTimer,
                    data.FirstDeviceSpecificTimer.ToHexString());
            }
        }

        /// <summary>
        /// Elements with unknown names match no case and are ignored. A repeated Timers or
        /// TimeZones element adds its items to the same list.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new TimeDefinitionData();
            foreach (var item in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlTimeZones:
                        ReadTimeZones(data, reader);
                        break;
                    case s_XmlTimers:
                        ReadTimers(data, reader);
                        break;
                    case s_XmlFirstDeviceSpecificTimer:
                        // The element text is parsed as hex into a ushort, mirroring the
                        // ToHexString used when saving.
                        data.FirstDeviceSpecificTimer =
                            Math2.ParseHexUShort(
                                reader.ReadElementContentAsString());
                        break;
                }
            }
            return data;
        }

        /// <summary>
        /// Each Zone child becomes one list entry; other child names are skipped.
        /// </summary>
        void ReadTimeZones(
            TimeDefinitionData data,
            XmlReaderEx reader)
        {
            foreach (var item in reader.ChildNodes)
            {
                if (reader.Name == s_XmlTimeZone)
                {
                    var timeZone = new TimeDefinitionTimeZoneData();
                    // A zone without an ID attribute is still added, with the ID of a new
                    // TimeDefinitionTimeZoneData.
                    if (reader.MoveToAttribute(s_XmlTimeZoneID))
                    {
                        timeZone.ID =
                            Math2.ParseHexUShort(reader.Value);
                    }
                    // The zone is added before its child elements are scanned. Any TimeZoneData
                    // child is then parsed by TimeLiveIuxmlAdapter.ReadTimeZoneData.
                    data.TimeZones.Add(timeZone);

                    foreach (var detail in reader.ChildNodes)
                    {
                        // Here the enumerated detail item is compared with the element name,
                        // whereas the other loops in this file check reader.Name.
                        if (detail == s_XmlTimeZoneData)
                        {
                            timeZone.TimeZoneData = TimeLiveIuxmlAdapter.ReadTimeZoneData(reader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each Timer child becomes one timer entry, in document order; other child names are
        /// skipped.
        /// </summary>
        void ReadTimers(
            TimeDefinitionData data,
            XmlReaderEx reader)
        {
            foreach (var item in reader.ChildNodes)
            {
                if (reader.Name == s_XmlTimer)
                {
                    var timer = new TimeDefinitionTimerData();
                    // Each attribute is looked up by name, so their order in the XML does not
                    // matter, and a missing one leaves that property at its initial value.
                    if (reader.MoveToAttribute(s_XmlTimerClockOptions))
                    {
                        timer.ClockOptions =
                        (DpiClockOptions)Math2.ParseHexInt(reader.Value);
                    }
                    if (reader.MoveToAttribute(s_XmlTimerType))
                    {
                        timer.Type =
                            (DpiTimerType)Math2.ParseHexUShort(reader.Value);
                    }
                    data.Timers.Add(timer);
                }
            }
        }
    }
}
