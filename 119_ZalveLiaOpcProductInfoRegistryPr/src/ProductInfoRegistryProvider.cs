/*
 * Exports, through MEF, a provider that builds product information from the registry the first
 * time ProductInfo is read. That first read looks for Registry.ini beside the executing assembly.
 * If the file is there, it takes the subkey from it. Otherwise it keeps a built-in default subkey
 * and records a message. In both cases it then passes the subkey to the RegistryReader.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Reflection;
using System.Security;
using Api = ZalveLia.Opc.ProductInfo.Api;

namespace ZalveLia.Opc.ProductInfo.RegistryProvider
{
    [Export(typeof(ZalveLia.Opc.ProductInfo.Api.IProductInfoProvider))]
    internal class ProductInfoRegistryProvider : Api.IProductInfoProvider
    {
        private const string _registryIni = "Registry.ini";
        private readonly Lazy<Api.IProductInfo> _productInfo;
        private readonly List<string> _providerMessages = new List<string>();

        internal ProductInfoRegistryProvider()
        {
            // Lazy defers the file and registry access until ProductInfo is first read, and the
            // result is then cached.
            this._productInfo = new Lazy<Api.IProductInfo>(this.InitializeProductInfo);
            this.RegistryReader = new RegistryReader();
        }

        public Api.IProductInfo ProductInfo => this._productInfo.Value;

        public ICollection<string> ProviderMessages => this._providerMessages;

        /// <summary>
        /// Only a reader set before the first ProductInfo read takes effect, because the built
        /// result is cached.
        /// </summary>
        internal IRegistryReader RegistryReader { get; set; }

        private Api.IProductInfo InitializeProductInfo()
        {
            // CodeBase is a URI, so it is turned into a local file path before its directory is
            // taken.
            var path = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;

            var assemblyDir = Path.GetDirectoryName(path);
            if (assemblyDir == null)
            {
                throw new IOException(path);
            }

            string registrySubkey = @"SOFTWARE\Fenlevio Automation\CCW\CAMOPCServer";
            string iniFileName = Path.Combine(assemblyDir, _registryIni);
            if (File.Exists(iniFileName))
            {
                registrySubkey = RegistryIniReader.ReadRegistrySubKey(iniFileName);
            }
            else
            {
                var message =
                    "Registry.ini file not found: " + iniFileName + ", using default registry key : " + registrySubkey;
                // Messages are only added here, so ProviderMessages fills during the first
                // ProductInfo read.
                this._providerMessages.Add(message);
            }

            return this.RegistryReader.GetProductInfo(registrySubkey);
        }
    }
}
