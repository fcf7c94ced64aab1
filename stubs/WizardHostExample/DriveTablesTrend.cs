// Parameter table of the example host (stands in for the drive tool) for the high speed trend
// wizard: a drive with a trend object, its trend modes and the set-up it starts with.
using DriveStandIn;

namespace WizardHostExample
{
    internal static partial class Program
    {
        /// <summary>A drive with a high speed trend: three trend modes, a few parameters to record
        /// (REAL, integer, choice and bit field), buffers 1 and 2 recording output frequency and
        /// current, and a trigger on output frequency above 20 Hz.</summary>
        private static StandInDrive CreateHighSpeedTrendDrive()
        {
            StandInTrendDrive d = new StandInTrendDrive { ConfigurationText = "480V 14A", FamilyCode = 150, ConfigCode = 3 };
            d.AddReal(1, "Output Frequency", "Hz", 30.0, -400.0, 400.0, 2);
            d.AddReal(3, "Output Current", "Amps", 7.5, 0.0, 28.0, 2);
            d.AddReal(7, "Output Voltage", "VAC", 230.0, 0.0, 690.0, 1);
            d.Add(11, "DC Bus Volts", "VDC", 6500, 0, 10000, 1);
            d.Add(300, "Speed Units", "", 0, 0, 1, 0, "Hz", "RPM");
            d.Add(935, "Drive Status 1", "", 0x0005, 0, 0xFFFF).BinaryDigits = 16;
            d.Modes.Add(new StandInTrendDrive.TrendMode { Buffers = 8, Samples = 1024, TickNanoseconds = 250000 });
            d.Modes.Add(new StandInTrendDrive.TrendMode { Buffers = 4, Samples = 2048, TickNanoseconds = 125000 });
            d.Modes.Add(new StandInTrendDrive.TrendMode { Buffers = 2, Samples = 4096, TickNanoseconds = 62500 });
            d.PreTriggerSamples = 100;
            d.TicksPerSample = 4;
            d.ComparisonA = 1;
            d.ComparisonValue = StandInDrive.Bits(20.0);
            d.SetInput(1, 1, false);
            d.SetInput(2, 3, false);
            return d;
        }
    }
}
