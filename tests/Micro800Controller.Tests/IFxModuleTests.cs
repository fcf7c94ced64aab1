using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SELDALOR.IOFramework;
using Xunit;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The analog input expansion modules IF4 and IF8 (094) in the I/O framework's catalog, checked by
    /// their alarm validator through the module manager as the workbench's build does.
    /// </summary>
    public class IFxModuleTests
    {
        private static IIOModuleManager Manager()
        {
            // The plug-ins are installed and the framework started once, by the catalog's tests.
            RuntimeHelpers.RunClassConstructor(typeof(IOModuleCatalogTests).TypeHandle);
            return IOModuleManagerCreator.GetIOModuleManagerInstance();
        }

        // IF4 channel 0 (enabled, engineering units, 0 to 10 V): an HH alarm of 12.000 V is past the
        // range's end (10.500 V) and is refused with the validator's message; 10.000 V is kept.
        [Fact]
        public void AnIF4AlarmPastItsRangeIsRefused()
        {
            byte[] config = new byte[42];
            config[0] = 0x40;
            config[1] = 0x80 | 0x01;
            BitConverter.GetBytes((short)12000).CopyTo(config, 10);
            BitConverter.GetBytes((short)9000).CopyTo(config, 18);
            List<string> errors;
            Assert.False(Manager().ValidateModuleConfigData(null, 1, 10, 208, 0x0101, config, out errors));
            Assert.StartsWith("Channel 0: HHA input value exceeds input value range 10.5.", errors.Single());

            BitConverter.GetBytes((short)10000).CopyTo(config, 10);
            Assert.True(Manager().ValidateModuleConfigData(null, 1, 10, 208, 0x0101, config, out errors));
        }

        // IF8 channel 7 (4 to 20 mA): the alarms sit at offset 18 after eight channel words; an H
        // alarm of 2.000 mA under the range's start (3.200 mA) is refused; a disabled channel is not checked.
        [Fact]
        public void AnIF8AlarmUnderItsRangeIsRefusedOnlyOnAnEnabledChannel()
        {
            byte[] config = new byte[82];
            config[14] = 0x20;
            config[15] = 0x80 | 0x01;
            BitConverter.GetBytes((short)21000).CopyTo(config, 18 + 14);
            BitConverter.GetBytes((short)2000).CopyTo(config, 34 + 14);
            BitConverter.GetBytes((short)3200).CopyTo(config, 50 + 14);
            BitConverter.GetBytes((short)3200).CopyTo(config, 66 + 14);
            List<string> errors;
            Assert.False(Manager().ValidateModuleConfigData(null, 1, 10, 206, 0x0101, config, out errors));
            Assert.StartsWith("Channel 7: HA input value exceeds LLA input value range 3.2.", errors.Single());

            config[15] = 0x01;
            Assert.True(Manager().ValidateModuleConfigData(null, 1, 10, 206, 0x0101, config, out errors));
        }
    }
}
