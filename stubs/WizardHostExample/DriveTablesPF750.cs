// Parameter tables of the example host (stands in for the drive tool) for the PowerFlex 750-series
// wizards: the stand-in drive that the host creates for such a plug-in, picked by its file name.
using System;
using DriveStandIn;

namespace WizardHostExample
{
    internal static partial class Program
    {
        /// <summary>The stand-in drive for a PowerFlex 750-series plug-in, or null.</summary>
        private static StandInDrive PowerFlex750DriveFor(string dll)
        {
            if (dll.StartsWith("PF755HPC")) return CreatePowerFlex755HPC();
            if (dll.StartsWith("PF755Profile")) return CreatePowerFlex755Profile();
            if (dll.StartsWith("PF755PCAM")) return CreatePowerFlex755Cam();
            if (dll.StartsWith("PF755")) return CreatePowerFlex755();
            if (dll.StartsWith("PF753")) return CreatePowerFlex753();
            return null;
        }

        /// <summary>A PowerFlex 755 as far as its start-up wizard's main pages read it (the host's
        /// parameters; no option modules).</summary>
        private static StandInDrive CreatePowerFlex755()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "480V 14A", FamilyCode = 6, ConnectedPort = 1 };
            d.Add(25, "Motor NP Volts", "VAC", 4600, 100, 6900, 1);
            d.Add(26, "Motor NP Amps", "Amps", 140, 1, 2800, 1);
            d.Add(27, "Motor NP Hertz", "Hz", 600, 50, 5000, 1);
            d.Add(28, "Motor NP RPM", "RPM", 1750, 1, 30000);
            d.Add(29, "Mtr NP Pwr Units", "", 1, 0, 1, 0, "kW", "Hp");
            d.Add(30, "Motor NP Power", "Hp", 1000, 0, 100000, 2);
            d.Add(31, "Motor Poles", "", 4, 2, 40);
            d.Add(35, "Motor Ctrl Mode", "", 1, 0, 3, 0, "Induction VHz", "Induction SV", "Induction Econ", "Induction FV");
            d.Add(36, "Maximum Voltage", "VAC", 4600, 0, 6900, 1);
            d.Add(40, "Mtr Options Cfg", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(60, "Start Acc Boost", "VAC", 25, 0, 500, 1);
            d.Add(61, "Run Boost", "VAC", 25, 0, 500, 1);
            d.Add(62, "Break Voltage", "VAC", 1150, 0, 6900, 1);
            d.Add(63, "Break Frequency", "Hz", 150, 0, 5000, 1);
            d.Add(65, "VHz Curve", "", 0, 0, 1, 0, "Custom V/Hz", "Fan/Pump");
            d.Add(70, "Autotune", "", 0, 0, 3, 0, "Ready", "Calculate", "Static Tune", "Rotate Tune");
            d.Add(300, "Speed Units", "", 0, 0, 1, 0, "Hz", "RPM");
            d.Add(305, "Voltage Class", "", 1, 0, 1, 0, "Low Voltage", "High Voltage");
            d.Add(306, "Duty Rating", "", 0, 0, 2, 0, "Normal Duty", "Heavy Duty", "Light Duty");
            d.Add(308, "Direction Mode", "", 0, 0, 2, 0, "Unipolar", "Bipolar", "Rev Disable");
            d.Add(309, "SpdTrqPsn Mode A", "", 1, 0, 2, 0, "Zero Torque", "Speed Reg", "Torque Reg");
            d.Add(370, "Stop Mode A", "", 1, 0, 3, 0, "Coast", "Ramp", "Ramp to Hold", "DC Brake");
            d.Add(372, "Bus Reg Mode A", "", 1, 0, 2, 0, "Disabled", "Adjust Freq", "Dynamic Brak");
            d.Add(394, "DC Brake Level", "Amps", 140, 0, 2800, 1);
            d.Add(395, "DC Brake Time", "Secs", 0, 0, 900, 1);
            d.Add(413, "Mtr OL Factor", "", 100, 20, 200, 2);
            d.Add(520, "Max Fwd Speed", "Hz", 600, 0, 3250, 1);
            d.Add(521, "Max Rev Speed", "Hz", -600, -3250, 0, 1);
            d.Add(522, "Min Fwd Speed", "Hz", 0, 0, 3250, 1);
            d.Add(523, "Min Rev Speed", "Hz", 0, -3250, 0, 1);
            d.AddReal(535, "Accel Time 1", "Secs", 10.0, 0, 3600, 2);
            d.AddReal(537, "Decel Time 1", "Secs", 10.0, 0, 3600, 2);
            d.Add(540, "S Curve Accel", "Secs", 0, 0, 300, 1);
            d.Add(541, "S Curve Decel", "Secs", 0, 0, 300, 1);
            d.AddIndirect(545, "Speed Ref A Sel", 571, 0, 546, 558, 571, 572, 573, 574, 575, 576, 577, 871, 872, 873, 874, 875, 876);
            d.Add(546, "Spd Ref A Stpt", "Hz", 0, -600, 600, 1);
            d.Add(558, "MOP Reference", "Hz", 0, -600, 600, 1);
            d.Add(560, "MOP Rate", "Hz/s", 100, 0, 6000, 1);
            for (int n = 571; n <= 577; n++) d.Add(n, "Preset Speed " + (n - 570), "Hz", (n - 570) * 50, -600, 600, 1);
            int[] inputs = { 155, 156, 157, 158, 161, 162, 163, 164, 165, 166, 167, 168, 173, 174, 175, 177, 178, 189 };
            string[] inputNames = { "DI Enable", "DI Clear Fault", "DI Aux Fault", "DI Stop", "DI Start", "DI Fwd Reverse", "DI Run", "DI Run Forward", "DI Run Reverse", "DI Jog 1", "DI Jog 1 Forward", "DI Jog 1 Reverse", "DI Speed Sel 0", "DI Speed Sel 1", "DI Speed Sel 2", "DI MOP Inc", "DI MOP Dec", "DI Precharge" };
            for (int i = 0; i < inputs.Length; i++) d.AddIndirect(inputs[i], inputNames[i], 0, 0);
            d.Add(137, "Open Loop Fdbk", "Hz", 0, -3250, 3250, 1);
            d.AddIndirect(125, "Pri Vel Fdbk Sel", 137, 0, 137);
            d.AddIndirect(132, "Aux Vel Fdbk Sel", 0, 0, 137);
            d.AddIndirect(135, "Psn Fdbk Sel", 0, 0);
            foreach (int n in new[] { 324, 325, 326, 327 }) d.Add(n, n == 324 ? "Logic Mask" : n == 325 ? "Auto Mask" : n == 326 ? "Manual Cmd Mask" : "Manual Ref Mask", "", 0xFFFF, 0, 0xFFFF).BinaryDigits = 16;
            for (int n = 871; n <= 876; n++) d.Add(n, "Port " + (n - 870) + " Reference", "Hz", 0, -3250, 3250, 1);
            d.AddIndirect(675, "Trq Ref A Sel", 676, 0, 676);
            d.Add(676, "Trq Ref A Stpt", "%", 0, -8000, 8000, 2);
            return d;
        }


