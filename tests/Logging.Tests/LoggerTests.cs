using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Repository;
using SELDALOR.Logger;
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

        private string[] Written(Level level)
        {
            return memory.GetEvents().Where(e => e.Level == level).Select(e => e.RenderedMessage).ToArray();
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
