/*
 * Builds a DeviceInfoCatalogData object from the child elements of a catalog XML node, and
 * attaches such an object to a device-information class. GetCatalogData walks the node's direct
 * children once and matches each element name against the string constants. Some elements act as
 * presence-only flags, and others have their text parsed into numbers, enums, booleans or strings.
 * The CustomDatabases and CompatibleTypes elements contain nested elements, which two private
 * helpers append to lists on the same data object. SetCatalogData only casts and assigns, so it
 * expects the object GetCatalogData produced and a target that implements IDpiDeviceInfoClass.
 */
namespace LORLEVEX.Model.DPI.DeviceInfo
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;

    class DeviceInfoCatalogAdapter : ICatalogAdapter
    {

        // DeviceInfoCatalogData string constants
        const String s_SiDriverCode = "SiDriverCode";
        const String s_ChecksumGood = "ChecksumGood";
        const String s_ExtraFamilyText = "ExtraFamilyText";
        const String s_PreferredDefaultPort = "PreferredDefaultPort";
        const String s_UploadOptions = "UploadOptions";
        const String s_DownloadOptions = "DownloadOptions";
        const String s_BadTimeObject = "BadTimeObject";
        const String s_BadRatingTableObject = "BadRatingTableObject";
        const String s_CompatibleFamilyCodes = "CompatibleFamilyCodes";
        const String s_DefaultConfigText = "DefaultConfigText";
        const String s_BadCfgUserText = "BadCfgUserText";
        const String s_IsTemporary = "IsTemporary";
        const String s_AddPeriphDesc = "AddPeriphDesc";
        const String s_ForceOverride = "ForceOverride";
        const String s_CustomDatabases = "CustomDatabases";
        const String s_MajorRevision = "MajorRevision";
        const String s_CompatibleTypes = "CompatibleTypes";
        const string s_WriteMaskConfigParameter = "WriteMaskConfigParameter";
        const string s_PeripheralsInHostQueues = "PeripheralsInHostQueues";
        const string s_CompatibleFamilyName = "CompatibleFamilyName";
        const string s_ID = "ID";
        const string s_IsSafetyCard = "IsSafetyCard";
        const string s_UnicastSupported = "UnicastSupported";
        const string s_HzRpmConfig = "HzRpmConfig";
        const string s_HzRpmActual = "HzRpmActual";


        /// <summary>
        /// Both casts throw InvalidCastException on the wrong types. A null auxData passes the cast
        /// and is stored as null.
        /// </summary>
        public void SetCatalogData(object auxData, object target)
        {
            ((IDpiDeviceInfoClass)target).CatalogData = (DeviceInfoCatalogData)auxData;
        }

        public object GetCatalogData(XmlNode sourceData)
        {
            DeviceInfoCatalogData defInfoData = new DeviceInfoCatalogData();

            // Only direct children are visited, and names are compared case-sensitively. Unmatched
            // elements, comments and whitespace nodes fall through every branch and are ignored.
            // When an element repeats, the last one wins for scalar fields, while list fields
            // (family codes, peripheral descriptions, major revisions, compatible types)
            // accumulate.
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                if (node.Name == s_SiDriverCode)
                {
                    defInfoData.OverrideSiDriverCode = Math2.ParseIntegerInt(node.InnerText);
                }
                else if (node.Name == s_ChecksumGood)
                {
                    // This is a presence-only flag: the inner text is never read, so an element
                    // whose text is false still sets it to true. BadRatingTableObject,
                    // BadCfgUserText, IsTemporary and UnicastSupported behave the same way.
                    defInfoData.KnownGoodChecksum = true;
                }
                else if (node.Name == s_ExtraFamilyText)
                {
                    defInfoData.ExtraFamilyText = new LocalizedString(node).BestUIString;
                }
                else if (node.Name == s_PreferredDefaultPort)
                {
                    defInfoData.PreferredDefaultPort =
                        Math2.ParseIntegerInt(node.InnerText);
                }
                else if (node.Name == s_UploadOptions)
                {
                    // Enum.Parse matches names case-sensitively and throws ArgumentException on
                    // text that is neither a member name nor a number. That aborts the whole
                    // catalog load, and DownloadOptions below behaves the same.
                    defInfoData.UploadOptions = (DpiXmlLoadOptions)Enum.Parse(typeof(DpiXmlLoadOptions), node.InnerText);
                }
                else if (node.Name == s_DownloadOptions)
                {
                    defInfoData.DownloadOptions = (DpiXmlLoadOptions)Enum.Parse(typeof(DpiXmlLoadOptions), node.InnerText);
                }
                else if (node.Name == s_BadTimeObject)
                {
                    // Unlike the presence-only flags, the text decides the value here.
                    // Boolean.Parse accepts true or false in any letter case and throws
                    // FormatException on anything else. IsSafetyCard is parsed the same way.
                    defInfoData.BadTimeObject = Boolean.Parse(node.InnerText);
                }
                else if (node.Name == s_BadRatingTableObject)
                {
                    defInfoData.BadRatingTable = true;
                }
                else if (node.Name == s_CompatibleFamilyCodes)
                {
                    // Codes are appended rather than assigned, so a repeated element adds to the
                    // codes already collected.
                    defInfoData.CompatibleFamilyCodes.AddRange<byte>(Math2.ParseHexListByte(node.InnerText));
                }
                else if (node.Name == s_DefaultConfigText)
                {
                    defInfoData.DefaultConfigText = node.InnerText;

                    // Check for an explicit override attribute
                    var forceOverrideAttrib = node.Attributes[s_ForceOverride];
                    bool b;
                    if (forceOverrideAttrib.IsNotNull() && bool.TryParse(forceOverrideAttrib.Value, out b) && b)
                    {
                        defInfoData.ForceOverrideCfgText = true;
                    }
                }
                else if (node.Name == s_BadCfgUserText)
                {
                    defInfoData.BadCfgUserText = true;
                }
                else if (node.Name == s_IsTemporary)
                {
                    defInfoData.IsTemporaryDevice = true;
                }
                else if (node.Name == s_AddPeriphDesc)
                {
                    // These strings are appended to any AddPeriphDesc already holds, so every
                    // language variant is kept. ExtraFamilyText, by contrast, keeps only the
                    // single best UI string.
                    defInfoData.AddPeriphDesc.Strings.AddRange(new LocalizedString(node).Strings);
                }
                else if (node.Name == s_CustomDatabases)
                {
                    this.AddMajorRevisions(defInfoData, node);
                }
                else if (node.Name == s_CompatibleTypes)
                {
                    this.AddCompatibleTypes(defInfoData, node);
                }
                else if (node.Name == s_IsSafetyCard)
                {
                    defInfoData.IsSafetyCard = Boolean.Parse(node.InnerText);
                }
                else if (node.Name == s_WriteMaskConfigParameter)
                {
                    // NumberStyles.Integer with the invariant culture accepts only decimal digits
                    // with an optional sign and surrounding whitespace. Text such as 0x10 throws
                    // FormatException, and values below 0 or above 65535 throw OverflowException.
                    // PeripheralsInHostQueues is parsed the same way.
                    defInfoData.WriteMaskConfigParameter = UInt16.Parse(node.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture);
                }
                else if (node.Name == s_PeripheralsInHostQueues)
                {
                    defInfoData.PeripheralsInHostQueues = UInt16.Parse(node.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture);
                }
                else if (node.Name == s_UnicastSupported)
                {
                    defInfoData.IsUnicastSupported = true;
                }
                else if (node.Name == s_HzRpmConfig)
                {
                    defInfoData.HzConfigParameter = Math2.ParseIntegerUShort(node.InnerText);
                }
                else if (node.Name == s_HzRpmActual)
                {
                    defInfoData.HzActualParameter = Math2.ParseIntegerUShort(node.InnerText);
                }

            }

            return defInfoData;
        }

        /// <summary>
        /// Each CompatibleFamilyName child overwrites the previous one, and each ID child appends
        /// one DpiId to CompatibleTypes.
        /// </summary>
        private void AddCompatibleTypes(DeviceInfoCatalogData ret, XmlNode xmlNode)
        {
            foreach (XmlNode node in xmlNode)
            {
                if (node.Name == s_CompatibleFamilyName)
                {
                    ret.CompatibleFamilyName = node.InnerText;
                }
                else if (node.Name == s_ID)
                {
                    // Empty segments are dropped, so A1--B2 yields two parts rather than three.
                    string[] idParts = node.InnerText.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    List<ObjectCatalogIdPart> part = new List<ObjectCatalogIdPart>();
                    ObjectCatalogIdPart idPart = new ObjectCatalogIdPart();
                    foreach (string id in idParts)
                    {
                        // A single bad segment throws a plain Exception, which abandons the whole
                        // GetCatalogData call.
                        if (!ObjectCatalogIdPart.TryParse(id, out idPart))
                        {
                            throw new Exception("ID Part isn't valid!");
                        }
                        part.Add(idPart);
                    }
                    // The padding checks run in sequence, and each one sees the count left by the
                    // one before it, so any ID with four to eight parts is filled out to nine. For
                    // example, four parts gain C0, G0, R0, M1 and m1, and six parts gain only R0,
                    // M1 and m1. IDs with fewer than four or more than eight parts are passed to
                    // DpiId.CreateId unchanged.
                    if (part.Count == 4)
                    {
                        part.Add(new ObjectCatalogIdPart('C', 0));
                    }
                    if (part.Count == 5)
                    {
                        part.Add(new ObjectCatalogIdPart('G', 0));
                    }
                    if (part.Count == 6)
                    {
                        part.Add(new ObjectCatalogIdPart('R', 0));
                    }
                    if (part.Count == 7)
                    {
                        part.Add(new ObjectCatalogIdPart('M', 1u));
                    }
                    if (part.Count == 8)
                    {
                        part.Add(new ObjectCatalogIdPart('m', 1u));
                    }
                    ret.CompatibleTypes.Add(DpiId.CreateId(part));
                }

            }
        }

        /// <summary>
        /// Only MajorRevision children are read, and each is appended in document order. Other
        /// child names are skipped.
        /// </summary>
        private void AddMajorRevisions(DeviceInfoCatalogData ret, XmlNode xmlNode)
        {
            foreach (XmlNode node in xmlNode)
            {
                if (node.Name == s_MajorRevision)
                {
                    ret.CustomMajorRevisions.Add(Math2.ParseIntegerInt(node.InnerText));
                }                
            }
        }
    }
}
