/*
 * Holds a settable IServiceProvider, which ShellOutput reads through the singleton instance.
 */
using System;

namespace ZalveLia.MLConverter
{
    public class ServiceProviderContainer
    {
        public IServiceProvider ServiceProvider { get; set; }
    }
}
