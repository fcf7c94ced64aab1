using System;
using System.IO;
using System.Text;
using log4net;
using LogicEngineStandIn;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Xunit;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.MLConverter;
using ZalveLia.MLConverter.Vsx;

namespace Workbench.Tests
{
    public class LegacyConverterTests
    {
        // The package's services: its report service and log; the others it asks the shell for.
        private sealed class Services : IServiceProvider
        {
            private readonly ReportGenerator _reports = new ReportGenerator();
            public object GetService(Type serviceType)
            {
                if (serviceType == typeof(IReportGenerator)) return _reports;
                if (serviceType == typeof(ILog)) return LogManager.GetLogger("LegacyConverterTests");
                return Package.GetGlobalService(serviceType);
            }
        }

        // Job: a legacy program file that doesn't parse is refused before the workbench project is
        // touched, and the conversion report names the line and column of the fault.
        [Fact]
        public void FileThatDoesNotParseIsRefusedWithItsPositionInTheReport()
        {
            var folder = Path.Combine(Path.GetTempPath(), "mlconv-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The workbench's shell with no project open: its solution, the output window that the
            // project system registers, and its error list.
            HostShell.Instance.CloseProject();
            var errorList = new Fake(typeof(IVsTaskList), typeof(IVsErrorList)).As<IVsTaskList>();
            HostShell.Instance.OtherServices = g => g == typeof(IAcfSolution).GUID ? HostShell.Instance.Solution
                : g == typeof(IAcfOutput).GUID ? VsOutput.Instance : g == typeof(SVsErrorList).GUID ? errorList : (object)null;
            Singleton<ServiceProviderContainer>.Instance.ServiceProvider = new Services();
            var file = Path.Combine(folder, "bad.slc");
            File.WriteAllText(file, "START Bul.1761 1761-L16BWA\r\n\"MicroLogix 1000\"\r\nPROJECT \"DEMO\"\r\n2 \"MAIN\"\r\n" +
                "LADDER 2\r\n(RUNG 0)\r\nSOR XIC I:0/0 OTE OTE( O:0/0 EOR\r\n");
            try
            {
                var state = new MlConverter(new MlConverterParameter(folder, file, null, null, null, null, "2080-LC50-48QWB-SIM", false,
                    Encoding.UTF8, false, false, 3, folder, "mapping.xml", "12.0"), new ConversionLoader()).Convert();

                Assert.Equal(FinishState.Error, state);
                var rows = File.ReadAllLines(Path.Combine(folder, ConversionLoader.ConversionReportName));
                Assert.Equal("Order,Category,Program,Line,Column,Description", rows[0]);
                Assert.StartsWith("1,Error," + file + ",7,22,", rows[1]);
            }
            finally
            {
                HostShell.Instance.OtherServices = null;
                Directory.Delete(folder, true);
                Singleton<ServiceProviderContainer>.Instance.ServiceProvider = null;
            }
        }
    }
}