        /// <summary>A PowerFlex 753: the 755's host parameters and its own I/O (digital outputs
        /// from P230 and P240, analog output from P270).</summary>
        private static StandInDrive CreatePowerFlex753()
        {
            StandInDrive d = CreatePowerFlex755();
            d.ConfigurationText = "480V 7.6A";
            d.AddIndirect(230, "RO0 Sel", 0, 0, 137);
            d.AddIndirect(240, "TO0 Sel", 0, 0, 137);
            d.Add(270, "Anlg Out Type", "", 0, 0, 1).BinaryDigits = 1;
            d.Add(271, "Anlg Out Abs", "", 0, 0, 1).BinaryDigits = 1;
            d.AddIndirect(275, "Anlg Out0 Sel", 137, 0, 137);
            d.Add(276, "Anlg Out0 Stpt", "%", 0, -1000, 1000, 1);
            d.AddReal(278, "Anlg Out0 DataHi", "", 60, -1000, 1000, 2);
            d.AddReal(279, "Anlg Out0 DataLo", "", 0, -1000, 1000, 2);
            d.AddReal(280, "Anlg Out0 Hi", "V", 10, -10, 10, 2);
            d.AddReal(281, "Anlg Out0 Lo", "V", 0, -10, 10, 2);
            d.AddReal(282, "Anlg Out0 Data", "", 0, -1000, 1000, 2);
            return d;
        }
    
