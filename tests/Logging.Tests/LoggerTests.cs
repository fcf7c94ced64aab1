using System;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using SELDALOR.Logger;
using TORLELIX.Logger;
using Xunit;

namespace Logging.Tests
{
    // One class, so that the tests sharing log4net's repository never run side by side.
    public class LoggerTests
    {
        private readonly MemoryAppender memory = new MemoryAppender();
        private readonly ILoggerRepository repository = LogManager.GetRepository(typeof(CCWLogger).Assembly);

        public LoggerTests()
        {
            repository.ResetConfiguration();
            memory.ActivateOptions();
            BasicConfigurator.Configure(repository, memory);
        }

        private void SetLevel(string loggerName, Level level)
        {
            ((log4net.Repository.Hierarchy.Logger)LogManager.GetLogger(repository.Name, loggerName).Logger).Level = level;
        }

        private string[] Written(Level level)
        {
            return memory.GetEvents().Where(e => e.Level == level).Select(e => e.RenderedMessage).ToArray();
        }

        [Fact]
        public void CCWLoggerWritesAtTheLevelAskedAndNoneBelowTheConfiguredLevel()
        {
            SetLevel("__CCWLogger__", Level.Info);
            CCWLogger logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            logger.Debug("hidden");
            logger.DebugFormat("hidden {0}", 1);
            logger.Info("shown");
            logger.WarnFormat("port {0}", 44818);

            Assert.Empty(Written(Level.Debug));
            Assert.Equal(new[] { "Logging.Tests.LoggerTests | shown" }, Written(Level.Info));
            Assert.Equal(new[] { "Logging.Tests.LoggerTests | port 44818" }, Written(Level.Warn));
        }

        [Fact]
        public void GsrAndBelmemexLoggersAreConfiguredApart()
        {
            SetLevel("__GSRLogger__", Level.Error);
            SetLevel("__BELMEMEXLogger__", Level.Debug);

            GSRLogger.GetLogger("GsrException").Info("hidden");
            GSRLogger.GetLogger("GsrException").Error("device lost");
            BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType).Debug("packet");

            Assert.Empty(Written(Level.Info));
            Assert.Equal(new[] { "GsrException | device lost" }, Written(Level.Error));
            Assert.Equal(new[] { "Logging.Tests.LoggerTests | packet" }, Written(Level.Debug));
        }

        [Fact]
        public void DebugIfAppKeyWritesOnlyWhenTheKeyIsSet()
        {
            CCWLogger logger = CCWLogger.GetLogger(typeof(LoggerTests));

            logger.DebugIfAppKey("Send: 1", "PacketTrace");
            logger.DebugIfAppKey("Send: 2", "NoSuchKey");
            GSRLogger.GetLogger(typeof(LoggerTests)).DebugIfAppKey("Receive: 3", "NoSuchKey");

            Assert.Equal(new[] { "Logging.Tests.LoggerTests | Send: 1" }, Written(Level.Debug));
        }

        [Fact]
        public void CommsExceptionPoliciesLogTheFaultAtErrorBeforeAbsorbingIt()
        {
            new SELDALOR.CCWCommsExceptions.PipeCommsExceptionPolicy().Process(() => throw new IOException("pipe closed"));
            new TORLELIX.CommsException.PipeCommsExceptionPolicy().Process(() => throw new TimeoutException("no answer"));

            string[] errors = Written(Level.Error);
            Assert.Equal(2, errors.Length);
            Assert.StartsWith("SELDALOR.CCWCommsExceptions.PipeCommsExceptionPolicy | System.IO.IOException: pipe closed", errors[0]);
            Assert.StartsWith("TORLELIX.CommsException.PipeCommsExceptionPolicy | System.TimeoutException: no answer", errors[1]);
        }

        private sealed class CipWrapper : TORLELIX.CIPProtocols.CIPConnectionWrapper
        {
            public CipWrapper() : base(null) { }
            public void Report(int result) { ProcessErrorCode(result); }
        }

        [Fact]
        public void CipTransferLogsEachPipeStatusAtError()
        {
            var wrapper = new CipWrapper();
            wrapper.Report((int)TORLELIX.CIPProtocols.OnlineAction.PipeErrorCode.TimeOut);
            wrapper.Report((int)TORLELIX.CIPProtocols.OnlineAction.PipeErrorCode.CipConnectionLost);
            wrapper.Report(0x08);

            const string source = "TORLELIX.CIPProtocols.CIPConnectionWrapper | ";
            Assert.Equal(new[] { source + "I/O operation did not complete in time", source + "Connection lost.",
                source + "Unknown error code during CIP transfer." }, Written(Level.Error));
        }
    }
}
