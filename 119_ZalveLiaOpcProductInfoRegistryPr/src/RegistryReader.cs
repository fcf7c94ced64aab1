/*
 * Builds a ProductInfo from HKEY_LOCAL_MACHINE. The company and product names come from the
 * segments of the subkey path, while the two paths and the flag are read as values under that
 * subkey. The data and log paths are required, and a missing one throws IOException. The OPC
 * config XML path is built from the data path.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace ZalveLia.Opc.ProductInfo.RegistryProvider
{
    internal class RegistryReader : IRegistryReader
    {
        public Api.IProductInfo GetProductInfo(string registrySubkey)
        {
            if (registrySubkey == null)
            {
                throw new ArgumentNullException(nameof(registrySubkey));
            }

            var productInfo = new ProductInfo();

            // Example: SOFTWARE\A\B\C gives Company A and Product C; SOFTWARE\A\B gives Product B;
            // SOFTWARE\A gives Company A and the fallback product name.
            var subKeys = registrySubkey.Split('\\');
            if (subKeys.Length >= 2)
            {
                productInfo.Company = subKeys[1];
            }

            if (subKeys.Length >= 4)
            {
                productInfo.Product = subKeys[3];
            }
            else if (subKeys.Length >= 3)
            {
                productInfo.Product = subKeys[2];
            }
            else
            {
                productInfo.Product = "Unknown Product Name";
            }

            // get path where project and configuration files are located
            object regValue = this.ReadKeyValue(registrySubkey, "ApplicationDataPath");
            // No default is passed, so a missing value throws instead of giving an empty path;
            // environment variables such as %ProgramData% are expanded.
            productInfo.ApplicationDataPath = Environment.ExpandEnvironmentVariables(regValue.ToString());

            // log file dir
            regValue = this.ReadKeyValue(registrySubkey, "LogPath");
            productInfo.LogPath = Environment.ExpandEnvironmentVariables(regValue.ToString());


            // management variable false = 0, true <> 0
            var managementVal = (int)this.ReadKeyValue(
                registrySubkey,
                "ManagementVariable",
                0);

            // A missing value defaults to 0 and so to false; the value must be stored as a DWORD
            // for the int cast to succeed.
            productInfo.ManagementVariable = managementVal != 0;

            // OPC server configuration file xml name
            productInfo.OpcXmlPath = Path.Combine(productInfo.ApplicationDataPath, "OpcConfig.xml");

            return productInfo;
        }

        /// <summary>
        /// RegistryHandler returns the default when the subkey or value is missing, so the null
        /// check throws only for reads made without a default.
        /// </summary>
        private object ReadKeyValue(string registrySubKey, string keyName, object defaultValue = null)
        {
            var registryValue = RegistryHandler.ReadRegistryValue(Registry.LocalMachine,
                registrySubKey, keyName, defaultValue);

            if (registryValue == null)
            {
                throw new
                    IOException(string.Format("OPC registry key not found : {0}\\{1}", registrySubKey, keyName));
            }

            return registryValue;
        }
    }
}
