// Further parameter tables of the example host (stands in for the drive tool): the stand-in drive
// that the host creates for a plug-in, picked by the plug-in's file name.
using System;
using DriveStandIn;

namespace WizardHostExample
{
    internal static partial class Program
    {
        /// <summary>A stand-in drive that reports its product revision (port 0).</summary>
        private class RevisedDrive : StandInDrive
        {
            public int ProductRevMajor;
            public int ProductRevMinor;

            public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
            {
                nMajorRev = nPortValue == 0 ? ProductRevMajor : 0;
                nMinorRev = nPortValue == 0 ? ProductRevMinor : 0;
                strProductRev = nMajorRev + "." + nMinorRev.ToString("00");
                return nPortValue == 0 ? NoError : GeneralError;
            }
        }

        /// <summary>The stand-in drive for the plug-in, or null where Program.cs picks it.</summary>
        private static StandInDrive DriveFor(string dll)
        {
            if (dll.StartsWith("PF525StepLogic")) return CreatePowerFlex525Position();
            if (dll.StartsWith("PF40PStepLogic")) return CreatePowerFlex40Position();
            if (dll.StartsWith("PF70EC")) return CreatePowerFlex70();
            if (dll.StartsWith("PF700VCProfile")) return CreatePowerFlex700VCProfile();
            if (dll.StartsWith("PF700VC")) return CreatePowerFlex700VC();
            if (dll.StartsWith("PF700S")) return CreatePowerFlex700S();
            if (dll.StartsWith("HighSpeedTrend")) return CreateHighSpeedTrendDrive();
            if (dll.StartsWith("PFDCStartupWizard")) return CreatePowerFlexDC();
            if (dll.StartsWith("PF4StartupWizard")) return CreatePowerFlex4();
            if (dll.StartsWith("PF40PStartupWizard")) return CreatePowerFlex40P();
            if (dll.StartsWith("PF400StartupWizard")) return CreatePowerFlex400();
            if (dll.StartsWith("DataLoggingWizard") || dll.StartsWith("ZenvoTo")) return CreateDpiDrive();
            if (dll.StartsWith("RegenConverterWizard")) return CreateRegenDrive();
            return null;
        }

        /// <summary>The eight steps of a position step logic: preset frequencies, step logic
        /// words, step times and step units (whole and fraction).</summary>
        private static void AddPositionSteps(StandInDrive d, int speed0, int logic0, int time0, int units0)
        {
            for (int n = 0; n < 8; n++)
            {
                d.Add(speed0 + n, "Preset Freq " + n, "Hz", n * 500, 0, 50000, 2);
                d.Add(logic0 + n, "Stp Logic " + n, "", 0x00F1, 0, 0xBFFF).BinaryDigits = 16;
                d.Add(time0 + n, "Stp Logic Time " + n, "Secs", 100, 0, 9999, 1);
                d.Add(units0 + 2 * n, "Step Units " + n, "", n * 10, 0, 1000);
                d.Add(units0 + 2 * n + 1, "Step Units F " + n, "", 0, 0, 99);
            }
        }

