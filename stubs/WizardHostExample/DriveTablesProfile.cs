// Parameter tables of the example host (stands in for the drive tool) for the profile and cam
// wizards of the PowerFlex 755 and the profile wizard of the PowerFlex 700VC: the stand-in drive
// that the host creates for such a plug-in, picked by its file name.
using System;
using DriveStandIn;

namespace WizardHostExample
{
    internal static partial class Program
    {
        private static readonly string[] ProfileStepTypes = { "Speed", "Position Abs", "Position Incr" };
        private static readonly string[] ProfileStepActions = { "End", "Step to Next", "Psn Blend", "Time Blend", "Param Blend", "DigIn Blend", "Wait DigIn" };

        /// <summary>A PowerFlex 755 with an encoder card on port 4 (family 160, configuration 32),
        /// set for positioning, and the sixteen steps of its profile (P1230 + 10 per step): step 1
        /// runs at 30 Hz for 5 s, step 2 moves to position 100 and ends; the others end.</summary>
        private static StandInDrive CreatePowerFlex755Profile()
        {
            StandInDrive d = CreatePowerFlex755();
            d.AddPort(4, 160, 32);
            d.AddAt(4, 1, "Enc Cfg", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.AddAt(4, 2, "Enc PPR", "PPR", 1024, 2, 20000);
            d.AddAt(4, 5, "Enc Pos Fdbk", "", 0, int.MinValue, int.MaxValue);
            d.Add(3, "Output Frequency", "Hz", 0, -3250, 3250, 1);
            d.Add(35, "Motor Ctrl Mode", "", 3, 0, 6, 0, "Induction VHz", "Induction SV", "Induction Econ", "Induction FV", "PM VHz", "PM SV", "PM FV");
            d.Add(76, "Total Inertia", "Secs", 10, 1, 100000, 2);
            for (int n = 95; n <= 99; n++) d.Add(n, "Autotune Value " + n, "", 100, 0, 100000, 2);
            d.AddIndirect(125, "Pri Vel Fdbk Sel", 40005, 0, 137, 40005);
            d.AddIndirect(135, "Psn Fdbk Sel", 40005, 0, 40005);
            d.Add(141, "Enc PPR", "PPR", 1024, 2, 20000);
            d.Add(181, "DI OL Fwd Limit", "", 0, 0, 999999);
            d.Add(182, "DI OL Rev Limit", "", 0, 0, 999999);
            d.Add(309, "SpdTrqPsn Mode A", "", 6, 0, 6, 0, "Zero Torque", "Speed Reg", "Torque Reg", "SLAT Min", "SLAT Max", "Sum", "Psn PTP");
            d.Add(308, "Direction Mode", "", 1, 0, 2, 0, "Unipolar", "Bipolar", "Rev Disable");
            d.Add(382, "DB Resistor Type", "", 0, 0, 1, 0, "Internal", "External");
            d.Add(409, "Dec Inhibit Actn", "", 0, 0, 3, 0, "Ignore", "Alarm", "Flt Minor", "Flt Major");
            d.Add(426, "Regen Power Lmt", "%", -500, -8000, 0, 1);
            for (int n = 526; n <= 528; n++) d.Add(n, "Skip Speed " + (n - 525), "Hz", 0, -3250, 3250, 1);
            d.Add(529, "Skip Speed Band", "Hz", 0, 0, 3250, 1);
            d.Add(645, "Psn Fdbk Offset", "", 0, int.MinValue, int.MaxValue);
            d.Add(647, "Psn Actl", "", 0, int.MinValue, int.MaxValue);
            d.Add(663, "Psn Load Actl", "", 0, int.MinValue, int.MaxValue);
            d.Add(664, "Psn Offset", "", 0, int.MinValue, int.MaxValue);
            d.Add(671, "Neg Torque Limit", "%", -2000, -8000, 0, 1);
            d.Add(721, "Position Control", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(726, "Psn Reg Status", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(730, "Homing Status", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(731, "Homing Control", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.AddIndirect(732, "DI Find Home", 0, 0);
            d.AddIndirect(733, "DI Redefine Psn", 0, 0);
            d.AddIndirect(734, "DI OL Home Limit", 0, 0);
            d.Add(735, "Find Home Speed", "Hz", 50, -3250, 3250, 1);
            d.Add(736, "Find Home Ramp", "Secs", 100, 0, 36000, 1);
            d.Add(738, "User Home Psn", "", 0, int.MinValue, int.MaxValue);
            d.Add(839, "Psn Fdbk", "", 0, int.MinValue, int.MaxValue);
            d.Add(935, "Drive Status 1", "", 0, 0, int.MaxValue).BinaryDigits = 32;
            d.Add(1210, "Profile Status", "", 0, 0, int.MaxValue).BinaryDigits = 32;
            d.Add(1212, "Units Traveled", "Units", 0, -10000000, 10000000, 2);
            d.Add(1213, "Profile Command", "", 1, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(1215, "Counts Per Unit", "", 4096, 1, 1000000);
            for (int step = 1; step <= 16; step++)
            {
                int p = 1230 + 10 * (step - 1);
                bool first = step == 1, second = step == 2;
                d.Add(p, "Step " + step + " Type", "", second ? 1 : 0, 0, 2, 0, ProfileStepTypes);
                d.Add(p + 1, "Step " + step + " Velocity", "Hz", first ? 300 : second ? 150 : 0, -3250, 3250, 1);
                d.Add(p + 2, "Step " + step + " AccelTime", "Secs", 200, 1, 36000, 2);
                d.Add(p + 3, "Step " + step + " DecelTime", "Secs", 200, 1, 36000, 2);
                d.Add(p + 4, "Step " + step + " Value", "", first ? 500 : second ? 10000 : 0, -10000000, 10000000, 2);
                d.Add(p + 5, "Step " + step + " Dwell", "Secs", 0, 0, 100000, 2);
                d.Add(p + 6, "Step " + step + " Batch", "", 1, 0, 1000000);
                d.Add(p + 7, "Step " + step + " Next", "", first ? 2 : 0, 0, 16);
                d.Add(p + 8, "Step " + step + " Action", "", first ? 1 : 0, 0, 6, 0, ProfileStepActions);
                d.Add(p + 9, "Step " + step + " Dig In", "", 0, 0, 999999);
            }
            return d;
        }

        /// <summary>The profile drive set for position cams (P309 Psn Cam) with the cam's
        /// parameters: control and mode (P1390, P1391), the axes' scaling (P1392-P1402), and the
        /// main and auxiliary cam tables (P1403-P1470): point zero and fifteen points, of which the
        /// main cam uses four (a straight 1:1 cam to 400).</summary>
        private static StandInDrive CreatePowerFlex755Cam()
        {
            StandInDrive d = CreatePowerFlex755Profile();
            d.Add(309, "SpdTrqPsn Mode A", "", 8, 0, 8, 0, "Zero Torque", "Speed Reg", "Torque Reg", "SLAT Min", "SLAT Max", "Sum", "Psn PTP", "Psn Camming", "Psn PCAM");
            d.Add(1390, "PCAM Control", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(1391, "PCAM Mode", "", 0, 0, 2, 0, "Single Step", "Continuous", "Persistent");
            d.AddIndirect(1392, "PCAM Psn Select", 0, 0, 839, 647);
            d.Add(1393, "PCAM Psn StPt", "", 0, -200000000, 200000000, 2);
            d.Add(1394, "PCAM Psn Ofst", "", 0, -200000000, 200000000, 2);
            d.Add(1395, "PCAM PsnOfst Eps", "", 0, 0, 200000000, 2);
            d.Add(1396, "PCAM Span X", "", 40000, 1, 200000000, 2);
            d.Add(1397, "PCAM Scale X", "", 100, -100000, 100000, 2);
            d.Add(1398, "PCAM Span Y", "", 40000, 1, 200000000, 2);
            d.AddIndirect(1399, "PCAM ScaleY Sel", 0, 0, 1400);
            d.Add(1400, "PCAM Scale Y", "", 100, -100000, 100000, 2);
            d.AddIndirect(1401, "PCAM VelScale Sel", 0, 0, 1402);
            d.Add(1402, "PCAM Vel Scale", "", 100, -100000, 100000, 2);
            d.Add(1403, "PCAM Main Slope", "", 100, -100000, 100000, 2);
            d.Add(1404, "PCAM End Slope", "", 100, -100000, 100000, 2);
            foreach (int cam in new[] { 0, 1 })
            {
                string name = cam == 0 ? "PCAM Main" : "PCAM Aux";
                int end = cam == 0 ? 1405 : 1439, types = cam == 0 ? 1406 : 1440, first = cam == 0 ? 1409 : 1441;
                d.Add(end, name + " EndPt", "", 4, 1, 15);
                d.Add(types, name + " Types", "", 0, 0, 0xFFFF).BinaryDigits = 16;
                for (int point = 1; point <= 15; point++)
                {
                    int value = point <= 4 ? point * 10000 : 0;
                    d.Add(first + 2 * (point - 1), name + " Pt X " + point, "", value, -200000000, 200000000, 2);
                    d.Add(first + 2 * (point - 1) + 1, name + " Pt Y " + point, "", value, -200000000, 200000000, 2);
                }
            }
            d.Add(1407, "PCAM Pt X 0", "", 0, -200000000, 200000000, 2);
            d.Add(1408, "PCAM Pt Y 0", "", 0, -200000000, 200000000, 2);
            return d;
        }

        private static readonly string[] PF700VCStepTypes = { "End", "Time", "Time Blend", "Digital Input", "Encoder Incr", "EncIncr Blend", "Encoder Abs", "End Hold Psn", "Param Level" };

        /// <summary>A PowerFlex 700VC set for its profile (speed units Hz, FVC vector control,
        /// profile on P88) with the sixteen steps of its profile (P720 + 10 per step): step 1 runs
        /// at 30 Hz for 5 s, step 2 moves 100 units further and ends; the others end.</summary>
        private static StandInDrive CreatePowerFlex700VCProfile()
        {
            StandInDrive d = CreatePowerFlex700VC();
            d.Add(25, "Output Freq", "Hz", 0, -4000, 4000, 1);
            d.Add(44, "Motor NP RPM", "RPM", 1750, 60, 24000);
            d.Add(53, "Motor Cntl Sel", "", 4, 0, 5, 0, "Sensrls Vect", "SV Economize", "Custom V/Hz", "Fan/Pmp V/Hz", "FVC Vector", "PM Control");
            d.Add(79, "Speed Units", "", 0, 0, 3, 0, "Hz", "RPM", "Convert Hz", "Convert RPM");
            d.Add(80, "Feedback Select", "", 3, 0, 4, 0, "Open Loop", "Slip Comp", "Reserved", "Encoder", "Simulator");
            d.Add(81, "Minimum Speed", "Hz", 0, 0, 4000, 1);
            d.Add(82, "Maximum Speed", "Hz", 600, 50, 4000, 1);
            for (int n = 84; n <= 86; n++) d.Add(n, "Skip Frequency " + (n - 83), "Hz", 0, -4000, 4000, 1);
            d.Add(87, "Skip Freq Band", "Hz", 0, 0, 300, 1);
            d.Add(88, "Speed/Torque Mod", "", 7, 0, 7, 0, "Zero Torque", "Speed Reg", "Torque Reg", "Min Torq/Spd", "Max Torq/Spd", "Sum Torq/Spd", "Absolute Min", "Pos/Spd Prof");
            d.Add(146, "S Curve %", "%", 0, 0, 100);
            d.Add(168, "Digital In Cfg", "", 0, 0, 1);
            d.Add(178, "Sleep-Wake Mode", "", 0, 0, 2, 0, "Disabled", "Direct", "Invert");
            d.Add(190, "Direction Mode", "", 1, 0, 2, 0, "Unipolar", "Bipolar", "Reverse Dis");
            d.Add(210, "Drive Status 2", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(211, "Drive Alarm 1", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(212, "Drive Alarm 2", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(238, "Fault Config 1", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(413, "Encoder PPR", "PPR", 1024, 2, 20000);
            d.Add(445, "Ki Speed Loop", "", 80, 0, 40000, 1);
            d.Add(446, "Kp Speed Loop", "", 60, 0, 2000, 1);
            d.Add(449, "Speed Desired BW", "R/S", 100, 0, 2500, 1);
            d.Add(450, "Total Inertia", "Secs", 10, 1, 60000, 2);
            d.Add(454, "Rev Speed Limit", "Hz", -600, -4000, 0, 1);
            d.Add(700, "Pos/Spd Prof Sts", "", 0, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(701, "Units Traveled", "Units", 0, -10000000, 10000000, 2);
            d.Add(705, "Pos/Spd Prof Cmd", "", 1, 0, 0xFFFF).BinaryDigits = 16;
            d.Add(707, "Encoder Pos Tol", "", 100, 0, 50000);
            d.Add(708, "Counts per Unit", "", 4096, 1, 1000000);
            d.Add(718, "Pos Reg Filter", "", 25, 0, 500, 1);
            d.Add(719, "Pos Reg Gain", "", 40, 0, 2000, 1);
            for (int step = 1; step <= 16; step++)
            {
                int p = 720 + 10 * (step - 1);
                bool first = step == 1, second = step == 2;
                d.Add(p, "Step " + step + " Type", "", first ? 1 : second ? 4 : 0, 0, 8, 0, PF700VCStepTypes);
                d.Add(p + 1, "Step " + step + " Velocity", "Hz", first ? 300 : second ? 150 : 0, -4000, 4000, 1);
                d.Add(p + 2, "Step " + step + " AccelTime", "Secs", 200, 1, 36000, 2);
                d.Add(p + 3, "Step " + step + " DecelTime", "Secs", 200, 1, 36000, 2);
                d.Add(p + 4, "Step " + step + " Value", "", first ? 500 : second ? 10000 : 0, -10000000, 10000000, 2);
                d.Add(p + 5, "Step " + step + " Dwell", "Secs", 0, 0, 100000, 2);
                d.Add(p + 6, "Step " + step + " Batch", "", 1, 0, 1000000);
                d.Add(p + 7, "Step " + step + " Next", "", first ? 2 : 0, 0, 16);
            }
            return d;
        }
    }
}
