/*
 * Builds the product info once, on first read of ProductInfo, by running ProductInfoLoader, and
 * keeps the provider messages from that same run. ProviderMessages is only filled as a side effect
 * of that first read.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Opc.ProductInfo.Api;

namespace ZalveLia.Opc.ProductInfo
{
    /// <summary>
    /// Interface to various OPC product properties
    /// </summary>
    public static class ProductInfoInstance
    {
        /// <summary>
        /// Product Info
        /// </summary>
        public static IProductInfo ProductInfo
        {
            get
            {
                // The first read runs InitializeProductInfo; later reads return the cached result.
                // Lazy's default mode runs the factory on only one thread at a time.
                return _productInfo.Value;
            }            
        }

        /// <summary>
        /// Gets the messages of various providers.
        /// </summary>
        public static ICollection<string> ProviderMessages
        {
            get
            {
                // Returns null until ProductInfo has been read at least once, because only
                // InitializeProductInfo assigns this field.
                return _providerMessages;
            }
        }

        private static ICollection<string> _providerMessages;

        private static readonly Lazy<IProductInfo> _productInfo = new Lazy<IProductInfo>(new Func<IProductInfo>(InitializeProductInfo));
        
        private static IProductInfo InitializeProductInfo()
        {
            ProductInfoLoader loader = new ProductInfoLoader();

            // Copied before the loader goes out of scope, so both values come from the same
            // composed provider.
            _providerMessages = loader.ProviderMessages;

            return loader.ProductInfo;
        }
    }
}
