using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Trending.Dto;
using Trending.FileManager;
using Xunit;

namespace Trending.Tests
{
    public class TrendDataManagerTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "TrendingTests_" + Guid.NewGuid().ToString("N"));

        private static List<ParameterData> Samples(int count)
        {
            Guid trace = Guid.NewGuid();
            DateTime start = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            return Enumerable.Range(0, count).Select(i => new ParameterData
            {
                Guid = trace,
                Value = i % 3 == 0 ? (double?)null : i * 1.5,
                ReadTime = start.AddMilliseconds(i * 10),
                IsOverflowed = i == 1,
                IsTriggerPoint = i == 2 ? true : (bool?)null,
            }).ToList();
        }

        [Fact]
        public void CaptureIsSavedToTheProjectAndReadBack()
        {
            List<ParameterData> samples = Samples(250);
            string project = Path.Combine(this.root, "Project");
            using (var manager = new TrendDataManager())
            {
                manager.StartSavingTrendData(Path.Combine(this.root, "Temp"));
                manager.Write(samples.Take(100).ToList());
                manager.Write(samples.Skip(100).ToList());
                manager.SavePendingData(project);

                List<ParameterData> read = manager.GetTrendData(project).ToList();

                Assert.True(File.Exists(Path.Combine(project, "Capture1", "1.avro")));
                Assert.Equal(samples, read);
                Assert.True(read[2].IsTriggerPoint);
                Assert.Null(read[3].IsTriggerPoint);
                Assert.Equal(DateTimeKind.Utc, read[0].ReadTime.Kind);
            }
        }

        [Fact]
        public void PointLimitKeepsTheNewestSamples()
        {
            List<ParameterData> samples = Samples(50);
            string project = Path.Combine(this.root, "Project");
            using (var manager = new TrendDataManager())
            {
                manager.StartSavingTrendData(Path.Combine(this.root, "Temp"), 20);
                manager.Write(samples);
                manager.SavePendingData(project);

                Assert.Equal(samples.Skip(30), manager.GetTrendData(project));
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(this.root))
            {
                Directory.Delete(this.root, true);
            }
        }
    }
}
