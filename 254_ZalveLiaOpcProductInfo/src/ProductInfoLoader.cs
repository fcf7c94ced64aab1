/*
 * Finds the single IProductInfoProvider export in the matching assemblies beside this one, using
 * MEF, and hands on that provider's product info and messages. Composition runs in the
 * constructor, so the import is already filled before any property is read.
 */
using System;
using System.IO;
using System.Reflection;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Generic;
using ZalveLia.Opc.ProductInfo.Api;

namespace ZalveLia.Opc.ProductInfo
{
    /// <summary>
    /// Loader of the ProductInfo
    /// </summary>
    internal class ProductInfoLoader
    {
        #region Fields

        /// <summary>
        /// Product Info Provider 
        /// </summary>
        [Import(typeof(IProductInfoProvider))]
        private IProductInfoProvider _productInfoProvider;
        #endregion

        #region Constructors

        internal ProductInfoLoader()
        {
            // If composition fails, for example with no matching export or more than one, the
            // constructor throws and no loader is returned.
            ImportProductInfo();
        }
        #endregion

        #region PublicProperties

        /// <summary>
        /// Product Info
        /// </summary>
        internal IProductInfo ProductInfo
        { 
            get
            {
                // Not cached here. Each read goes to the imported provider.
                return _productInfoProvider.ProductInfo;
            }            
        }

        /// <summary>
        /// Gets the messages of various providers.
        /// </summary>
        internal ICollection<string> ProviderMessages
        {
            get
            {
                return _productInfoProvider.ProviderMessages;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Import the providers with implementation of IProductInfo.
        /// </summary>
        private void ImportProductInfo()
        {
            // CodeBase is a file URI, so it is turned into a local path before its folder is
            // taken. That folder is the one the provider assemblies are searched in.
            string applicationFolder = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);

            AggregateCatalog catalog = new AggregateCatalog();
            // Only DLLs in that folder whose names fit the pattern are scanned for exports.
            // Subfolders are not searched.
            catalog.Catalogs.Add(new DirectoryCatalog(applicationFolder, "ZalveLia.OPC.*.dll"));

            CompositionContainer container = new CompositionContainer(catalog);
            // Fills the [Import] field of this instance from the catalog. A single Import needs
            // exactly one matching export.
            container.ComposeParts(this);
        }
        #endregion
    }
}
