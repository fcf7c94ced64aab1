using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDALOR.Expansion.IFx.ViewModel;
using SELDALOR.IOFramework;
using TorvaZa.ConnectedComponentsWorkbench.BuildTask;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using Xunit;

namespace Micro800Controller.Tests
{
    /// <summary>
    /// The analog input expansion modules IF4 and IF8 (094) in the I/O framework's catalog, checked by
    /// their alarm validator through the module manager as the workbench's build does, and an IF4 in
    /// the open project's slot 1 configured through its channel page model.
    /// </summary>
    [Collection("controller")]
    public class IFxModuleTests
    {
        private static IIOModuleManager Manager()
        {
            Workbench.OpenProject();
            return IOModuleManagerCreator.GetIOModuleManagerInstance();
        }

        // The job: an IF4 put in slot 1 of the project, its page manager made by the framework for the
        // module of the slot (the module editor's, its WPF view aside), which the workbench's module
        // keeper hands the slot's project object as its data accessor; channel 0's page model set
        // to 0 to 10 V in engineering units, HH 8.5 V, LL 0.5 V: the project's module holds the
        // channel's configuration word and alarms.
        [Fact]
        public void AnIF4ConfiguredInSlot1KeepsItsBytesInTheProject()
        {
            IIOModuleManager manager = Manager();
            var config = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
            config.InsertExpansionIO(config.FormatExpasnionIOConfigData(manager.GetIOModule(null, 1, 10, 208, 0x0101), 1));
            try
            {
                var pages = (IModuleConfigPageMgr)typeof(IOModuleManager).GetMethod("GetModuleProfileInstance", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(IOModuleManager.Instance, new object[] { (byte)ExpansionIOConfig.GetNEOModuleID(1) });
                var channel = new IFxViewModel(pages, 0, 10, CommDefs.IF4Page0ID);
                channel.ChannelEnable = true;
                using (new ControllerAccess.Tests.Setup.MessageBoxAnswer(DialogResult.Yes))
                    channel.SelectedInputRange = channel.InputRange.Select(r => Convert.ToByte(r.Value)).ToList().IndexOf(0x04);
                channel.SelectedDataFormat = channel.DataFormats.Select(f => Convert.ToByte(f.Value)).ToList().IndexOf(0x01);
                channel.HHAlarmChecked = true;
                channel.HHAlarmValue = 8.5M;
                channel.LLAlarmChecked = true;
                channel.LLAlarmValue = 0.5M;

                // Channel 0's word (enabled, engineering units, 0 to 10 V), HH at 10, LL at 26.
                byte[] data = (byte[])config.GetConfigDataFromDataModel(1)["Data"];
                Assert.Equal(0x8140, BitConverter.ToUInt16(data, 0));
                Assert.Equal(8500, BitConverter.ToInt16(data, 10));
                Assert.Equal(500, BitConverter.ToInt16(data, 26));
            }
            finally
            {
                config.DeleteExpansionIOModule(1);
            }
        }

        // The job: a build of the project whose IF4 in slot 1 has channel 0's HH alarm at 12.000 V,
        // past its range's end: the expansion module build task reports the module's error.
        [Fact]
        public void ABuildReportsAnIF4AlarmPastItsRange()
        {
            IIOModuleManager manager = Manager();
            var config = DeviceInfo.Instance.FindObject<ExpansionIOConfig>(SuperTDBConstants.GUID_ExpansionIOConfig);
            IDictionary<string, object> module = config.FormatExpasnionIOConfigData(manager.GetIOModule(null, 1, 10, 208, 0x0101), 1);
            var data = (byte[])module["Data"];
            data[0] = 0x40;
            data[1] = 0x80 | 0x01;
            BitConverter.GetBytes((short)12000).CopyTo(data, 10);
            config.InsertExpansionIO(module);
            try
            {
                List<Micro800BuildError> errors = new ExpansionModuleBuildTask().Execute();
                Assert.Contains(errors, e => e.Description.StartsWith("Channel 0: HHA input value exceeds input value range 10.5."));
            }
            finally
            {
                config.DeleteExpansionIOModule(1);
            }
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
