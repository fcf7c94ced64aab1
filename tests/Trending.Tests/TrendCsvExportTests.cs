using System;
using System.IO;
using Trending.Dto;
using Trending.FileManager;
using Xunit;

namespace Trending.Tests
{
    public class TrendCsvExportTests
    {
        [Fact]
        public void ExportWritesSettingsThenOneRowPerTime()
        {
            Guid trace = Guid.NewGuid();
            DateTime time = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Local);
            var configuration = new TrendConfiguration
            {
                SampleRate = new Time { Value = 10, Unit = TimeUnit.Milliseconds },
                CaptureSizeType = CaptureSizeType.Samples,
                CaptureSize = new CaptureSizeConfiguration { Size = 500, TimeInSeconds = 9 },
                SelectedParameters = new[] { new TraceDefinition { Guid = trace, DeviceName = "Drive", Port = 2, ParameterId = 10, ParameterName = "Speed" } },
            };
            string file = Path.GetTempFileName();
            try
            {
                TrendCsvExport.Export(file, configuration, new[]
                {
                    new ParameterData { Guid = trace, Value = 1.5, ReadTime = time },
                    new ParameterData { Guid = trace, Value = null, ReadTime = time.AddSeconds(1) },
                });

                string[] lines = File.ReadAllLines(file);
                Assert.Equal("Capture Size,500", lines[2]);
                Assert.Equal("Time,Drive Port 2: 10-Speed", lines[3]);
                Assert.Equal("2024-05-01 10:00:00.000,1.5", lines[4]);
                Assert.Equal("2024-05-01 10:00:01.000,", lines[5]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
