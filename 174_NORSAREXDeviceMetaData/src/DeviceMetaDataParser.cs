/*
 * Parses device metadata held as XML in resources. The constructor loads the DeviceCollection
 * document and creates one DeviceProfile per Device element. It hands each profile this parser so
 * the profile can read images, minimum version and project versions from its own profile XML.
 * Later queries find a profile by catalog ID and product code in that list and run XPath over its
 * profile element. Configuration keys are read under the firmware revision that
 * CheckFirmwareRevision resolves, and culture-dependent text comes from resource keys stored as
 * element values.
 */
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.Logger;
using System.Linq;
using System;
using System.Xml.Linq;
using System.Drawing;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Globalization;
namespace NORSAREX.Device.MetaData
{
    public class DeviceMetaDataParser : IDeviceMetaDataParser
    {
        private const string DeviceCollectionDocName = "DeviceCollection";

        private const string DeviceElementName = "Device";

        private const string CatalogIDAttributeName = "CatalogID";

        private const string VenderIDAttributeName = "VenderID";

        private const string DeviceTypeAttributeName = "DeviceType";

        private const string ProductCodeAttributeName = "ProductCode";

        private const string ProfileAttributeName = "Profile";

        private const string FirmwareXPath = @"./SupportedFirmwares/Firmware";

        private const string RevisionAttrName = "Revision";

        /// <summary>
        /// The placeholders take the major and minor revision, so 2 and 3 select Firmware elements
        /// whose Revision attribute is exactly "2.3".
        /// </summary>
        private const string ConfigObjectXPath = @"./SupportedFirmwares/Firmware[@Revision='{0}.{1}']/ConfiselmeBex/ConfigObject";

        private const string KeyAttrName = "Key";

        private const string DescriptionXPath = @"./Description";

        private const string AdditionalDescriptionXPath = @"./AddtionalDescription";

        private const string DeviceImageXPath = @"./DeviceImages/DeviceImage";

        private const string KeywordsXPath = @"./Keywords";

        private const string MinimumCcwVersionXPath = @"./MinimumCcwVersion";

        private XElement deviceCollectionElement_;

        /// <summary>
        /// Filled by the constructor in document order and exposed as this same mutable list.
        /// </summary>
        private readonly List<IDeviceProfile> deviceIdentitiesList_ = new List<IDeviceProfile>();

        public List<IDeviceProfile> DeviceIdentitiesList => deviceIdentitiesList_;

        public DeviceMetaDataParser()
        {
            Initialize();
        }

        private void Initialize()
        {
            try
            {
                deviceCollectionElement_ = this.GetDeviceCollectionXml();

                GenerateDeviceIdentitiesList();
            }
            catch (Exception e)
            {
                // Any failure here, including a missing collection resource or a missing required
                // attribute, is reported as this LcException.
                throw new LcException(this.ToString(), "Error occurs when parsing DeviceCollection.xml");
            }
        }

        private void GenerateDeviceIdentitiesList()
        {
            string catalogID;
            ushort vendorId, deviceType, productCode;
            string profile;
            // Emptied first so the list holds only the Device elements of the current document.
            deviceIdentitiesList_.Clear(); 
            foreach (XElement devElemt in deviceCollectionElement_.Elements(DeviceElementName))
            {
                // Each Device element must carry CatalogID, VenderID, DeviceType, ProductCode and
                // Profile attributes; for a missing one Attribute returns null, Value throws, and
                // Initialize wraps the error.
                catalogID = devElemt.Attribute(CatalogIDAttributeName).Value;
                ConvertUtil.StringToNumber(devElemt.Attribute(VenderIDAttributeName).Value, out vendorId);
                ConvertUtil.StringToNumber(devElemt.Attribute(DeviceTypeAttributeName).Value, out deviceType);
                ConvertUtil.StringToNumber(devElemt.Attribute(ProductCodeAttributeName).Value, out productCode);
                profile = devElemt.Attribute(ProfileAttributeName).Value;
                
                var devId = new DeviceProfile(catalogID, vendorId, deviceType, productCode, profile);
                // Initialize reads the profile's own XML through this parser at once, so each
                // listed profile resource is parsed during construction.
                devId.Initialize(this);
                deviceIdentitiesList_.Add(devId);
            }
        }

