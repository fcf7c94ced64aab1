using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Shell;
using Moq;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;
using Xunit;

namespace SafetyLogic.Tests
{
    /// <summary>
    /// The safety logic editor model checks its program when the device is built: the model
    /// (084) hands itself to its validator (143), which reports one error task per fault. The host
    /// services the model reaches through GsrServicesProvider (device data manager, build
    /// manager, error list, SLE data manager) are played by mocks; the model, its files, the
    /// function block definitions and the validators are the project's own.
    /// </summary>
    public class SafetyLogicValidationTests
    {
        private const string DefinitionFile = "SafetyFunctionsDefinition";

        private readonly Mock<IBuildTaskManager> buildManager_ = new Mock<IBuildTaskManager>();
        private readonly List<ErrorTask> errorList_ = new List<ErrorTask>();
        private readonly Dictionary<string, ICIPSafetyConfigFile> cipFiles_ = new Dictionary<string, ICIPSafetyConfigFile>();
        private readonly SafetyLogicEditorModel model_;

        public SafetyLogicValidationTests()
        {
            var metaData = new Mock<IDeviceMetaData>();
            metaData.SetupGet(m => m.SMFMaxInstanceCount).Returns(24);
            metaData.SetupGet(m => m.LLAMaxInstanceCount).Returns(16);
            metaData.SetupGet(m => m.LLBMaxInstanceCount).Returns(16);
            metaData.SetupGet(m => m.SOFMaxInstanceCount).Returns(16);
            metaData.SetupGet(m => m.FunctionBlockDefinitionFileName).Returns(DefinitionFile);
            // Keys of the device's safety files (class and instance, chosen for the test).
            metaData.SetupGet(m => m.ConfigData).Returns(new List<CipObjInfoStruct>
            {
                new CipObjInfoStruct { Name = "AppPart1ProcessorA", Key = "00F50001" },
                new CipObjInfoStruct { Name = "AppPart2ProcessorA", Key = "00F50002" },
                new CipObjInfoStruct { Name = "IOConfigProcessorA", Key = "00F50003" },
            });
            // Each safety config file of the model lives in a CIP file of the device configuration.
            var deviceConfig = new Mock<IDeviceConfiguration>();
            deviceConfig.Setup(m => m.GetCIPObj(It.IsAny<string>())).Returns<string>(key =>
            {
                if (!cipFiles_.ContainsKey(key))
                {
                    var file = new Mock<ICIPSafetyConfigFile>();
                    file.SetupGet(f => f.IsSafetyConfigFile).Returns(true);
                    file.SetupProperty(f => f.ConfigUserData);
                    var fields = new Dictionary<int, ICIPField>();
                    file.Setup(f => f.GetField(It.IsAny<int>())).Returns<int>(offset =>
                    {
                        if (!fields.ContainsKey(offset))
                        {
                            byte[] buffer = null;
                            var field = new Mock<ICIPField>();
                            field.Setup(e => e.SetBuffer(It.IsAny<byte[]>())).Callback<byte[]>(b => buffer = b);
                            field.Setup(e => e.GetBuffer()).Returns(() => buffer);
                            fields[offset] = field.Object;
                        }
                        return fields[offset];
                    });
                    cipFiles_[key] = file.Object;
                }
                return cipFiles_[key];
            });
            var deviceData = new Mock<IDeviceDataManager>();
            deviceData.SetupGet(m => m.ActiveDeviceMetaData).Returns(metaData.Object);
            deviceData.SetupGet(m => m.ActiveDeviceConfiguration).Returns(deviceConfig.Object);
            var errorTasks = new Mock<IErrorTaskService>();
            errorTasks.Setup(m => m.AddErrorTask(It.IsAny<ErrorTask>(), It.IsAny<bool>()))
                      .Callback<ErrorTask, bool>((task, shown) => errorList_.Add(task));

            var services = GsrServicesProvider.Instance;
            services.CleanUp();
            services.AddServiceProvider(typeof(IDeviceDataManager), deviceData.Object);
            services.AddServiceProvider(typeof(IBuildTaskManager), buildManager_.Object);
            services.AddServiceProvider(typeof(IErrorTaskService), errorTasks.Object);

            // The data manager (024) creates the model by the class name in the device metadata.
            model_ = (SafetyLogicEditorModel)SLEDataModelCreator.CreateDataModel("TORLELIX.SLE.Model.SafetyLogicEditorModel");
            var definitions = new SafetyFunctionDefinitionParser(DefinitionFile);
            var sleData = new Mock<ISLEDataManager>();
            sleData.SetupGet(m => m.ActiveModel).Returns(model_);
            sleData.Setup(m => m.GetSafetyFunctionDefs(DefinitionFile)).Returns(definitions);
            services.AddServiceProvider(typeof(ISLEDataManager), sleData.Object);
        }

