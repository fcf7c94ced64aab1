using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Module;
using TORLELIX.Utility;

namespace TORLELIX.DeviceMetaData
{
    /// <summary>
    /// A GSR device as its profile parser describes it; GSRDeviceProfileManager caches one per catalog ID.
    /// </summary>
    public class DeviceProfile : IDeviceProfile
    {
        /// <summary>
        /// The parser the profile was read from; GSRMetaData reads the per-firmware data through it.
        /// </summary>
        public IDeviceProfileParser DevProfileParser { get; private set; }

        public string CatalogID { get; private set; }

        public Image[] DeviceImage { get; private set; }

        public Version MinimumCcwVersion { get; private set; }

        public ushort VendorID { get; private set; }

        public ushort ProductType { get; private set; }

        public ushort ProductCode { get; private set; }

        public string UpgradeOperatorsRepositoryClassName { get; private set; }

        public List<PluginSlotInfo> Slots { get; private set; }

        public List<MajorMinorRevision> SupportedFirmwareRevisions { get; private set; }

        public void Initialize(IDeviceProfileParser parser)
        {
            DevProfileParser = parser;
            CatalogID = parser.GetCatalogID();
            DeviceImage = parser.GetDeviceImage();
            MinimumCcwVersion = parser.GetMinimumCcwVersion();
            VendorID = parser.GetVenderID();
            ProductType = parser.GetProductType();
            ProductCode = parser.GetProductCode();
            UpgradeOperatorsRepositoryClassName = parser.GetUpgradeOperatorsRepository();
            Slots = parser.GetSlots();
            SupportedFirmwareRevisions = parser.GetSupportedFirmwares();
        }

        public string GetDescription(CultureInfo cultureInfo)
        {
            return InCulture(cultureInfo, DevProfileParser.GetDescription);
        }

        public string GetAdditionalDescription(CultureInfo cultureInfo)
        {
            return InCulture(cultureInfo, DevProfileParser.GetAdditionalDescription);
        }

        public string GetKeywords(CultureInfo cultureInfo)
        {
            return InCulture(cultureInfo, DevProfileParser.GetKeywords);
        }

        public IDeviceMetaData CreateDeviceMetaData(string deviceID, MajorMinorRevision rev)
        {
            var metaData = new GSRMetaData(this, deviceID, rev.MajorRev, rev.MinorRev);
            metaData.Initialize();
            return metaData;
        }

        /// <summary>
        /// One key per supported major revision: vendor, product type and product code as four hex
        /// digits each, then the major revision as two, highest revision first.
        /// </summary>
        public List<string> GetDependencyKeys()
        {
            var partial = string.Format("{0:X4}{1:X4}{2:X4}", VendorID, ProductType, ProductCode);
            return SupportedFirmwareRevisions.Select(rev => partial + rev.MajorRev.ToString("X2"))
                .Distinct().OrderByDescending(key => key, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// The parser reads its localized texts in the current UI culture.
        /// </summary>
        private static string InCulture(CultureInfo cultureInfo, Func<string> read)
        {
            var previous = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = cultureInfo ?? previous;
            try
            {
                return read();
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }
    }
}