        private XElement GetDeviceCollectionXml()
        {
            XElement deviceCollectionXml = null;

            // Returns null when the resource is absent, and GenerateDeviceIdentitiesList then
            // fails on the null element.
            string deviceCollectionXmlStr = DeviceProfileRes.ResourceManager.GetString(DeviceCollectionDocName, DeviceProfileRes.Culture);
            if (deviceCollectionXmlStr != null)
            {
                deviceCollectionXml = XElement.Parse(deviceCollectionXmlStr);
            }
            return deviceCollectionXml;
        }

        public List<MajorMinorRevision> GetSupportedFirmwares(string catalogId, ushort productCode)
        {
            var deviceProfileXElement = this.GetDeviceProfileXElement(catalogId, productCode);
            return this.GetSupportedFirmwares(deviceProfileXElement);
        }

        /// <summary>
        /// Yields an empty list, not null, when the profile element is null, so an unknown device
        /// has no revisions.
        /// </summary>
        private List<MajorMinorRevision> GetSupportedFirmwares(XElement deviceProfileXElement)
        {
            var majorMinorRevList = new List<MajorMinorRevision>();

            if (deviceProfileXElement != null)
            {
                string revStr;
                foreach (XElement fwElemt in deviceProfileXElement.XPathSelectElements(FirmwareXPath))
                {
                    revStr = fwElemt.Attribute(RevisionAttrName).Value;
                    majorMinorRevList.Add(new MajorMinorRevision(revStr));
                }
            }

            return majorMinorRevList;
        }

        public List<string> GetConfigObjectKeys(string catalogId, ushort productCode, MajorMinorRevision firmwareRev)
        {
            // Runs before the profile lookup. An unknown device or missing profile XML has no
            // supported firmwares, so this throws LcException before devProfile could be null. It
            // also replaces the requested revision with the resolved one: 2.7 becomes 2.3 when 2.3
            // is the highest supported 2.x.
            firmwareRev = this.CheckFirmwareRevision(catalogId, productCode, firmwareRev);

            var objKeyList = new List<string>();
            var xpathRevFilter = string.Format(ConfigObjectXPath, firmwareRev.MajorRev, firmwareRev.MinorRev);
            var devProfile = this.GetDeviceProfileXElement(catalogId, productCode);
            string key;
            foreach (XElement objElemt in devProfile.XPathSelectElements(xpathRevFilter))
            {
                key = objElemt.Attribute(KeyAttrName).Value;
                objKeyList.Add(key);
            }

            return objKeyList;
        }

        /// <summary>
        /// The Description element's text is a resource key, not the text itself; a missing element
        /// gives an empty string, and an unknown key gives null from GetString.
        /// </summary>
        public string GetDescription(XElement deviceElemt, CultureInfo cultureInfo)
        {
            var descElemt = deviceElemt.XPathSelectElement(DescriptionXPath);
            if (descElemt == null)
            {
                return string.Empty;
            }

            var descriptionKey = descElemt.Value;
            return DeviceProfileRes.ResourceManager.GetString(descriptionKey, cultureInfo);
        }

        /// <summary>
        /// Same lookup as GetDescription; the XPath uses the element name exactly as spelled in its
        /// constant.
        /// </summary>
        public string GetAdditionalDescription(XElement deviceElemt, CultureInfo cultureInfo)
        {
            var additionalDescElemt = deviceElemt.XPathSelectElement(AdditionalDescriptionXPath);
            if (additionalDescElemt == null)
            {
                return String.Empty;
            }
            var additionalDescriptionKey = additionalDescElemt.Value;
            return DeviceProfileRes.ResourceManager.GetString(additionalDescriptionKey, cultureInfo);
        }


        /// <summary>
        /// Each DeviceImage element names a resource. Anything that is not a Bitmap, including a
        /// missing resource, becomes a null entry, so the array has one entry per element and can
        /// hold nulls. Images always use DeviceProfileRes.Culture, not a caller culture.
        /// </summary>
        public Image[] GetDeviceImage(XElement deviceElemt)
        {
            var deviceImageList = new List<Image>();
            Bitmap image;
            foreach (var devImageElemt in deviceElemt.XPathSelectElements(DeviceImageXPath))
            {
                image = DeviceProfileRes.ResourceManager.GetObject(devImageElemt.Value, DeviceProfileRes.Culture) as Bitmap;
                deviceImageList.Add(image);
            }
            return deviceImageList.ToArray();
        }

