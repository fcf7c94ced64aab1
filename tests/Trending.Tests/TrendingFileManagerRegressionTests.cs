using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Trending.Dto;
using Trending.FileManager;
using Xunit;

namespace Trending.Tests
{
    public class TrendingFileManagerRegressionTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "TrendingRegressionTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(this.root))
            {
                Directory.Delete(this.root, true);
            }
        }

        // Two traces sampled at different times: each value goes on the row of its own time, and
        // the other trace's field on that row stays empty.
        [Fact]
        public void ExportPutsTracesWithDifferentSampleTimesOnTheirOwnRows()
        {
            Guid speed = Guid.NewGuid();
            Guid torque = Guid.NewGuid();
            DateTime time = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Local);
            var configuration = new TrendConfiguration
            {
                SelectedParameters = new[]
                {
                    new TraceDefinition { Guid = speed, DeviceName = "Drive", Port = 1, ParameterId = 1, ParameterName = "Speed" },
                    new TraceDefinition { Guid = torque, DeviceName = "Drive", Port = 1, ParameterId = 2, ParameterName = "Torque" },
                },
            };
            Directory.CreateDirectory(this.root);
            string file = Path.Combine(this.root, "export.csv");

            TrendCsvExport.Export(file, configuration, new[]
            {
                new ParameterData { Guid = speed, Value = 1, ReadTime = time },
                new ParameterData { Guid = torque, Value = 2, ReadTime = time.AddMilliseconds(500) },
                new ParameterData { Guid = speed, Value = 3, ReadTime = time.AddSeconds(1) },
                new ParameterData { Guid = torque, Value = 4, ReadTime = time.AddMilliseconds(1500) },
            });

            Assert.Equal(new[]
            {
                "Time,Drive Port 1: 1-Speed,Drive Port 1: 2-Torque",
                "2024-05-01 10:00:00.000,1,",
                "2024-05-01 10:00:00.500,,2",
                "2024-05-01 10:00:01.000,3,",
                "2024-05-01 10:00:01.500,,4",
            }, File.ReadAllLines(file));
        }

        // With one capture kept, a later capture stopped with no data must not replace the saved
        // one: saving again keeps the first capture's samples.
        [Fact]
        public void AnEmptyCaptureDoesNotWipeTheSavedCapture()
        {
            DateTime start = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            Guid trace = Guid.NewGuid();
            List<ParameterData> samples = Enumerable.Range(0, 5)
                .Select(i => new ParameterData { Guid = trace, Value = i, ReadTime = start.AddMilliseconds(i * 10) }).ToList();
            string temp = Path.Combine(this.root, "Temp");
            string project = Path.Combine(this.root, "Project");
            using (var manager = new TrendDataManager())
            {
                manager.StartSavingTrendData(temp);
                manager.Write(samples);
                manager.StopSavingTrendData();
                manager.SavePendingData(project);

                manager.StopSavingTrendData();
                manager.StartSavingTrendData(temp);
                manager.StopSavingTrendData();
                manager.SavePendingData(project);

                Assert.Equal(samples, manager.GetTrendData(project));
            }
        }
    }
}
