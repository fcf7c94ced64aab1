using System;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using Moq;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ServicesProvider;
using TORLELIX.StateManager;

namespace StateManager.Tests
{
    /// <summary>
    /// A GSR safety relay in process, seen through the model's own interfaces: an online session
    /// (as 242's OnlineSession, which creates the state manager with itself), the project's device
    /// configuration and data manager, registered where the state manager looks them up.
    /// </summary>
    public class InProcessDevice
    {
        public readonly Mock<IOnlineSession> Session = new Mock<IOnlineSession>();
        public readonly Mock<IDeviceConfiguration> Project = new Mock<IDeviceConfiguration>();
        public readonly Mock<IDeviceDataManager> DataMgr = new Mock<IDeviceDataManager>();
        public readonly GSRStateManager Manager;
        public readonly MemoryAppender Log = new MemoryAppender();

        public bool PathSelectable = true;
        public bool Connected;
        public Action OnConnect = () => { };

        public InProcessDevice()
        {
            var repository = LogManager.GetRepository(typeof(GSRLogger).Assembly);
            repository.ResetConfiguration();
            Log.ActivateOptions();
            BasicConfigurator.Configure(repository, Log);

            Session.Setup(s => s.SelectOnlinePath()).Returns(() => PathSelectable);
            Session.Setup(s => s.ConnectToDevice()).Returns(() => { OnConnect(); Connected = true; return true; });
            Session.Setup(s => s.IsConnected).Returns(() => Connected);
            Session.Setup(s => s.IsOnline).Returns(() => Connected);
            Session.Setup(s => s.UploadCIPObject(It.IsAny<IConfigObject>())).Returns(true);

            Project.Setup(p => p.CheckCompatibility(It.IsAny<IConfigObject>())).Returns(0);
            DataMgr.Setup(d => d.ActiveDeviceConfiguration).Returns(Project.Object);
            DataMgr.Setup(d => d.CreateCIPObjByKey(CIPDefConsts.CIP_IdentityObj)).Returns(() => Mock.Of<IConfigObject>());

            GsrServicesProvider.Instance.CleanUp();
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceDataManager), DataMgr.Object);
            Manager = new GSRStateManager(Session.Object);
        }

        /// <summary>The state changes the manager logged, "From -> To".</summary>
        public string[] Transitions()
        {
            const string marker = " state to ";
            return Log.GetEvents().Select(e => e.RenderedMessage)
                .Where(m => m.Contains("| Change ") && m.Contains(marker))
                .Select(m =>
                {
                    var tail = m.Substring(m.IndexOf(marker) + marker.Length).TrimEnd('.');
                    var parts = tail.Split(new[] { " from " }, StringSplitOptions.None);
                    return Short(parts[1]) + " -> " + Short(parts[0]);
                }).ToArray();
        }

        private static string Short(string typeName)
        {
            return typeName.Substring(typeName.LastIndexOf('.') + 1);
        }
    }
}
