/*
 * Fetches the IReportGenerator service from the shared service provider container. It throws
 * InvalidOperationException when the container has no provider yet or the provider returns nothing
 * of that type, so callers never get null.
 */
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using System;

namespace ZalveLia.MLConverter
{
    public static class Report
    {
        public static IReportGenerator GetReporter()
        {
            if (Singleton<ServiceProviderContainer>.Instance.ServiceProvider == null)
                throw new InvalidOperationException("ServiceProviderContainer is not initialized.");

            IReportGenerator reporter = Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(IReportGenerator)) as IReportGenerator;
            if (reporter == null)
                throw new InvalidOperationException("IReportGenerator service is unavailable.");

            return reporter;
        }
    }
}
