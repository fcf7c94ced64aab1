using System;
using Diag = System.Diagnostics;
using log4net;
// ReSharper disable PossibleNullReferenceException
namespace ZalveLia.MLConverter
{
    /// <summary>
    /// This class provides access to the log4net logger registered in the singleton ServiceProviderContainer.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Resolves the logger on every call rather than caching it, so it only works after the
        /// ServiceProviderContainer singleton has a service provider; it throws instead of
        /// returning null.
        /// </summary>
        public static ILog GetLogger()
        {
            if (ZalveLia.Acf.Core.Rights.Singleton<ServiceProviderContainer>.Instance.ServiceProvider == null)
                throw new InvalidOperationException("ServiceProviderContainer is not initialized.");

            var result = ZalveLia.Acf.Core.Rights.Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(ILog)) as ILog;
            // The registered service may be missing or of another type; both cases end here as an
            // exception.
            if (result == null)
                throw new InvalidOperationException("log4net.ILog service is unavailable.");

            return result;
        }
    }
}
// ReSharper restore PossibleNullReferenceException
