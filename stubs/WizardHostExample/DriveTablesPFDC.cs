// Parameter table of the example host (stands in for the drive tool) for the DC drive start-up
// wizard: the parameters that its pages show, with plain names, units and limits.
using DriveStandIn;

namespace WizardHostExample
{
    internal static partial class Program
    {
        /// <summary>A DC drive as far as its start-up wizard reads it.</summary>
        private static StandInDrive CreatePowerFlexDC()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "460V 29A", ConnectedPort = 2 };
            d.Add(1, "Min Speed Fwd", "RPM", 0, 0, 8191);
            d.Add(2, "Max Speed Fwd", "RPM", 1750, 0, 8191);
            d.Add(3, "Min Speed Rev", "RPM", 0, 0, 8191);
            d.Add(4, "Max Speed Rev", "RPM", 1750, 0, 8191);
            d.Add(5, "Jog Off Delay", "Secs", 10, 0, 300, 1);
            d.Add(8, "Current Lim Pos", "%", 1500, 0, 2000, 1);
            d.Add(9, "Current Lim Neg", "%", 1500, 0, 2000, 1);
            d.Add(18, "Ramp Type Select", "", 0, 0, 1, 0, "Linear", "S Curve");
            d.Add(44, "Speed Ref A Sel", "", 1, 0, 4, 0, "Zero", "Analog In 1", "Analog In 2", "MOP Level", "Preset Spd 1");
            d.Add(45, "Max Ref Speed", "RPM", 1750, 0, 8191);
            d.Add(62, "Anlg Out1 Scale", "", 100, 0, 1000, 1);
            d.Add(63, "Anlg Out2 Scale", "", 100, 0, 1000, 1);
            string[] outputs = { "Off", "Spd Reg Out", "Motor Speed", "Arm Current", "Arm Voltage" };
            d.Add(66, "Anlg Out1 Sel", "", 2, 0, 4, 0, outputs);
            d.Add(67, "Anlg Out2 Sel", "", 3, 0, 4, 0, outputs);
            string[] analogIn = { "Off", "Speed Ref A", "Speed Ref B", "Trim Ramp", "Trim Speed" };
            string[] config = { "Voltage", "Unknown", "Current" };
            for (int i = 0; i < 3; i++)
            {
                d.Add(70 + 5 * i, "Anlg In" + (i + 1) + " Sel", "", i == 0 ? 1 : 0, 0, 4, 0, analogIn);
                d.Add(71 + 5 * i, "Anlg In" + (i + 1) + " Config", "", 0, 0, 2, 0, config);
                d.Add(72 + 5 * i, "Anlg In" + (i + 1) + " Scale", "", 10, 0, 100, 1);
                d.Add(73 + 5 * i, "Anlg" + (i + 1) + " Tune Scale", "", 10000, 0, 100000, 4);
                d.Add(74 + 5 * i, "Anlg In" + (i + 1) + " Offset", "V", 0, -200, 200, 1);
                d.Add(259 + i, "Anlg In" + (i + 1) + " Tune", "", 0, 0, 1, 0, "Off", "On");
            }
            d.Add(87, "Spd Reg Kp", "", 80, 0, 1000, 1);
            d.Add(88, "Spd Reg Ki", "", 80, 0, 1000, 1);
            string[] inputs = { "Not Used", "Enable", "Stop/CF", "Start", "Fwd/Reverse", "Run", "Jog" };
            for (int n = 133; n <= 138; n++) d.Add(n, "Digital In" + (n - 132) + " Sel", "", 0, 0, inputs.Length - 1, 0, inputs);
            string[] digout = { "Not Used", "Fault", "Alarm", "Ready", "Running", "At Speed" };
            for (int n = 145; n <= 152; n++) d.Add(n, "Digital Out" + (n - 144) + " Sel", "", 0, 0, digout.Length - 1, 0, digout);
            d.Add(162, "Max Feedback Spd", "RPM", 1750, 0, 8191);
            d.Add(169, "Encoder PPR", "PPR", 1024, 10, 10000);
            d.Add(175, "Rated Motor Volt", "Volt", 500, 0, 999);
            d.Add(179, "Nom Mtr Arm Amps", "Amps", 290, 1, 10000, 1);
            d.Add(234, "Fld Weaken Ratio", "%", 1000, 0, 1000, 1);
            d.Add(242, "Regulation Enable", "", 1, 0, 1, 0, "Disabled", "Enabled");
            d.Add(258, "Reset Defaults", "", 0, 0, 1, 0, "Ready", "Factory");
            d.Add(266, "Jog Speed", "RPM", 100, 0, 8191);
            d.Add(280, "Nom Mtr Fld Amps", "Amps", 20, 1, 400, 1);
            d.Add(374, "Drv Fld Brdg Cur", "Amps", 100, 1, 400, 1);
            d.Add(381, "Drive Status 2", "", 0x0080, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(382, "Drive Status 1", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(414, "Fdbk Device Type", "", 3, 1, 3, 0, "Encoder", "DC Tach", "Armature");
            d.Add(420, "Encoder Speed", "RPM", 0, -8191, 8191);
            d.Add(452, "CurrReg Autotune", "", 0, 0, 1, 0, "Off", "On");
            d.Add(453, "Arm Resistance", "Ohm", 1000, 0, 100000, 3);
            d.Add(454, "Arm Inductance", "mH", 500, 0, 100000, 2);
            d.Add(456, "Fld Weaken Speed", "RPM", 1750, 0, 8191);
            d.Add(457, "Spd Fdbk Control", "", 0, 0, 1, 0, "Disabled", "Enabled");
            d.Add(468, "Min Fld Curr Pct", "%", 300, 0, 1000, 1);
            d.Add(469, "Field Mode Sel", "", 0, 0, 2, 0, "Base Speed", "Field Weaken", "External");
            d.Add(497, "Field Reg Enable", "", 1, 0, 1, 0, "Disabled", "Enabled");
            d.Add(499, "Field Economy En", "", 1, 0, 1, 0, "Disabled", "Enabled");
            d.Add(562, "Anlg Tach Gain", "", 10000, 0, 100000, 4);
            d.Add(563, "Anlg Tach Zero", "", 0, -1000, 1000);
            d.Add(581, "Dig Out Status", "", 0x0005, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(629, "Relay Out 2 Sel", "", 0, 0, digout.Length - 1, 0, digout);
            d.Add(652, "Encoder Err Chk", "", 0, 0, 1, 0, "Disabled", "Enabled");
            d.Add(660, "Accel Time 1", "Secs", 100, 0, 6500, 1);
            d.Add(662, "Decel Time 1", "Secs", 100, 0, 6500, 1);
            d.Add(665, "Accel S Curve", "Secs", 0, 0, 300, 1);
            d.Add(666, "Decel S Curve", "Secs", 0, 0, 300, 1);
            d.Add(1014, "Inertia", "kgm2", 10, 0, 10000, 2);
            d.Add(1015, "Friction", "%", 0, 0, 1000, 1);
            d.Add(1027, "SpdReg Autotune", "", 0, 0, 1, 0, "Off", "On");
            d.Add(1029, "Speed Tune Dir", "", 0, 0, 1, 0, "Forward", "Reverse");
            d.Add(1048, "Autotune Cur Lim", "%", 200, 0, 500, 1);
            d.Add(1322, "Direction Mode", "", 0, 0, 1, 0, "Unipolar", "Bipolar");
            d.Add(1392, "Relay Out 1 Sel", "", 0, 0, digout.Length - 1, 0, digout);
            d.Add(1403, "Start Inhibits", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(1407, "Fld Econ Delay", "Secs", 3000, 0, 32767, 0);
            d.Add(1408, "Tach Feedback", "Volt", 0, -3000, 3000, 1);
            return d;
        }
    }
}
