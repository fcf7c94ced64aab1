using System;
using System.IO;
using System.Text;
using log4net;
using Xunit;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter;
using ZalveLia.MLConverter.Vsx;

namespace Workbench.Tests
{
    public class LegacyConverterTests
    {
        // The conversion's engine with only the CSV report attached, as the package's report service
        // feeds it; starting it would need the workbench project open in the IDE.
        private sealed class ReportOnlyEngine : IMlConverterEngine
        {
            private readonly ConversionReport _report = new ConversionReport { Verbosity = Microsoft.Build.Framework.LoggerVerbosity.Normal };
            private readonly ReportGenerator _reports;
            public bool Started;
            public ReportOnlyEngine(ReportGenerator reports) { _reports = reports; }
            public void Init(IMlConverterParameter parameters)
            {
                Singleton<ParameterProvider>.Instance.Parameter = parameters;
                _report.Parameters = Path.Combine(parameters.ConversionReportDirectoryPath, ConversionLoader.ConversionReportName);
                _report.Initialize(_reports);
            }
            public void Start() { Started = true; }
            public void Shutdown() { _report.Shutdown(); Singleton<ParameterProvider>.Instance.Parameter = null; }
        }

        private sealed class Services : IServiceProvider
        {
            public readonly ReportGenerator Reports = new ReportGenerator();
            public object GetService(Type serviceType)
            {
                if (serviceType == typeof(IReportGenerator)) return Reports;
                if (serviceType == typeof(ILog)) return LogManager.GetLogger("LegacyConverterTests");
                return null;
            }
        }

        // Job: a legacy program file that doesn't parse is refused before the workbench project is
        // touched, and the conversion report names the line and column of the fault.
        [Fact]
        public void FileThatDoesNotParseIsRefusedWithItsPositionInTheReport()
        {
            var services = new Services();
            Singleton<ServiceProviderContainer>.Instance.ServiceProvider = services;
            var folder = Path.Combine(Path.GetTempPath(), "mlconv-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, "bad.slc");
            File.WriteAllText(file, "START Bul.1761 1761-L16BWA\r\n\"MicroLogix 1000\"\r\nPROJECT \"DEMO\"\r\n2 \"MAIN\"\r\n" +
                "LADDER 2\r\n(RUNG 0)\r\nSOR XIC I:0/0 OTE OTE( O:0/0 EOR\r\n");
            var engine = new ReportOnlyEngine(services.Reports);
            try
            {
                var state = new MlConverter(new MlConverterParameter(folder, file, null, null, null, null, "2080-LC50-48QWB-SIM", false,
                    Encoding.UTF8, false, false, 3, folder, "mapping.xml", "12.0"), engine).Convert();

                Assert.Equal(FinishState.Error, state);
                Assert.False(engine.Started);
                var rows = File.ReadAllLines(Path.Combine(folder, ConversionLoader.ConversionReportName));
                Assert.Equal("Order,Category,Program,Line,Column,Description", rows[0]);
                Assert.StartsWith("1,Error," + file + ",7,22,", rows[1]);
            }
            finally
            {
                Directory.Delete(folder, true);
                Singleton<ServiceProviderContainer>.Instance.ServiceProvider = null;
            }
        }
    }
}
