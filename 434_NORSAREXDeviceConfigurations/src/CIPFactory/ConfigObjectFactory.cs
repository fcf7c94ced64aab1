using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using NORSAREX.Base;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Services;
using NORSAREX.Enums;

namespace NORSAREX.CIPFactory
{
    /// <summary>
    /// Builds configuration objects from the definitions that the device metadata serves for each
    /// object key. A definition reads:
    /// <code>
    /// &lt;CIPObject ClassCode="0x03AA" InstanceId="0x0001" Services="0x01 0x0E" Features="StructureIdentification"&gt;
    ///   &lt;Attribute Id="8" Name="SystemStatus" Type="UINT" ReadOnly="true" /&gt;
    ///   &lt;Attribute Id="58" Name="OIDFWRevision" Type="STRUCT"&gt;&lt;Member Type="USINT" Repeat="2" /&gt;&lt;/Attribute&gt;
    /// &lt;/CIPObject&gt;
    /// &lt;CIPFile ClassCode="0x0037" InstanceId="0x0100" Features="File"&gt;
    ///   &lt;Field Id="1" Name="Configuration" Type="ARRAY" Count="4"&gt;&lt;Member Type="STRUCT"&gt;...&lt;/Member&gt;&lt;/Field&gt;
    /// &lt;/CIPFile&gt;
    /// </code>
    /// ClassAttribute elements are class attributes. A STRUCT holds its Member elements in order
    /// (Repeat="n" repeats one); an ARRAY holds Count copies of its one Member. Default gives a
    /// starting value, ReadOnly="true" keeps a member out of the downloadable buffer.
    /// </summary>
    public static class ConfigObjectFactory
    {
        /// <summary>The object of the full key that the metadata lists; null when no definition has that key.</summary>
        public static IConfigObject CreateConfigObject(string objectKey)
        {
            var metaData = DeviceServices.DevicesMetaData;
            if (metaData == null)
            {
                throw new LcException(typeof(ConfigObjectFactory).ToString(), "The device metadata service is not registered.");
            }
            string definition = metaData.GetConfigObjDefinition(objectKey);
            return string.IsNullOrWhiteSpace(definition) ? null : Parse(XElement.Parse(definition));
        }

        /// <summary>The object of a partial key ("03AA0001") for the catalog, product code and firmware of a device.</summary>
        public static IConfigObject CreateConfigObject(string catalogName, ushort productCode, string firmware, string partialKey)
        {
            string key = DeviceServices.DevicesMetaData.GetConfigId(catalogName, productCode, firmware, partialKey);
            return CreateConfigObject(key);
        }

        /// <summary>The object of a partial key for an open device; null when no device has that id.</summary>
        public static IConfigObject CreateConfigObject(int deviceId, string partialKey)
        {
            var dataManager = DeviceServices.DevicesDataMgr;
            var deviceData = dataManager == null ? null : dataManager.GetDeviceDataById(deviceId);
            if (deviceData == null)
            {
                return null;
            }
            return CreateConfigObject(deviceData.CatalogName, deviceData.ProductCode, deviceData.FirmwareRevision.ToString(), partialKey);
        }

        private static IConfigObject Parse(XElement definition)
        {
            ConfigObjectBase configObject;
            switch (definition.Name.LocalName)
            {
                case "CIPObject":
                    var cipObject = new CIPObject();
                    foreach (var attribute in definition.Elements("ClassAttribute"))
                    {
                        cipObject.AddClassAttribute(new CIPAttribute(Number(attribute, "Id"), Text(attribute, "Name"), BuildType(attribute)));
                    }
                    foreach (var attribute in definition.Elements("Attribute"))
                    {
                        cipObject.AddInstanceAttribute(new CIPAttribute(Number(attribute, "Id"), Text(attribute, "Name"), BuildType(attribute)) { IsReadOnly = IsReadOnly(attribute) });
                    }
                    configObject = cipObject;
                    break;
                case "CIPFile":
                    var cipFile = new CIPFile { IsReadOnly = IsReadOnly(definition) };
                    foreach (var field in definition.Elements("Field"))
                    {
                        cipFile.AddField(new CIPField(Number(field, "Id"), Text(field, "Name"), BuildType(field)) { IsReadOnly = IsReadOnly(field) });
                    }
                    configObject = cipFile;
                    break;
                default:
                    throw new LcException(typeof(ConfigObjectFactory).ToString(), string.Format("Unknown definition '{0}'.", definition.Name));
            }

            configObject.ClassCode = (ushort)Number(definition, "ClassCode");
            configObject.InstanceId = (ushort)Number(definition, "InstanceId");
            foreach (var service in Words(definition, "Services"))
            {
                configObject.AddServiceCode(ParseNumber(service));
            }
            foreach (var feature in Words(definition, "Features"))
            {
                configObject.AddFeatureCode((CIPFeatureEnum)Enum.Parse(typeof(CIPFeatureEnum), feature));
            }
            return configObject;
        }

        private static CIPDataType BuildType(XElement element)
        {
            string typeName = Text(element, "Type");
            CIPDataType dataType;
            if (CIPElementaryType.IsElementary(typeName))
            {
                dataType = new CIPElementaryType(typeName);
            }
            else if (CIPStringType.IsString(typeName))
            {
                dataType = new CIPStringType(typeName);
            }
            else if (typeName == "STRUCT")
            {
                var structure = new CIPCompositeType(typeName);
                foreach (var member in element.Elements("Member"))
                {
                    var attribute = member.Attribute("Repeat");
                    int repeat = attribute == null ? 1 : ParseNumber(attribute.Value);
                    for (int i = 0; i < repeat; i++)
                    {
                        structure.AddElement(BuildType(member));
                    }
                }
                dataType = structure;
            }
            else if (typeName == "ARRAY")
            {
                var array = new CIPCompositeType(typeName);
                var template = BuildType(element.Elements("Member").Single());
                int count = Number(element, "Count");
                for (int i = 0; i < count; i++)
                {
                    array.AddElement((CIPDataType)template.Clone(array));
                }
                dataType = array;
            }
            else
            {
                throw new LcException(typeof(ConfigObjectFactory).ToString(), string.Format("Unsupported CIP type '{0}'.", typeName));
            }

            var defaultValue = element.Attribute("Default");
            if (defaultValue != null)
            {
                dataType.DefaultValue = defaultValue.Value;
                dataType.Value = defaultValue.Value;
            }
            dataType.IsReadOnly = IsReadOnly(element);
            return dataType;
        }

        private static string Text(XElement element, string name)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                throw new LcException(typeof(ConfigObjectFactory).ToString(), string.Format("'{0}' has no {1}.", element.Name, name));
            }
            return attribute.Value;
        }

        private static int Number(XElement element, string name)
        {
            return ParseNumber(Text(element, name));
        }

        private static int ParseNumber(string text)
        {
            int value;
            ConvertUtil.StringToNumber(text.Trim(), out value);
            return value;
        }

        private static string[] Words(XElement element, string name)
        {
            var attribute = element.Attribute(name);
            return attribute == null ? new string[0] : attribute.Value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool IsReadOnly(XElement element)
        {
            var attribute = element.Attribute("ReadOnly");
            return attribute != null && bool.Parse(attribute.Value);
        }
    }
}