        /// <summary>A PowerFlex 755 HPC as far as its start-up wizard reads it: the drive's inputs
        /// on port 0 and the motor side control board on port 10 (family 161).</summary>
        private static StandInDrive CreatePowerFlex755HPC()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "690V 1000A", FamilyCode = 6, ConnectedPort = 1 };
            d.AddPort(10, 161, 0);
            d.Add(31, "Language", "", 0, 0, 2, 0, "English", "Francais", "Deutsch");
            d.Add(65, "Torque Mode", "", 5, 0, 7);
            int[] inputs = { 103, 108, 114, 115, 117, 120, 124, 127, 130, 140, 141, 142, 190 };
            string[] inputNames = { "DI Enable", "DI Stop", "DI Clear Fault", "DI Aux Fault", "DI Start", "DI Run", "DI Run Forward", "DI Run Reverse", "DI Fwd Reverse", "DI Speed Sel 0", "DI Speed Sel 1", "DI Speed Sel 2", "DI Precharge" };
            for (int i = 0; i < inputs.Length; i++) d.AddIndirect(inputs[i], inputNames[i], 0, 0);
            d.AddAt(10, 30, "SpdTrqPsn Mode A", "", 1, 0, 7);
            d.AddAt(10, 110, "Stop Mode A", "", 1, 0, 3, 0, "Coast", "Ramp", "Ramp to Hold", "DC Brake");
            d.AddAt(10, 116, "Bus Reg Mode A", "", 1, 0, 2, 0, "Disabled", "Adjust Freq", "Dynamic Brak");
            d.AddAt(10, 203, "Mtr OL Factor", "", 100, 20, 200, 2);
            d.AddAt(10, 400, "Motor NP Volts", "VAC", 6900, 100, 7200, 1);
            d.AddAt(10, 401, "Motor NP Amps", "Amps", 10000, 1, 20000, 1);
            d.AddAt(10, 402, "Motor NP Hertz", "Hz", 600, 50, 5000, 1);
            d.AddAt(10, 403, "Motor NP RPM", "RPM", 1785, 1, 30000);
            d.AddAt(10, 405, "Mtr NP Pwr Units", "", 1, 0, 1, 0, "kW", "Hp");
            d.AddAt(10, 406, "Motor NP Power", "Hp", 100000, 0, 1000000, 2);
            d.AddAt(10, 407, "Motor Poles", "", 4, 2, 40);
            d.AddAt(10, 421, "Maximum Voltage", "VAC", 6900, 0, 7200, 1);
            d.AddAt(10, 900, "Total Inertia", "Secs", 100, 0, 100000, 2);
            d.AddAt(10, 901, "Load Ratio", "", 0, 0, 10000, 2);
            d.AddAt(10, 910, "Autotune", "", 0, 0, 4, 0, "Ready", "Calculate", "Static Tune", "Rotate Tune", "Inertia Tune");
            d.AddAt(10, 913, "Autotune Trq Lmt", "%", 500, 0, 1000, 1);
            d.AddAt(10, 930, "Direction Mode", "", 0, 0, 2, 0, "Unipolar", "Bipolar", "Rev Disable");
            d.AddAt(10, 1048, "Open Loop Fdbk", "Hz", 0, -3250, 3250, 1);
            d.AddIndirectAt(10, 1000, "Pri Vel Fdbk Sel", 101048, 0, 101048);
            d.AddIndirectAt(10, 1013, "Psn Fdbk Sel", 0, 0, 101048);
            d.AddIndirectAt(10, 1800, "Speed Ref A Sel", 101814, 0, 101801, 101814, 101815, 101816, 101817, 101818, 101819, 101820);
            d.AddAt(10, 1801, "Speed Ref A Stpt", "Hz", 0, -600, 600, 1);
            d.AddAt(10, 1802, "Spd Ref A AnlgHi", "Hz", 600, -600, 600, 1);
            d.AddAt(10, 1803, "Spd Ref A AnlgLo", "Hz", 0, -600, 600, 1);
            for (int n = 1814; n <= 1820; n++) d.AddAt(10, n, "Preset Speed " + (n - 1813), "Hz", (n - 1813) * 50, -600, 600, 1);
            d.AddIndirectAt(10, 1832, "Aux Vel Fdbk Sel", 0, 0, 101048);
            d.AddAt(10, 1834, "Aux Vel Fdbk", "Hz", 0, -3250, 3250, 1);
            d.AddAt(10, 1898, "Max Fwd Speed", "Hz", 600, 0, 3250, 1);
            d.AddAt(10, 1899, "Max Rev Speed", "Hz", -600, -3250, 0, 1);
            d.AddAt(10, 1900, "Min Fwd Speed", "Hz", 0, 0, 3250, 1);
            d.AddAt(10, 1901, "Min Rev Speed", "Hz", 0, -3250, 0, 1);
            d.AddAt(10, 1915, "Accel Time 1", "Secs", 100, 0, 36000, 1);
            d.AddAt(10, 1917, "Decel Time 1", "Secs", 100, 0, 36000, 1);
            d.AddAt(10, 1919, "S Curve Accel", "Secs", 0, 0, 300, 1);
            d.AddAt(10, 1920, "S Curve Decel", "Secs", 0, 0, 300, 1);
            return d;
        }
    }
}
