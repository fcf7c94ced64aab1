/*
 * Connects DeviceLogix definition and catalog records to the rest of the model. The Iuxml adapter
 * stores the raw capability bytes as one base64 element and reads them back into a fresh record.
 * The DPI adapter fills the same bytes by uploading them from a connected device when the stored
 * record is older than VersionDdbV8. Both adapters hand the finished record to an
 * IDpiDeviceLogixClass through SetData. The catalog adapter builds a DeviceLogixCatalogData from
 * catalog XML and moves it onto and off the same manager type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.DeviceLogix
{
    #region Iuxml adapters

    /// <summary>DPI IDefinitionIuxmlAdapter.</summary>
    public class DeviceLogixDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter, IDefinitionCacheAdapter, IBaseIuxmlAdapter
    {
        /// <summary>
        /// Element name shared by SaveData and LoadData; LoadData matches on this exact name, so
        /// XML written under any other name loads with no capability bytes.
        /// </summary>
        const string s_XmlDlxCapabilities = "DlxCapabilities";

        // IDefinitionAdapter methods
        public RecordInfo CreateEmptyData() { return new DeviceLogixDefinitionData(); }
        /// <summary>
        /// The target must be an IDpiDeviceLogixClass and the record a DeviceLogixDefinitionData,
        /// or the casts throw.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiDeviceLogixClass)target).DefinitionData = (DeviceLogixDefinitionData)databaseData;
        }

        // IBaseIuxmlAdapter methods
        /// <summary>Gets the max file format version this adapter supports.</summary>
        /// <value>Max file format version this adapter supports.</value>
        public Version MaxSupportedVersion { [DebuggerStepThrough] get { return DpiModuleData.Version1; } }
        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            var data = (DeviceLogixDefinitionData)databaseData;
            writer.WriteStartElement(s_XmlDlxCapabilities);
            // The whole capability list is copied to an array and written as base64 text, so an
            // empty list still produces an empty element.
            writer.WriteBase64(data.DlxCapabilities.ToArray(), 0, data.DlxCapabilities.Count);
            writer.WriteEndElement();
        }
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            DeviceLogixDefinitionData data = new DeviceLogixDefinitionData();
            // Only elements named DlxCapabilities are read and others contribute nothing; a
            // repeated DlxCapabilities element appends its bytes after the earlier ones.
            foreach (var childXml in reader.ChildNodes)
            {
                string elementName = reader.Name;
                if (elementName == s_XmlDlxCapabilities)
                {
                    data.DlxCapabilities.AddRange(Convert.FromBase64String(reader.ReadElementContentAsString()));
                }
            }
            return data;
        }
    }

    /// <summary>DPI IDefinitionCacheAdapter.</summary>
    public class DeviceLogixDefinitionDpiAdapter : IConnectionDefinitionAdapter, IDefinitionCacheAdapter
    {
        // IDefinitionAdapter methods
        public RecordInfo CreateEmptyData() { return new DeviceLogixDefinitionData(); }
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiDeviceLogixClass)target).DefinitionData = (DeviceLogixDefinitionData)databaseData;
        }

        // IDefinitionCacheAdapter methods
        public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
        {
            // Records at VersionDdbV8 or later give no ratio and older ones give 20, the same
            // version test that makes UpgradeDefinitionData return early.
            if (definitionData.Version >= DpiModuleData.VersionDdbV8)
                return null;

            return 20;
        }
        public void UpgradeDefinitionData(
            TaskToken token,
            IDataManager owner,
            RecordInfo definitionData,
            LORLEVEX.Utilities.Message.IConnection connection,
            out bool updatedDataFromConnection)
        {
            updatedDataFromConnection = false;
            IDpiDeviceLogixClass manager = (IDpiDeviceLogixClass)owner;
            DeviceLogixDefinitionData data = (DeviceLogixDefinitionData)definitionData;
            // Records already at VersionDdbV8 or later, unsupported managers, and managers that
            // can send neither DPI CIP access nor native CIP messages all leave the record
            // unchanged with updatedDataFromConnection false.
            if (definitionData.Version >= DpiModuleData.VersionDdbV8) return;
            if (!manager.IsSupported) return;
            if (!manager.CanSendDpiCipAccessMessages && !manager.CanSendNativeCipMessages) return;

            // Get Capabilities (explicit DPI message or native DeviceLogix)
            var cipAccess = manager.Owner.CipAccess;
            // The using block disposes the client even if the upload throws; the last argument
            // passes whether native CIP messages can be sent.
            using (DlxClient client = new DlxClient(manager.DlxPlugin, cipAccess, manager.CanSendNativeCipMessages))
            {
                Response<byte[]> response = client.DlxPlugin.UploadDeviceLogixCapabilities();
                // ThrowIfEnding sees the response result before any bytes are used, so if it
                // throws, the record keeps its old capabilities and version and the flag stays
                // false.
                token.ThrowIfEnding(response.Result);
                // AddRange appends to whatever capability bytes the record already holds.
                data.DlxCapabilities.AddRange(response.Data);
            }
            updatedDataFromConnection = true;
            // The flag and the version change only after the upload has returned and been checked.
            definitionData.Version = DpiModuleData.Version1;
        }
    }
    #endregion

    #region Catalog adapter

    /// <summary>DPI ICatalogAdapter.</summary>
    class DeviceLogixCatalogAdapter : ICatalogAdapter
    {
        public void SetCatalogData(Object auxData, Object target)
        {
            var dpi = (IDpiDeviceLogixClass)target;
            dpi.CatalogData = (DeviceLogixCatalogData)auxData;
        }
        /// <summary>
        /// A ManualOverrideForceEditorDrivenDownload child turns the flag on by its presence alone,
        /// whatever its content; without it the record keeps the value its constructor gives.
        /// </summary>
        public Object GetCatalogData(XmlNode sourceData)
        {
            var catalogData = new DeviceLogixCatalogData();
            foreach (XmlNode attributeNode in sourceData.ChildNodes)
            {
                if (attributeNode.Name == "ManualOverrideForceEditorDrivenDownload")
                {
                    catalogData.ManualOverrideForceEditorDrivenDownload = true;
                }
            }
            return catalogData;
        }

        /// <summary>
        /// Returns the record stored by SetCatalogData, read from the manager rather than parsed
        /// from XML.
        /// </summary>
        public Object GetCatalogData(object target)
        {
            var dpi = (IDpiDeviceLogixClass)target;
            return dpi.CatalogData;
        }
    }
    #endregion
}
