using System;
using System.ComponentModel.Design;
using Xunit;
using ZalveLia.Acf;

namespace Acf.Tests
{
    public class ServiceLookupTests
    {
        [Fact]
        public void ServicesAndSubpartsAreFoundUpTheParentChain()
        {
            var services = new ServiceContainer();
            var formatProvider = System.Globalization.CultureInfo.InvariantCulture;
            services.AddService(typeof(IFormatProvider), formatProvider);
            var provider = new AcfServiceProviderElement { AlternateServiceProvider = services };
            var child = new AcfElement { Parent = provider };

            Assert.Same(formatProvider, AcfPart.GetServiceFromElement<IFormatProvider>(child));
            Assert.Same(formatProvider, AcfPart.GetServiceFromPart(child, typeof(IFormatProvider)));
            Assert.Null(AcfPart.GetServiceFromElement<System.Collections.IComparer>(child));
            Assert.Same(provider, AcfPart.FindSubpart<IAcfServiceProviderElement>(child));
            Assert.Same(child, AcfPart.FindSubpart<IAcfElement>(child));
        }
    }
}