        /// <summary>
        /// Same resource-key lookup as GetDescription, applied to the Keywords element.
        /// </summary>
        public string GetKeywords(XElement deviceElemt, CultureInfo cultureInfo)
        {
            var keywordsElemt = deviceElemt.XPathSelectElement(KeywordsXPath);
            if (keywordsElemt == null)
            {
                return string.Empty;
            }

            var keywordsKey = keywordsElemt.Value;
            return DeviceProfileRes.ResourceManager.GetString(keywordsKey, cultureInfo);
        }




        /// <summary>
        /// Returns null when the element is absent or blank; otherwise the Version constructor
        /// parses the text and throws on malformed input.
        /// </summary>
        public Version GetMinimumCcwVersion(XElement deviceElemt)
        {
            var minimumCcwVersionElemt = deviceElemt.XPathSelectElement(MinimumCcwVersionXPath);
            if (minimumCcwVersionElemt == null)
            {
                return null ;
            }
            if (string.IsNullOrWhiteSpace(minimumCcwVersionElemt.Value))
            {
                return null;
            }
            return new Version(minimumCcwVersionElemt.Value);
        }

        public Version[] GetSupportedProjectVersion(XElement deviceElemt)
        {
            var firmwares = this.GetSupportedFirmwares(deviceElemt);
            var versions = firmwares.Select(revision => new Version(revision.ToString())).ToList();
            // Sorts descending by Major only, so 3.0 comes before 2.1 and 2.4; List.Sort is not
            // stable, so versions that share a major come out in no guaranteed order.
            versions.Sort((v1, v2) => v2.Major - v1.Major);
            return versions.ToArray();
        }


        /// <summary>
        /// Linear search for the first profile matching both catalog ID and product code; returns
        /// null when none matches.
        /// </summary>
        public IDeviceProfile GetDeviceProfile(string catalogID, ushort productCode)
        {
            return this.DeviceIdentitiesList.FirstOrDefault(devIdentity => devIdentity.CatalogID == catalogID && devIdentity.ProductCode == productCode);
        }

        /// <summary>
        /// Logs at debug level and returns null when the device is unknown; it also returns null
        /// when the device exists but its profile resource is missing.
        /// </summary>
        private XElement GetDeviceProfileXElement(string catalogID, ushort productCode)
        {
            var device = this.GetDeviceProfile(catalogID, productCode);
            if (device != null)
            {
                return device.DeviceProfileXElement;
            }
            else
            {
                LcLogger.Debug(this.ToString(), $"No such device. Catalog ID:{catalogID}, Product Code:{productCode}");
                return null;
            }
        }

        /// <summary>
        /// Keeps only the major of the requested revision and returns the supported revision with
        /// that major and the highest minor. With 2.1, 2.3 and 3.0 supported, a request for 2.0 or
        /// 2.9 returns 2.3, and a request for 4.x throws LcException.
        /// </summary>
        private MajorMinorRevision CheckFirmwareRevision(string catalogID, ushort productCode, MajorMinorRevision firmwareRev)
        {
            List<MajorMinorRevision> supportedFirmwareList = GetSupportedFirmwares(catalogID, productCode);
            var majorMatches = supportedFirmwareList.FindAll(r => r.MajorRev == firmwareRev.MajorRev);
            if (majorMatches.Any())
            {
                var foundRevision = majorMatches.OrderBy(r => r.MinorRev).ToList().Last();
                return foundRevision;
            }
            else
            {
                string message = string.Format("Unsupported firmware revision {0}", firmwareRev);
                throw new LcException(this.ToString(), message);
            }
        }

        public List<string> GetDependencyKeys(string catalogId, ushort productCode)
        {
            // An unknown device is rejected with LcException here, because the key generation
            // below is a call on the profile itself.
            var device = this.GetDeviceProfile(catalogId, productCode);
            if (device == null)
            {
                var message = String.Format("No such device in system. Catalog ID:{0}", catalogId);
                throw new LcException(this.ToString(), message);
            }

            var supportedFirmwareList = GetSupportedFirmwares(catalogId, productCode);
            if (supportedFirmwareList == null)
            {
                var message = string.Format("Failed to get supported firmware revisions. Catalog ID:{0}", catalogId);
                throw new LcException(this.ToString(), message);
            }
            
            // Produces one key per supported firmware, built by DeviceProfile from its identity
            // fields and the major of each revision.
            return device.GetDependencyKeys(supportedFirmwareList);
        }
        
    }
}
