/*
 * Moves DeviceLogix live data between the manager, the live cache and Iuxml files. The cache
 * adapter casts each call and forwards it to the IDpiDeviceLogixClass it was built with. The Iuxml
 * adapter writes HLP bytes as base64 and software instructions as JSON text, and reads both back
 * into a new DeviceLogixLiveData.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    /// <summary>DPI ILiveCacheAdapter.</summary>
    public class DeviceLogixLiveCacheAdapter : ILiveCacheAdapter
    {
        /// <summary>
        /// Set once by the constructor; every cache call goes through it.
        /// </summary>
        public IDpiDeviceLogixClass Manager { get; private set; }

        #region ILiveCacheAdapter methods
        public DeviceLogixLiveCacheAdapter(IDpiDeviceLogixClass manager)
        {
            Manager = manager;
        }
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var data = (DeviceLogixLiveData)recordData;
            // The record must be a DeviceLogixLiveData, or the cast throws before the manager is
            // reached.
            Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }
        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            return Manager.GetLiveData(loadTypes, options);
        }
        #endregion
    }
    #region Iuxml adapters

    /// <summary>DPI IBaseIuxmlAdapter.</summary>
    public class DeviceLogixLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        const string s_XmlDlxHlpData = "DlxHlpData";
        const string s_XmlSoftwareJson = "SoftwareJson";

        /// <summary>Gets the max file format version this adapter supports.</summary>
        /// <value>Max file format version this adapter supports.</value>
        public Version MaxSupportedVersion { [DebuggerStepThrough] get { return DpiModuleData.Version1_1; } }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            var data = (DeviceLogixLiveData)databaseData;

            // HLP Data
            writer.WriteStartElement(s_XmlDlxHlpData);
            // HLP data is always written, so an empty list still produces an empty DlxHlpData
            // element.
            writer.WriteBase64(data.DlxHlpData.ToArray(), 0, data.DlxHlpData.Count);
            writer.WriteEndElement();

            // Since not every user of DeviceLogix will be using software instructions, only write out software data if we have any
            if (data.SoftwareJson.Items.Count > 0) writer.WriteElementString(s_XmlSoftwareJson, data.SoftwareJson.ToJson());
        }
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new DeviceLogixLiveData();
            // Elements are matched by name and unknown ones are not read. A missing SoftwareJson
            // element leaves the record's default value, and a repeated DlxHlpData appends its
            // bytes.
            foreach (var childXml in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlDlxHlpData:
                        data.DlxHlpData.AddRange(Convert.FromBase64String(reader.ReadElementContentAsString()));
                        break;
                    case s_XmlSoftwareJson:
                        data.SoftwareJson = SoftwareDlxJson.ParseJson(reader.ReadElementContentAsString());
                        break;
                }
            }
            return data;
        }
    }
    #endregion
}
