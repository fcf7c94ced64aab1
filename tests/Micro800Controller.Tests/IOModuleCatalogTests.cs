using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.IOFramework;
using Xunit;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The I/O framework (261), as a controller project's start attaches it, with the expansion-module
    /// plug-ins in ModulesToLoad beside the workbench's folder: the analog output module OF4 (249), the digital input modules IQ16 and
    /// IQ32T (052), IA8 (109) and IM8 (311), the digital output module OV16 (009), the power
    /// supply EP24VDC (161) and the analog input modules IF4 and IF8 (094).
    /// </summary>
    public class IOModuleCatalogTests
    {
        private static IIOModuleManager Manager
        {
            get
            {
                // The project's start hands the framework the workbench's module keeper.
                Workbench.OpenProject();
                return IOModuleManagerCreator.GetIOModuleManagerInstance();
            }
        }

        // The job: the catalog lists the modules of the installed plug-ins under their categories, and the
        // controller's plug-in modules from the controller database.
        [Fact]
        public void TheCatalogListsTheModulesOfThePlugIns()
        {
            Assert.NotNull(Manager);
            var items = new CCWModuleCatalog().GetCatalogItems();
            Assert.Equal(new[] { "Controllers/Expansion I/O/Analog 2085-IF4", "Controllers/Expansion I/O/Analog 2085-IF8", "Controllers/Expansion I/O/Analog 2085-OF4", "Controllers/Expansion I/O/Digital 2085-IA8", "Controllers/Expansion I/O/Digital 2085-IM8",
                    "Controllers/Expansion I/O/Digital 2085-IQ16", "Controllers/Expansion I/O/Digital 2085-IQ32T", "Controllers/Expansion I/O/Digital 2085-OV16", "Controllers/Expansion I/O/Other 2085-EP24VDC",
                    "Controllers/Plug-in Modules/Analog 2080-IF2", "Controllers/Plug-in Modules/Analog 2080-IF4", "Controllers/Plug-in Modules/Analog 2080-OF2",
                    "Controllers/Plug-in Modules/Analog 2080-RTD2", "Controllers/Plug-in Modules/Analog 2080-TC2",
                    "Controllers/Plug-in Modules/Communication 2080-DNET20", "Controllers/Plug-in Modules/Communication 2080-SERIALISOL",
                    "Controllers/Plug-in Modules/Digital 2080-IQ4", "Controllers/Plug-in Modules/Digital 2080-IQ4OB4", "Controllers/Plug-in Modules/Digital 2080-IQ4OV4",
                    "Controllers/Plug-in Modules/Digital 2080-OB4", "Controllers/Plug-in Modules/Digital 2080-OV4", "Controllers/Plug-in Modules/Digital 2080-OW4I",
                    "Controllers/Plug-in Modules/Other 2080-MEMBAK-RTC", "Controllers/Plug-in Modules/Other 2080-MEMBAK-RTC2", "Controllers/Plug-in Modules/Other 2080-MOT-HSC",
                    "Controllers/Plug-in Modules/Other 2080-SDMEMRTC-SC", "Controllers/Plug-in Modules/Other 2080-TRIMPOT6" },
                items.Select(i => i.Category + " " + i.Name));
        }

        // OF4 channel 0 (enabled, engineering units, 0 to 10 V) with its high clamp on: 12.000 V is
        // past the range's end (10.500 V) and is refused with the validator's message; 9.000 V is kept.
        [Fact]
        public void AnOF4ClampPastItsRangeIsRefused()
        {
            byte[] config = new byte[40];
            config[0] = 0x80;
            config[1] = 0x80 | 0x10 | 0x04;
            BitConverter.GetBytes((short)12000).CopyTo(config, 8);
            List<string> errors;
            Assert.False(Manager.ValidateModuleConfigData(null, 1, 10, 214, 0x0101, config, out errors));
            Assert.StartsWith("Channel 0: The high clamp is above the highest output value 10.5.", errors.Single());

            BitConverter.GetBytes((short)9000).CopyTo(config, 8);
            Assert.True(Manager.ValidateModuleConfigData(null, 1, 10, 214, 0x0101, config, out errors));
        }
    }
}
