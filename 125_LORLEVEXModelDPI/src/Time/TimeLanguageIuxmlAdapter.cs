/*
 * Converts time language records, which hold timer texts and time zone display names, to and from
 * XML. SaveData writes a Timers element of TimerX entries and a TimeZones element of TimeZoneX
 * entries, each entry holding its string in one attribute. LoadData matches the two list elements
 * by name and rebuilds each list in document order through ReadTimers and ReadTimeZones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

using Math = System.Math;

#pragma warning disable 1591


namespace LORLEVEX.Model.DPI.Time
{
    public class TimeLanguageIuxmlAdapter :
     IDefinitionIuxmlAdapter
    {
        /// <summary>
        /// Names shared by SaveData and the readers; a change here alters the stored format.
        /// </summary>
        const string s_XmlTimers = "Timers";
        const string s_XmlTimerX = "TimerX";
        const string s_XmlTimerXText = "Text";

        const string s_XmlTimeZones = "TimeZones";
        const string s_XmlTimeZoneX = "TimeZoneX";
        const string s_XmlTimeZoneXDisplayName = "DisplayName";

        public RecordInfo CreateEmptyData()
        {
            return new TimeLanguageData();
        }

        public void SetData(
            RecordInfo databaseData,
            IDataManager target)
        {
            ((IDpiTimeClass)target).SetLanguageData(
                (TimeLanguageData)databaseData);
        }

        /// <summary>
        /// Language records go only to Version1, whereas the definition and live adapters allow
        /// 1.1.
        /// </summary>
        public Version MaxSupportedVersion
        {
            [DebuggerStepThrough]
            get { return DpiModuleData.Version1; }
        }

        /// <summary>
        /// The language record holds nothing but these two lists, so SaveData writes no other data.
        /// </summary>
        public void SaveData(
            RecordInfo databaseData,
            XmlWriter writer)
        {
            var data = (TimeLanguageData)databaseData;
            // An empty list writes no element, and LoadData then leaves that list empty.
            if (data.Timers.Count > 0)
            {
                writer.WriteStartElement(s_XmlTimers);
                foreach (var timer in data.Timers)
                {
                    writer.WriteStartElement(s_XmlTimerX);
                    writer.WriteAttributeString(
                        s_XmlTimerXText,
                        timer.Text);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            if (data.TimeZones.Count > 0)
            {
                writer.WriteStartElement(s_XmlTimeZones);
                foreach (var timeZone in data.TimeZones)
                {
                    writer.WriteStartElement(s_XmlTimeZoneX);
                    writer.WriteAttributeString(
                        s_XmlTimeZoneXDisplayName,
                        timeZone.DisplayName);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Element order does not matter and unknown elements are skipped. A repeated list element
        /// adds its items to the same list.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new TimeLanguageData();
            foreach (var item in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlTimers:
                        ReadTimers(data, reader);
                        break;
                    case s_XmlTimeZones:
                        ReadTimeZones(data, reader);
                        break;
                }
            }
            return data;
        }

        /// <summary>
        /// A TimerX entry without a Text attribute is still added, keeping the list positions in
        /// step with the saved entries.
        /// </summary>
        void ReadTimers(
            TimeLanguageData data,
            XmlReaderEx reader)
        {
            foreach (var item in reader.ChildNodes)
            {
                if (reader.Name == s_XmlTimerX)
                {
                    var timer = new TimeLanguageTimerData();
                    if (reader.MoveToAttribute(s_XmlTimerXText))
                    {
                        timer.Text = reader.Value;
                    }
                    data.Timers.Add(timer);
                }
            }
        }

        /// <summary>
        /// Same pattern as ReadTimers: every TimeZoneX entry becomes one list item, even without a
        /// DisplayName attribute.
        /// </summary>
        void ReadTimeZones(
            TimeLanguageData data,
            XmlReaderEx reader)
        {
            foreach (var item in reader.ChildNodes)
            {
                if (reader.Name == s_XmlTimeZoneX)
                {
                    var timeZone = new TimeLanguageTimeZoneData();
                    if (reader.MoveToAttribute(s_XmlTimeZoneXDisplayName))
                    {
                        timeZone.DisplayName = reader.Value;
                    }
                    data.TimeZones.Add(timeZone);
                }
            }
        }
    }
}