        private List<string> Build()
        {
            errorList_.Clear();
            buildManager_.Raise(m => m.BuildEvent += null, EventArgs.Empty);
            return errorList_.Select(t => t.Text).ToList();
        }

        /// <summary>
        /// Writes the program the way the editor's view model saves it: an E-stop on terminals 1
        /// and 2 feeds an LLB pass-through, which drives an immediate safety output wired to
        /// terminal 4.
        /// </summary>
        private void WriteEStopProgram(byte secondInput, byte outputTerminals)
        {
            var estop = new SMFParams { Type = ConstDefines.TwoChannelsBlockTypeId, Param4 = 1, Param3 = secondInput };
            model_.AppConfigPart1.SetSMFParams(estop, 0);
            model_.ExtraData.SetSmfExtraParams(new SMFExtraParams(1, (byte)PulseTestingType.None), 0);

            var passThrough = new LLBParams { Type = ConstDefines.PassThroughTypeId, Param0 = 0x01 };
            model_.AppConfigPart2.SetLLBParams(passThrough, 0);
            var connection = new LogicFunctionConnectionData(0, 4, 1);
            connection.SetPinConnectInformation(new PinConnectionInformation(ConnectedFunctionType.SMF, 0, false), 0);
            model_.ExtraData.SetLLBConnectionData(connection);

            model_.AppConfigPart2.SetSOFParams(new SOFParams { Type = 1, Param0 = 0 }, 0);
            model_.AppConfigPart2.SetOutputConfigParams(new OutputConfigParams { Param2 = outputTerminals }, 0);
        }

        [Fact]
        public void Build_ReportsEachFaultOfTheSafetyLogic()
        {
            WriteEStopProgram(secondInput: 2, outputTerminals: 0x10);
            Assert.Empty(Build());

            WriteEStopProgram(secondInput: 0, outputTerminals: 0);
            Assert.Equal(new[]
            {
                "Safety function 1 (E-Stop): input 2 is not defined.",
                "Safety output 1 (Immediate): the output is not connected to a terminal.",
            }, Build());
        }

        [Fact]
        public void ConfirmedResetOutput_NeedsAResetFunctionNamingIt()
        {
            WriteEStopProgram(secondInput: 2, outputTerminals: 0x10);
            // Type 2: immediate output with a confirmed (monitored) reset.
            model_.AppConfigPart2.SetSOFParams(new SOFParams { Type = 2, Param0 = 0 }, 0);
            Assert.Equal(new[] { "Safety output 1 (Immediate): no reset is defined." }, Build());

            // A reset function that names no output is itself reported.
            var reset = new SMFParams { Type = ConstDefines.ResetTypeId, Param4 = 3 };
            model_.AppConfigPart1.SetSMFParams(reset, 1);
            model_.ExtraData.SetSmfExtraParams(new SMFExtraParams(2, (byte)PulseTestingType.None), 1);
            Assert.Contains("Safety function 2 (Reset): the reset is not used by any safety output.", Build());

            reset.Param1 = 0x01;
            model_.AppConfigPart1.SetSMFParams(reset, 1);
            Assert.Empty(Build());
        }

        [Fact]
        public void PulseTesting_AsksForItsTestSources_AndRejectsAnUnknownMode()
        {
            WriteEStopProgram(secondInput: 2, outputTerminals: 0x10);
            model_.ExtraData.SetSmfExtraParams(new SMFExtraParams(1, (byte)PulseTestingType.OneTestSource), 0);
            Assert.Equal(new[] { "Safety function 1 (E-Stop): test source A is not defined." }, Build());

            model_.ExtraData.SetSmfExtraParams(new SMFExtraParams(1, 3), 0);
            var error = Assert.Throws<Exception>(() => Build());
            Assert.Equal("The '3' is not a valid PulseTestingType value", error.Message);
        }

        [Fact]
        public void SavedProgram_LoadsBackFromTheDeviceFiles()
        {
            WriteEStopProgram(secondInput: 2, outputTerminals: 0x10);
            model_.SaveSafetyConfigFiles();
            model_.ClearSafetyConfigFiles();
            Assert.Null(model_.ExtraData.GetLLBConnectionData(0));

            model_.LoadSafetyConfigFiles();
            var pin = model_.ExtraData.GetLLBConnectionData(0).GetPinConnectInformation(0);
            Assert.Equal(ConnectedFunctionType.SMF, pin.PinDataType);
            Assert.Equal(2, model_.AppConfigPart1.GetSMFParams(0).Param3);
            Assert.Empty(Build());
        }
    }
}
