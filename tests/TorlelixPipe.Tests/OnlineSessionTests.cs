using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using TORLELIX.Communication;
using TORLELIX.DeviceConfiguration;
using TORLELIX.DeviceConfiguration.CIPDataType;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using Xunit;

namespace TorlelixPipe.Tests
{
    /// <summary>
    /// The communication layer (242): an online session made by the session manager reaches the
    /// controller stand-in through its own pipe server (215) and client (098), in this process;
    /// and the simulator's configuration store.
    /// The device data manager and meta data that the package registers are answered by
    /// <see cref="Answers{T}"/>, with the system status object built from 129's classes.
    /// </summary>
    [Collection("CommConfig")]
    public class OnlineSessionTests : IDisposable
    {
        private readonly OnlineSessionManager manager_;
        private readonly IDeviceMetaData metaData_;

        public OnlineSessionTests()
        {
            new PipeServerClientTests(); // lays the browser list that the pipe server reads
            metaData_ = Answers<IDeviceMetaData>.Make((name, args) => name == "get_DeviceId" ? "GSR1" : (object)"SystemStatus");
            var dataMgr = Answers<IDeviceDataManager>.Make((name, args) => name == "get_ActiveDeviceId" ? "GSR1" : (object)NewSystemStatus());
            GsrServicesProvider.Instance.RemoveServiceProvider(typeof(IDeviceDataManager));
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceDataManager), dataMgr);
            manager_ = new OnlineSessionManager();
        }

        public void Dispose()
        {
            manager_.CleanUp();
            GsrServicesProvider.Instance.RemoveServiceProvider(typeof(IDeviceDataManager));
        }

        private static IConfigObject NewSystemStatus()
        {
            var status = new CIPFile { ClassCode = 0x37, InstanceID = 0x207, MajorRev = 1, MinorRev = 0 };
            foreach (string name in new[] { SystemStatusFullNames.InternalMode, SystemStatusFullNames.ErrorState, SystemStatusFullNames.VerifiedState })
                status.AddToCIPDataTypeMap(name, new CipDigital<byte>(status) { ValueType = typeof(byte), BuffSize = 1 });
            return status;
        }

        [Fact]
        public void SessionConnectsThroughItsPipeServerAndIsKeptPerDevice()
        {
            var session = (OnlineSession)manager_.CreateOnlineSession(metaData_);
            Assert.Same(session, manager_.CreateOnlineSession(metaData_));
            Assert.Same(session, manager_.ActiveSession);

            session.OnlinePath = "AB_ETHIP-1\\127.0.0.1";
            Assert.True(session.ConnectToDevice());
            Assert.True(session.IsConnected);

            session.DisconnectFromDevice();
            Assert.False(session.IsConnected);
        }

        [Fact]
        public void SimulatorConfigurationKeepsTheFirstObjectOfAKeyAndListsThemByCategory()
        {
            var config = new GSRSimulatorDeviceConfiguration(metaData_);
            var port = new CIPObject { ClassCode = 0xF5, InstanceID = 1 };
            port.Categories.Add(ConfigObjCategory.CAT_NonSafety);
            var ethernet = new CIPObject { ClassCode = 0xF6, InstanceID = 1 };
            ethernet.Categories.AddRange(new[] { ConfigObjCategory.CAT_NonSafety, ConfigObjCategory.CAT_Ethernet });
            var fileB = new CIPSafetyConfigFile(eProcessorType.Processor_B, (byte)SafetyFileKind.IOConfig) { ClassCode = 0x37, InstanceID = 2 };
            var fileA = new CIPSafetyConfigFile(eProcessorType.Processor_A, (byte)SafetyFileKind.IOConfig) { ClassCode = 0x37, InstanceID = 1 };
            fileA.Categories.Add(ConfigObjCategory.CAT_Safety);
            fileB.Categories.Add(ConfigObjCategory.CAT_Safety);
            foreach (IConfigObject obj in new IConfigObject[] { port, ethernet, fileB, fileA, new CIPObject { ClassCode = 0xF5, InstanceID = 1 } })
                config.AddCIPObj(obj);

            Assert.Equal(4, config.DeviceConfig.Count);
            Assert.Same(port, config.GetCIPObj("00F50001"));
            Assert.Null(config.GetCIPObj("0099"));
            Assert.Equal(new IConfigObject[] { port }, config.NonSafetyConfig);
            Assert.Equal(new IConfigObject[] { ethernet }, config.EthernetConfg);
            Assert.Equal(new IConfigObject[] { fileA, fileB }, config.SafetyConfig);
        }

        /// <summary>
        /// An interface whose calls are answered by one function of the member's name and
        /// arguments; members of value type that it leaves null answer their default.
        /// </summary>
        private class Answers<T> : RealProxy
        {
            private readonly Func<string, object[], object> answer_;

            private Answers(Func<string, object[], object> answer) : base(typeof(T))
            {
                answer_ = answer;
            }

            public static T Make(Func<string, object[], object> answer)
            {
                return (T)new Answers<T>(answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Type returned = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object value = answer_(call.MethodName, call.Args);
                if (value != null && !returned.IsInstanceOfType(value))
                    value = null;
                if (value == null && returned.IsValueType && returned != typeof(void))
                    value = Activator.CreateInstance(returned);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
