using System;
using System.Collections.Generic;
using SELDALOR.Framework.Types;
using SELDALOR.NavigationService;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using Xunit;

namespace IOFramework.Tests
{
    public class FrameworkTypesTests
    {
        private class PageHandler : INavigationHandler
        {
            public readonly List<INavigationContext> Handled = new List<INavigationContext>();

            public bool CanHandleNavigation(INavigationContext context)
            {
                return context is PlugInModulePageNavigationContext;
            }

            public void HandleNavigation(INavigationContext context)
            {
                Handled.Add(context);
            }
        }

        // A build error of a plug-in module navigates through the service to the module page handler.
        [Fact]
        public void NavigationServiceHandsModulePageToFirstAcceptingHandler()
        {
            var service = new NavigationService();
            var first = new PageHandler();
            var second = new PageHandler();
            var page = new PlugInModulePageNavigationContext("Slot 2", Guid.NewGuid());
            Assert.False(service.NavigateTo(page));

            service.RegisterNavigationHandler(first);
            service.RegisterNavigationHandler(second);
            Assert.True(service.NavigateTo(page));
            Assert.False(service.NavigateTo(new PvcTagListNavigationContext("Tag1")));
            Assert.Same(page, Assert.Single(first.Handled));
            Assert.Empty(second.Handled);

            service.UnregisterNavigationHandler(first);
            Assert.True(service.NavigateTo(page));
            Assert.Single(second.Handled);
        }

        // A plug-in module's profile gives its default configuration as hex bytes, "0x" optional.
        [Fact]
        public void PlugInModuleDefaultConfigIsReadAsHexBytes()
        {
            var module = new UPIOModule { NumOfConfigByte = 4 };
            module.InitDefConfData("0x01,0x00,1F,FF");
            Assert.Equal(new byte[] { 1, 0, 0x1F, 0xFF }, module.DefConfData);
        }

        [Fact]
        public void ExpansionModuleOfProductType7IsDigitalOthersAnalog()
        {
            var module = new ExpansionIOModule();
            module.Init(false, 1, 7, 1147, 1, 0, 16, 0, new byte[0]);
            Assert.Equal(eExpansionIOAnalogDigital.Digital, module.Type);
            module.Init(false, 1, 10, 1161, 1, 4, 0, 6, new byte[12]);
            Assert.Equal(eExpansionIOAnalogDigital.Analog, module.Type);
        }
    }
}
