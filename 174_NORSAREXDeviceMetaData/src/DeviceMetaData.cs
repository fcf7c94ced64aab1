/*
 * Supplies device metadata lookups: configuration object definitions read from resources by key,
 * and the full configuration ID for a device and firmware, found by prefix among the keys that a
 * lazily created DeviceMetaDataParser returns.
 */
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using System.Linq;
using System;
using System.Collections.Generic;
namespace NORSAREX.Device.MetaData
{
    public class DeviceMetaData : IDeviceMetaData
    {
        private IDeviceMetaDataParser deviceCollectionParser_;

        /// <summary>
        /// The parser is built on first access, and building it parses the whole device collection,
        /// so a parse failure surfaces as LcException from this getter.
        /// </summary>
        public IDeviceMetaDataParser MetaDataParser => deviceCollectionParser_ ?? (deviceCollectionParser_ = new DeviceMetaDataParser());

        public string GetConfigObjDefinition(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new LcException(this.ToString(), "The specified key is not valid.");
            }
            try
            {
                // The resource name is the key with "_" in front; a missing resource yields null
                // rather than an exception.
                string configObjDefinition = ObjectsDefRes.ResourceManager.GetString("_" + key, ObjectsDefRes.Culture);
                return configObjDefinition;
            }
            catch (Exception e)
            {
                throw new LcException(this.ToString(), $"Failed to get the configure object definition for '{key}'", e);
            }
        }

        public string GetConfigId(string catalogName, ushort productCode, string firmware, string partialKey)
        {
            List<string> keyList = MetaDataParser.GetConfigObjectKeys(catalogName, productCode, new MajorMinorRevision(firmware));
            // First throws InvalidOperationException when no key starts with partialKey, and it
            // always does so when partialKey is null.
            string key = keyList.First(item => partialKey != null && item.StartsWith(partialKey));
            return key;
        }
    }
}
