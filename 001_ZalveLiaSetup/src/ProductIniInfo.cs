/*
 * Reads the product's identity and registry settings from an ini file once, when the object is
 * built. The constructor requires an existing file and reads six entries from the PRODUCT, MODULE
 * and REGISTRY sections through GetValueFromFile into read-only properties. It maps
 * ProductFolderVersion to DisplayVersion and ACFName to AcfName. Missing entries become empty
 * strings, which Acf treats as absent.
 */
using System;
using System.IO;
using System.Text;

namespace ZalveLia.Setup
{
    public class ProductIniInfo
    {
        private readonly FileInfo _productIniFileInfo;

        private const string ProductIniSectionProduct = "PRODUCT";
        private const string ProductIniSectionModule = "MODULE";
        private const string ProductIniSectionRegistry = "REGISTRY";

        private const string ProductIniSectionProductEntryCompanyName = "CompanyName";
        private const string ProductIniSectionProductEntryProductName = "ProductName";
        private const string ProductIniSectionModuleEntryAcfName = "ACFName";
        private const string ProductIniSectionEntryFolderVersion = "ProductFolderVersion";

        private const string ProductIniSectionEntryModuleName = "ModuleName";
        private const string ProductIniSectionEntryBaseRegistryKey = "BaseRegistryKey";

        public ProductIniInfo(FileInfo productIniFileInfo)
        {
            if (productIniFileInfo == null)
            {
                throw new ArgumentNullException("productIniFileInfo");
            }

            // The FileNotFoundException thrown here carries no file name or message.
            if (!productIniFileInfo.Exists)
            {
                throw new FileNotFoundException();
            }

            _productIniFileInfo = productIniFileInfo;

            // All values are read now, so later edits to the file are not reflected in this
            // object.
            BaseRegistryKey = GetValueFromFile(ProductIniSectionRegistry, ProductIniSectionEntryBaseRegistryKey);
            CompanyName = GetValueFromFile(ProductIniSectionProduct, ProductIniSectionProductEntryCompanyName);
            ProductName = GetValueFromFile(ProductIniSectionProduct, ProductIniSectionProductEntryProductName);
            ModuleName = GetValueFromFile(ProductIniSectionModule, ProductIniSectionEntryModuleName);
            DisplayVersion = GetValueFromFile(ProductIniSectionProduct, ProductIniSectionEntryFolderVersion);

            AcfName = GetValueFromFile(ProductIniSectionModule, ProductIniSectionModuleEntryAcfName);
        }

        public string BaseRegistryKey { get; private set; }

        public string ModuleName { get; private set; }

        public string CompanyName { get; private set; }

        public string ProductName { get; private set; }

        public string AcfName { get; private set; }

        public string DisplayVersion { get; private set; }

        private string GetValueFromFile(string section, string key)
        {
            // The buffer's capacity of 255 is passed as its size and bounds the length of a value
            // that can be returned. A zero count maps to string.Empty, so the properties are never
            // null.
            StringBuilder sb = new StringBuilder(255);
            uint bytesRead = NativeMethods.GetPrivateProfileString(section, key, null, sb, (uint)sb.Capacity, _productIniFileInfo.FullName);
            if (bytesRead > 0)
            {
                return sb.ToString();
            }

            return string.Empty;
        }
    }
}
