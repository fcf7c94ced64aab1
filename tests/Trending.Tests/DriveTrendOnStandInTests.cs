using System;
using System.Collections.Concurrent;
using System.IO;
using DpiDriveStandIn;
using DriveOperations.Tests;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;
using Trending.Common.Nodes;
using Trending.Dto;
using Trending.Lanretec;
using Xunit;

namespace Trending.Tests
{
    /// <summary>
    /// Trend of one parameter of a live DPI drive (the stand-in), as the trend window makes it: the node
    /// comes from the connection through the trend's node provider and the catalog's DPI identification,
    /// the trace is scaled by the drive's family, and the samples follow the value on the drive.
    /// </summary>
    public sealed class DriveTrendOnStandInTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "DriveTrend-" + Guid.NewGuid().ToString("N"));
        private readonly ObjectCatalog m_previousCatalog = ObjectCatalog.Default;

        public void Dispose() => DpiStandInDrive.Restore(m_previousCatalog, m_folder);

        // P4 Maximum Freq: raw 0..4000, default and value 600, one decimal (60.0 Hz); the status item 4.
        /// <summary>The catalog (DPI node of family 0x32, its module data, the DPI identification) and the drive file.</summary>
        private string WriteCatalogAndDrive() => DpiStandInDrive.Write(m_folder, 0x32, "DPI Trend", new[] { (4, "81103", "0,FA0,258", "Maximum Freq", "Hz", "258") },
            ("IdCreate_StdDrive.iux", "<Connection Type=\"LORLEVEX.Model.StdDrive.Connections.DpiCommConnection\" Assembly=\"LORLEVEX.Model.StdDrive.Connections\" />"));

        /// <summary>Waits up to five seconds for a sample with the value.</summary>
        private static bool SampleArrives(BlockingCollection<double?> samples, double value)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(5);
            while (samples.TryTake(out double? sample, end - DateTime.UtcNow > TimeSpan.Zero ? end - DateTime.UtcNow : TimeSpan.Zero))
                if (sample == value)
                    return true;
            return false;
        }

        [Fact]
        public void TheTrendOfADriveParameterIsScaledByItsFamilyAndFollowsTheDrive()
        {
            Response<INode> loaded = new IuuxImport().Import(WriteCatalogAndDrive(), null);
            Assert.True(loaded.Result.IsSuccess(), "the drive file did not load");
            DpiDriveState drive = DpiDriveState.FromNode((IDpiNode)loaded.Data);
            var connection = new DpiDriveConnection(drive);
            Assert.True(connection.Open("DPI stand-in").IsSuccess());

            var device = (TrendDriveNode)Assert.Single(new CommConnectionTrendNodeProvider(new[] { connection }).GetNodes());
            TraceDefinition trace = device.GetTraceDefinition(new SelectedParameter { Id = 4, Port = 0, Name = "P4", Guid = Guid.NewGuid(), DeviceIdentifier = device.DeviceIdentifier });
            Assert.Equal(("Hz", 0.0, 400.0, (short)1), (trace.Unit, trace.Min, trace.Max, trace.ValuePrecision));

            var samples = new BlockingCollection<double?>();
            var config = new TrendConfiguration { SampleRate = new Time { Value = 100, Unit = TimeUnit.Milliseconds }, SelectedParameters = new[] { trace }, Trigger = new TriggerConfiguration() };
            using (var trend = new UdcTrend { UpdatePendingReads = (id, value) => samples.Add(value) })
            {
                trend.UpdateTrendConfiguration(new[] { device }, config);
                trend.StartTrendDataCollection(new[] { device }, config);
                Assert.True(SampleArrives(samples, 60.0), "no sample of the drive's 60.0 Hz");
                drive.Ports[0].Parameters[4].Value = 555;
                Assert.True(SampleArrives(samples, 55.5), "the drive's change to 55.5 Hz was not sampled");
                trend.StopTrendDataCollection();
            }
        }
    }
}