        /// <summary>A PowerFlex 525 as far as its position step logic wizard reads it.</summary>
        private static StandInDrive CreatePowerFlex525Position()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "480V 4.8A" };
            d.Add(6, "Drive Status", "", 0, 0, 255);
            d.Add(35, "Motor NP Poles", "", 4, 2, 40);
            d.Add(41, "Accel Time 1", "Secs", 1000, 0, 60000, 2);
            d.Add(42, "Decel Time 1", "Secs", 1000, 0, 60000, 2);
            d.Add(44, "Maximum Freq", "Hz", 6000, 0, 50000, 2);
            string[] refs = { "Drive Pot", "Keypad Freq", "Serial/DSI", "Network Opt", "0-10V Input", "4-20mA Input", "Preset Freq", "Anlg In Mult", "MOP", "Pulse Input", "PID1 Output", "PID2 Output", "Step Logic", "Encoder", "EtherNet/IP", "Positioning" };
            foreach (int n in new[] { 47, 49, 51 }) d.Add(n, "Speed Reference" + (n - 45) / 2, "", 1, 1, 16, 0, refs);
            for (int n = 62; n <= 68; n++) d.Add(n, "DigIn TermBlk 0" + (n - 60), "", 0, 0, 37);
            foreach (int n in new[] { 69, 72, 76, 81 }) d.Add(n, "Output Sel " + n, "", 0, 0, 30);
            d.Add(442, "Accel Time 2", "Secs", 2000, 0, 60000, 2);
            d.Add(443, "Decel Time 2", "Secs", 2000, 0, 60000, 2);
            d.Add(535, "Motor Fdbk Type", "", 0, 0, 5, 0, "None", "Pulse Train", "Single Chan", "Single Check", "Quadrature", "Quad Check");
            d.Add(536, "Encoder PPR", "", 1024, 1, 20000);
            d.Add(538, "Ki Speed Loop", "", 20, 0, 4000, 1);
            d.Add(539, "Kp Speed Loop", "", 50, 0, 4000, 1);
            d.Add(544, "Reverse Disable", "", 0, 0, 1, 0, "Rev Enabled", "Rev Disabled");
            d.Add(558, "Positioning Mode", "", 0, 0, 4, 0, "Time Steps", "Preset Input", "Step Logic", "Preset StpL", "StpLogic-Abs");
            d.Add(559, "Counts Per Unit", "", 4096, 1, 32000);
            d.Add(562, "Find Home Freq", "Hz", 1000, 10, 50000, 2);
            d.Add(563, "Find Home Dir", "", 0, 0, 1, 0, "Forward", "Reverse");
            d.Add(565, "Pos Reg Filter", "", 8, 0, 15);
            d.Add(566, "Pos Reg Gain", "", 30, 0, 2000, 1);
            AddPositionSteps(d, 410, 180, 190, 200);
            return d;
        }

        /// <summary>A PowerFlex 40P as far as its position step logic wizard reads it.</summary>
        private static StandInDrive CreatePowerFlex40Position()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "480V 4.0A" };
            d.Add(6, "Drive Status", "", 0, 0, 255);
            d.Add(35, "Maximum Freq", "Hz", 60, 0, 400);
            d.Add(38, "Speed Reference", "", 0, 0, 9, 0, "Drive Pot", "InternalFreq", "0-10V Input", "4-20mA Input", "Preset Freq", "Comm Port", "Stp Logic", "Anlg In Mult", "Encoder", "Positioning");
            d.Add(39, "Accel Time 1", "Secs", 100, 0, 6000, 1);
            d.Add(40, "Decel Time 1", "Secs", 100, 0, 6000, 1);
            d.Add(167, "Accel Time 2", "Secs", 200, 0, 6000, 1);
            d.Add(168, "Decel Time 2", "Secs", 200, 0, 6000, 1);
            d.Add(196, "Positioning Mode", "", 0, 0, 4, 0, "Time Steps", "Preset Input", "Step Logic", "Preset StpL", "StpLogic-Abs");
            d.Add(197, "Counts Per Unit", "", 4096, 1, 32000);
            d.Add(198, "Enc Pos Tolerance", "", 100, 1, 50000);
            d.Add(199, "Find Home Freq", "Hz", 100, 1, 4000, 1);
            d.Add(220, "Pos Reg Filter", "", 8, 0, 15);
            d.Add(221, "Pos Reg Gain", "", 30, 0, 2000, 1);
            AddPositionSteps(d, 70, 140, 150, 200);
            return d;
        }
            /// <summary>A PowerFlex 70 EC (family 50) as far as its start-up wizard reads it.</summary>
        private static StandInDrive CreatePowerFlex70()
        {
            StandInDrive d = new RevisedDrive { ConfigurationText = "480V 4.8A", FamilyCode = 50, ProductRevMajor = 2 };
            d.Add(27, "Rated Volts", "VAC", 4800, 0, 6900, 1);
            d.Add(28, "Rated Amps", "Amps", 48, 0, 2000, 1);
            d.Add(41, "Motor NP Volts", "VAC", 4600, 0, 6900, 1);
            d.Add(42, "Motor NP FLA", "Amps", 48, 0, 200, 1);
            d.Add(43, "Motor NP Hertz", "Hz", 600, 50, 4000, 1);
            d.Add(44, "Motor NP RPM", "RPM", 1750, 60, 24000);
            d.Add(45, "Motor NP Power", "kW", 220, 0, 10000, 2);
            d.Add(46, "Mtr NP Pwr Units", "", 0, 0, 1, 0, "Horsepower", "kiloWatts");
            d.Add(49, "Motor Poles", "", 4, 2, 32);
            d.Add(53, "Motor Cntl Sel", "", 0, 0, 3, 0, "Sensrls Vect", "SV Economize", "Custom V/Hz", "Fan/Pmp V/Hz");
            d.Add(54, "Maximum Voltage", "VAC", 4600, 0, 6900, 1);
            d.Add(55, "Maximum Freq", "Hz", 1300, 50, 4200, 1);
            d.Add(61, "Autotune", "", 0, 0, 3, 0, "Ready", "Static Tune", "Rotate Tune", "Calculate");
            d.Add(62, "IR Voltage Drop", "VAC", 100, 0, 2300, 1);
            d.Add(63, "Flux Current Ref", "Amps", 20, 0, 1000, 2);
            d.Add(64, "IXo Voltage Drop", "VAC", 200, 0, 2300, 1);
            d.Add(66, "Autotune Torque", "%", 500, 0, 1500, 1);
            d.Add(67, "Inertia Autotune", "", 0, 0, 1, 0, "Ready", "Inertia Tune");
            for (int n = 69; n <= 72; n++) d.Add(n, "Boost " + n, "VAC", 0, 0, 1000, 1);
            d.Add(79, "Speed Units", "", 0, 0, 1, 0, "Hz", "RPM");
            d.Add(80, "Feedback Select", "", 0, 0, 3, 0, "Open Loop", "Slip Comp", "Reserved", "Encoder");
            d.Add(81, "Minimum Speed", "Hz", 0, 0, 4000, 1);
            d.Add(82, "Maximum Speed", "Hz", 600, 50, 4000, 1);
            d.Add(88, "Speed/Torque Mod", "", 1, 0, 2, 0, "Zero Torque", "Speed Reg", "Torque Reg");
            d.Add(90, "Speed Ref A Sel", "", 1, 1, 4, 0, "Analog In 1", "Analog In 2", "Preset Spd1", "MOP Level");
            d.Add(91, "Speed Ref A Hi", "Hz", 600, -4000, 4000, 1);
            d.Add(92, "Speed Ref A Lo", "Hz", 0, -4000, 4000, 1);
            d.Add(100, "Jog Speed", "Hz", 100, 0, 4000, 1);
            for (int n = 101; n <= 107; n++) d.Add(n, "Preset Speed " + (n - 100), "Hz", (n - 100) * 50, -4000, 4000, 1);
            d.Add(140, "Accel Time 1", "Secs", 100, 1, 36000, 1);
            d.Add(142, "Decel Time 1", "Secs", 100, 1, 36000, 1);
            d.Add(146, "S Curve %", "%", 0, 0, 100);
            d.Add(153, "Regen Power Limit", "%", -500, -8000, 0, 1);
            d.Add(155, "Stop Mode A", "", 1, 0, 3, 0, "Coast", "Ramp", "Ramp to Hold", "DC Brake");
            d.Add(158, "DC Brake Level", "Amps", 48, 0, 200, 1);
            d.Add(159, "DC Brake Time", "Secs", 0, 0, 900, 1);
            d.Add(161, "Bus Reg Mode A", "", 1, 0, 2, 0, "Disabled", "Adjust Freq", "Dynamic Brak");
            d.Add(163, "DB Resistor Type", "", 0, 0, 2, 0, "Internal Res", "External Res", "None");
            d.Add(190, "Direction Mode", "", 0, 0, 2, 0, "Unipolar", "Bipolar", "Reverse Dis");
            d.Add(194, "Save MOP Ref", "", 0, 0, 3);
            d.Add(195, "MOP Rate", "Hz/s", 10, 2, 4000, 1);
            d.Add(197, "Reset To Defalts", "", 0, 0, 2, 0, "Ready", "Factory", "Low Voltage");
            d.Add(210, "Drive Status 2", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(214, "Start Inhibits", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(320, "Anlg In Config", "", 0, 0, 3).BinaryDigits = 16;
            d.Add(321, "Anlg In Sqr Root", "", 0, 0, 3).BinaryDigits = 16;
            d.Add(322, "Analog In1 Hi", "V", 100, -100, 100, 1);
            d.Add(323, "Analog In1 Lo", "V", 0, -100, 100, 1);
            d.Add(324, "Analog In1 Loss", "", 0, 0, 2, 0, "Disabled", "Fault", "Hold Input");
            d.Add(325, "Analog In2 Hi", "V", 100, -100, 100, 1);
            d.Add(326, "Analog In2 Lo", "V", 0, -100, 100, 1);
            d.Add(327, "Analog In2 Loss", "", 0, 0, 2, 0, "Disabled", "Fault", "Hold Input");
            d.Add(340, "Anlg Out Config", "", 0, 0, 1).BinaryDigits = 16;
            d.Add(341, "Anlg Out Absolut", "", 1, 0, 1).BinaryDigits = 16;
            d.Add(342, "Analog Out1 Sel", "", 0, 0, 3, 0, "Output Freq", "Commanded Spd", "Output Current", "Output Power");
            d.Add(343, "Analog Out1 Hi", "V", 100, 0, 100, 1);
            d.Add(344, "Analog Out1 Lo", "V", 0, 0, 100, 1);
            d.Add(377, "Anlg Out1 Setpt", "%", 0, 0, 1000, 1);
            string[] inputs = { "Not Used", "Enable", "Clear Faults", "Aux Fault", "Stop - CF", "Start", "Fwd/ Rev", "Run", "Run Forward", "Run Reverse", "Jog", "Jog Forward", "Jog Reverse", "Stop Mode B", "Bus Reg Md B", "Speed Sel 1", "Speed Sel 2", "Speed Sel 3", "Auto/ Manual", "Local", "Acc2 & Dec2", "Accel 2", "Decel 2", "MOP Inc", "MOP Dec" };
            for (int n = 361; n <= 366; n++) d.Add(n, "Digital In" + (n - 360) + " Sel", "", 0, 0, inputs.Length - 1, 0, inputs);
            string[] outputs = { "Fault", "Alarm", "Ready", "Run", "Forward Run", "Reverse Run", "Auto Restart", "Powerup Run", "At Speed", "At Freq", "At Current", "At Torque", "At Temp", "At Bus Volts", "At PI Error", "DC Braking", "Curr Limit", "Economize", "Motor Overld", "Power Loss", "Input 1 Link", "Input 2 Link", "Input 3 Link", "Input 4 Link", "Input 5 Link", "Input 6 Link" };
            d.Add(380, "Digital Out1 Sel", "", 0, 0, outputs.Length - 1, 0, outputs);
            d.Add(384, "Digital Out2 Sel", "", 0, 0, outputs.Length - 1, 0, outputs);
            foreach (int n in new[] { 381, 385 }) d.Add(n, "Dig Out Level " + n, "", 0, 0, 8190, 1);
            foreach (int n in new[] { 382, 383, 386, 387 }) d.Add(n, "Dig Out Time " + n, "Secs", 0, 0, 6000, 2);
            d.Add(412, "Motor Fdbk Type", "", 0, 0, 1, 0, "Quadrature", "Single Chan");
            d.Add(413, "Encoder PPR", "PPR", 1024, 2, 20000);
            d.Add(449, "Power Loss Level", "%", 500, 0, 1000, 1);
            d.Add(454, "Rev Speed Limit", "Hz", 0, -4000, 0, 1);
            return d;
        }

        /// <summary>A PowerFlex 700VC (family 104) as far as its start-up wizard reads it: the
        /// PowerFlex 70 table and the 700VC's further outputs, torque reference and limits.</summary>
        private static StandInDrive CreatePowerFlex700VC()
        {
            StandInDrive d = CreatePowerFlex70();
            d.FamilyCode = 104;
            d.Add(56, "Compensation", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(345, "Analog Out2 Sel", "", 0, 0, 3, 0, "Output Freq", "Commanded Spd", "Output Current", "Output Power");
            d.Add(346, "Analog Out2 Hi", "V", 100, 0, 100, 1);
            d.Add(347, "Analog Out2 Lo", "V", 0, 0, 100, 1);
            d.Add(378, "Anlg Out2 Setpt", "%", 0, 0, 1000, 1);
            string[] outputs = { "Fault", "Alarm", "Ready", "Run", "Forward Run", "Reverse Run", "At Speed" };
            d.Add(388, "Digital Out3 Sel", "", 0, 0, outputs.Length - 1, 0, outputs);
            d.Add(389, "Dig Out3 Level", "", 0, 0, 8190, 1);
            foreach (int n in new[] { 390, 391 }) d.Add(n, "Dig Out3 Time " + n, "Secs", 0, 0, 6000, 2);
            d.Add(427, "Torque Ref A Sel", "", 1, 0, 3, 0, "Disabled", "Analog In 1", "Analog In 2", "DPI Port 1");
            d.Add(428, "Torque Ref A Hi", "%", 1000, -8000, 8000, 1);
            d.Add(429, "Torque Ref A Lo", "%", 0, -8000, 8000, 1);
            for (int n = 435; n <= 438; n++) d.Add(n, "Torque Limit " + n, "%", 2000, 0, 8000, 1);
            d.Add(600, "TorqProve Cnfg", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            return d;
        }

        /// <summary>A PowerFlex 700S as far as its start-up wizard reads it.</summary>
        private static StandInDrive CreatePowerFlex700S()
        {
            StandInDrive d = new RevisedDrive { ConfigurationText = "480V 4.8A", ProductRevMajor = 3 };
            d.Add(1, "Motor NP Volts", "VAC", 4600, 0, 6900, 1);
            d.Add(2, "Motor NP FLA", "Amps", 48, 0, 2000, 1);
            d.Add(3, "Motor NP Hertz", "Hz", 600, 50, 4000, 1);
            d.Add(4, "Motor NP RPM", "RPM", 1750, 60, 24000);
            d.Add(5, "Motor NP Power", "kW", 220, 0, 10000, 2);
            d.Add(6, "Mtr NP Pwr Units", "", 0, 0, 1, 0, "Horsepower", "kiloWatts");
            d.Add(7, "Motor Poles", "", 4, 2, 32);
            foreach (int n in new[] { 30, 31 }) d.Add(n, n == 30 ? "Rev Speed Limit" : "Fwd Speed Limit", "RPM", n == 30 ? -1750 : 1750, n == 30 ? -24000 : 0, n == 30 ? 0 : 24000);
            d.Add(32, "Accel Time", "Secs", 100, 1, 65000, 1);
            d.Add(33, "Decel Time", "Secs", 100, 1, 65000, 1);
            d.Add(34, "S Curve Time", "Secs", 0, 0, 40, 1);
            d.Add(54, "Maximum Voltage", "VAC", 4600, 0, 6900, 1);
            for (int n = 69; n <= 72; n++) d.Add(n, (n == 69 ? "Start/Acc Boost" : n == 70 ? "Run Boost" : n == 71 ? "Break Voltage" : "Break Frequency"), n == 72 ? "Hz" : "VAC", 0, 0, 1000, 1);
            d.Add(74, "Autotune Speed", "RPM", 100, 0, 24000);
            d.Add(90, "Spd Reg BW", "R/S", 100, 0, 3000, 1);
            d.Add(129, "Autotune Torque", "%", 500, 0, 1000, 1);
            d.Add(146, "FW Functions En", "", 0, 0, 3, 0, "Off", "Speed Reg", "Position Reg", "Both");
            d.Add(147, "FW Functions Act", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            foreach (int n in new[] { 150, 156, 249, 263, 519 }) d.Add(n, "Parameter " + n, "", 0, 0, 0xFFFF);
            d.Add(153, "Control Options", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            foreach (int n in new[] { 222, 223, 272, 277, 289 }) d.Add(n, "Selector " + n, "", 0, 0, 3, 0, "Choice 0", "Choice 1", "Choice 2", "Choice 3");
            foreach (int n in new[] { 232, 242, 265, 267, 273, 274, 275, 276, 290, 336 }) d.Add(n, "Parameter " + n, "", 0, 0, 10000);
            foreach (int n in new[] { 233, 259, 266, 268, 515, 821 }) d.Add(n, "Config Bits " + n, "", 0, 0, 0xFFFF).BinaryDigits = 16;
            foreach (int n in new[] { 365, 366 }) d.Add(n, "Fdbk LsCnfg " + n, "", 0, 0, 2, 0, "Alarm", "FltCoastStop", "Ignore");
            d.Add(414, "Brake/Bus Cnfg", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(416, "Brake PulseWatts", "Watts", 2000, 1, 100000);
            d.Add(417, "Brake Watts", "Watts", 100, 1, 100000);
            d.Add(485, "Motor Ctrl Mode", "", 0, 0, 3, 0, "FOC", "FOC 2", "PMag Motor", "Volts/Hertz");
            d.Add(501, "PM Mtr CEMF Coef", "V/KRPM", 1000, 0, 100000, 1);
            foreach (int n in new[] { 802, 808, 814 }) d.Add(n, "Anlg In" + ((n - 796) / 6) + " Scale", "", 10, -1000, 1000, 1);
            foreach (int n in new[] { 803, 809, 815 }) d.Add(n, "Anlg In" + ((n - 797) / 6) + " Offset", "V", 0, -200, 200, 1);
            foreach (int n in new[] { 804, 810, 816 }) d.Add(n, "Anlg In" + ((n - 798) / 6) + " LPF Gain", "", 10, 0, 100, 1);
            foreach (int n in new[] { 805, 811, 817 }) d.Add(n, "Anlg In" + ((n - 799) / 6) + " LPF BW", "R/S", 0, 0, 3000);
            string[] inputs = { "Not Used", "Enable", "Clear Faults", "Ext Fault", "Norm Stop-CF", "Start", "Reverse", "Run" };
            for (int n = 825; n <= 830; n++) d.Add(n, "DigIn " + (n - 824) + " Sel", "", 0, 0, inputs.Length - 1, 0, inputs);
            foreach (int n in new[] { 831, 845, 850, 855 }) d.Add(n, "Out Sel " + n, "", 0, 0, 3, 0, "Not Used", "Fault", "Alarm", "Running");
            foreach (int n in new[] { 832, 833, 834, 835, 836, 838, 839, 840, 841, 842 }) d.Add(n, "Anlg Out Setting " + n, "", 0, -10000, 10000, 1);
            foreach (int n in new[] { 846, 851, 856 }) d.Add(n, "Dig Out Data " + n, "", 0, 0, 99999);
            foreach (int n in new[] { 847, 852, 857 }) d.Add(n, "Dig Out Bit " + n, "", 0, 0, 31);
            return d;
        }
    }
}
