// Parameter tables of the example host (stands in for the drive tool) for the PowerFlex 4, 40P and
// 400 start-up wizards: the parameters that their pages show, with plain names, units and limits.
using DriveStandIn;

namespace WizardHostExample
{
    internal static partial class Program
    {
        /// <summary>The parameters that the PowerFlex 4, 40P and 400 wizards share: status, motor
        /// nameplate, frequency limits, start, stop and speed reference, ramps, reset, inputs 1-2.</summary>
        internal static StandInDrive CreatePowerFlex4Family(string startInputs)
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "480V 4.0A" };
            d.Add(6, "Drive Status", "", 0, 0, 255);
            d.Add(14, "Dig In Status", "", 0, 0, 0xFF).BinaryDigits = 8;
            d.Add(31, "Motor NP Volts", "V", 460, 20, 460);
            d.Add(32, "Motor NP Hertz", "Hz", 60, 10, 240);
            d.Add(33, "Motor OL Current", "A", 40, 0, 80, 1);
            d.Add(34, "Minimum Freq", "Hz", 0, 0, 2400, 1);
            d.Add(35, "Maximum Freq", "Hz", 60, 0, 240);
            d.Add(36, "Start Source", "", 0, 0, 5, 0, "Keypad", "3-Wire", "2-Wire", "2-W Lvl Sens", "2-W Hi Speed", "Comm Port");
            d.Add(37, "Stop Mode", "", 0, 0, 7, 0, "Ramp, CF", "Coast, CF", "DC Brake, CF", "DCBrkAuto,CF", "Ramp", "Coast", "DC Brake", "DC BrakeAuto");
            d.Add(38, "Speed Reference", "", 0, 0, 5, 0, "Drive Pot", "InternalFreq", "0-10V Input", "4-20mA Input", "Preset Freq", "Comm Port");
            d.Add(39, "Accel Time 1", "Secs", 100, 0, 6000, 1);
            d.Add(40, "Decel Time 1", "Secs", 100, 0, 6000, 1);
            d.Add(41, "Reset To Defalts", "", 0, 0, 1, 0, "Ready/Idle", "Factory Rset");
            string[] inputs = startInputs.Split(',');
            foreach (int n in new[] { 51, 52 }) d.Add(n, "Digital In" + (n - 50) + " Sel", "", 0, 0, inputs.Length - 1, 0, inputs);
            d.Add(78, "Jog Frequency", "Hz", 100, 0, 2400, 1);
            return d;
        }

        /// <summary>A PowerFlex 4 as far as its start-up wizard reads it.</summary>
        private static StandInDrive CreatePowerFlex4()
        {
            StandInDrive d = CreatePowerFlex4Family("Not Used,Acc 2 & Dec 2,Jog,Aux Fault,Preset Freq,Local,Comm Port,Clear Fault,RampStop CF,CoastStop CF,DCInjStop CF,Jog Forward,Jog Reverse");
            string[] outputs = { "Ready/Fault", "At Frequency", "MotorRunning", "Reverse", "Motor Overld", "Ramp Reg", "Above Freq", "Above Cur", "Above DCVolt", "Retries Exst", "Above Anlg V" };
            d.Add(55, "Relay Out Sel", "", 0, 0, outputs.Length - 1, 0, outputs);
            d.Add(56, "Relay Out Level", "", 0, 0, 9999);
            for (int n = 70; n <= 73; n++) d.Add(n, "Preset Freq " + (n - 70), "Hz", (n - 70) * 50, 0, 2400, 1);
            d.Add(80, "DC Brake Time", "Secs", 0, 0, 999, 1);
            d.Add(81, "DC Brake Level", "A", 20, 0, 72, 1);
            d.Add(82, "DB Resistor Sel", "", 0, 0, 2, 0, "Disabled", "Normal RA Res", "NoProtection");
            d.Add(83, "S Curve %", "%", 0, 0, 10);
            d.Add(95, "Reverse Disable", "", 0, 0, 1, 0, "Rev Enabled", "Rev Disabled");
            return d;
        }

        /// <summary>A PowerFlex 40P as far as its start-up wizard reads it: the PowerFlex 4 table,
        /// inputs 3-4, presets 4-7, opto and analog outputs, boost, slip and auto-tune.</summary>
        private static StandInDrive CreatePowerFlex40P()
        {
            StandInDrive d = CreatePowerFlex4();
            string[] inputs = { "Not Used", "Acc 2 & Dec 2", "Jog", "Aux Fault", "Preset Freq", "Local", "Comm Port", "Clear Fault", "RampStop CF", "CoastStop CF", "DCInjStop CF", "Jog Forward", "Jog Reverse" };
            foreach (int n in new[] { 53, 54 }) d.Add(n, "Digital In" + (n - 50) + " Sel", "", 4, 0, inputs.Length - 1, 0, inputs);
            string[] outputs = { "Ready/Fault", "At Frequency", "MotorRunning", "Reverse", "Motor Overld", "Ramp Reg", "Above Freq", "Above Cur" };
            foreach (int n in new[] { 58, 61 }) d.Add(n, "Opto Out" + (n == 58 ? 1 : 2) + " Sel", "", 0, 0, outputs.Length - 1, 0, outputs);
            foreach (int n in new[] { 59, 62 }) d.Add(n, "Opto Out" + (n == 59 ? 1 : 2) + " Level", "", 0, 0, 9999);
            d.Add(64, "Opto Out Logic", "", 0, 0, 3);
            d.Add(65, "Analog Out Sel", "", 0, 0, 3, 0, "OutFreq 0-10", "OutCurr 0-10", "OutVolt 0-10", "OutPowr 0-10");
            d.Add(66, "Analog Out High", "%", 100, 0, 800);
            for (int n = 74; n <= 77; n++) d.Add(n, "Preset Freq " + (n - 70), "Hz", (n - 70) * 50, 0, 2400, 1);
            d.Add(84, "Boost Select", "", 1, 0, 3, 0, "Custom V/Hz", "30.0, VT", "35.0, VT", "40.0, VT");
            d.Add(85, "Start Boost", "%", 25, 0, 250, 1);
            d.Add(86, "Break Voltage", "%", 250, 0, 1000, 1);
            d.Add(87, "Break Frequency", "Hz", 150, 0, 2400, 1);
            d.Add(88, "Maximum Voltage", "V", 460, 20, 460);
            d.Add(114, "Slip Hertz @ FLA", "Hz", 20, 0, 100, 1);
            d.Add(125, "Torque Perf Mode", "", 1, 0, 1, 0, "V/Hz", "Sensrls Vect");
            d.Add(126, "Motor NP FLA", "A", 40, 1, 80, 1);
            d.Add(127, "Autotune", "", 0, 0, 2, 0, "Ready/Idle", "Static Tune", "Rotate Tune");
            d.Add(128, "IR Voltage Drop", "V", 50, 0, 2300, 1);
            d.Add(129, "Flux Current Ref", "A", 20, 0, 80, 2);
            return d;
        }

        /// <summary>A PowerFlex 400 as far as its start-up wizard reads it (internal: the wizard
        /// tests walk the wizard over it).</summary>
        internal static StandInDrive CreatePowerFlex400()
        {
            StandInDrive d = CreatePowerFlex4Family("Not Used,Purge,Preset Freq,Local,Comm Port,Clear Fault,RampStop CF,CoastStop CF,DCInjStop CF,Jog,PID Disable,Aux Fault");
            foreach (int n in new[] { 53, 54 }) d.Add(n, "Digital In" + (n - 50) + " Sel", "", 2, 0, 11);
            d.Add(42, "Auto Mode", "", 1, 0, 3, 0, "Keypad", "Auto", "Anlg In 1", "Anlg In 2");
            string[] outputs = { "Ready/Fault", "At Frequency", "MotorRunning", "Hand Active", "Motor Overld", "Ramp Reg", "Above Freq", "Above Cur" };
            foreach (int n in new[] { 55, 60 }) d.Add(n, "Relay Out" + (n == 55 ? 1 : 2) + " Sel", "", 0, 0, outputs.Length - 1, 0, outputs);
            foreach (int n in new[] { 56, 61 }) d.Add(n, "Relay Out" + (n == 56 ? 1 : 2) + " Level", "", 0, 0, 9999);
            foreach (int n in new[] { 58, 59, 63, 64 }) d.Add(n, "Relay " + (n < 60 ? 1 : 2) + (n % 5 == 3 ? " On Time" : " Off Time"), "Secs", 0, 0, 6000, 1);
            d.Add(65, "Opto Out Sel", "", 0, 0, outputs.Length - 1, 0, outputs);
            d.Add(66, "Opto Out Level", "", 0, 0, 9999);
            d.Add(68, "Opto Out Logic", "", 0, 0, 1, 0, "NO", "NC");
            foreach (int n in new[] { 82, 85 }) d.Add(n, "Analog Out" + (n == 82 ? 1 : 2) + " Sel", "", 0, 0, 3, 0, "OutFreq 0-10", "OutCurr 0-10", "OutVolt 0-10", "Setpnt 0-10");
            foreach (int n in new[] { 83, 86 }) d.Add(n, "Analog Out" + (n == 83 ? 1 : 2) + " High", "%", 100, 0, 800);
            foreach (int n in new[] { 84, 87 }) d.Add(n, "Anlg Out" + (n == 84 ? 1 : 2) + " Setpt", "%", 0, 0, 1000, 1);
            for (int n = 143; n <= 146; n++) d.Add(n, "Preset Freq " + (n - 143), "Hz", (n - 143) * 50, 0, 2400, 1);
            d.Add(176, "DC Brake Time", "Secs", 0, 0, 999, 1);
            d.Add(177, "DC Brake Level", "A", 20, 0, 72, 1);
            d.Add(199, "Motor NP Poles", "", 4, 2, 32);
            d.Add(200, "Motor NP FLA", "A", 40, 1, 80, 1);
            d.Add(302, "Dig In Status", "", 0, 0, 0x7F).BinaryDigits = 8;
            return d;
        }
    }
}
