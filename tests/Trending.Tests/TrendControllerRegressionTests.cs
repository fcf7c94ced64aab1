using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LORLEVEX.Comm;
using Trending.Common;
using Trending.Controller;
using Trending.Dto;
using Trending.Lanretec;
using Xunit;

namespace Trending.Tests
{
    public class TrendControllerRegressionTests
    {
        [Fact]
        public void ARestartedCaptureStampsItsSamplesAtTheirOwnTimeOnly()
        {
            var config = new TrendConfiguration
            {
                SampleRate = new Time { Value = 100, Unit = TimeUnit.Milliseconds },
                SelectedParameters = new TraceDefinition[0],
                Trigger = new TriggerConfiguration { TriggerType = TriggerType.Manual },
                CaptureSizeType = CaptureSizeType.Time,
                CaptureSize = new CaptureSizeConfiguration { Size = 1000, TimeInSeconds = 60 }
            };
            using (var trend = new TrendController(new ITrendProvider[0], new CommConnectionTrendNodeProvider(new CommConnection[0])))
            {
                trend.UpdateTrendConfiguration(config);
                // The capture is started again while it runs, as a user may press start again.
                trend.StartTrendDataCollection();
                Thread.Sleep(300);
                trend.StartTrendDataCollection();
                trend.UdpateReads(Guid.NewGuid(), 1.0);
                Thread.Sleep(1000);

                IList<ParameterData> reads = trend.GetTrendValues().Reads;
                DateTime now = DateTime.Now;
                Assert.NotEmpty(reads);
                // One stamping thread stamps each sample at its scheduled time, never ahead of the clock.
                Assert.True(reads.Max(r => r.ReadTime) <= now.AddMilliseconds(50), "samples stamped ahead of the clock");
            }
        }
    }
}
