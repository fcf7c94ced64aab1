// Example of the host's part (stands in for the drive tool that loads wizard plug-ins): it creates
// the stand-in drive, finds the wizard form in a plug-in assembly by its WizardType attribute,
// opens it with the drive and, at the end, prints the drive's parameters and the writes it saw.
//   WizardHostExample.exe [plug-in.dll[!WizardForm]] [script]
// A script (steps separated by ';') drives the wizard without a user:
//   next | back | finish | cancel | apply | set <parameter|box> <text> | write <parameter> <text> |
//   click <button> | dialog [<text>] | wait <seconds> | shot <file.png>
// "set" types into the page's box for the parameter (or the box of that name); "write" writes to
// the drive at once; "dialog" answers the file or message box that the wizard shows.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DriveStandIn;
using RADrvWizardControls;
using ZenmeTro;

namespace WizardHostExample
{
    internal static partial class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            // "plug-in.dll!Form" picks one wizard form of a plug-in that holds several.
            string[] plugIn = (args.Length > 0 ? args[0] : "PF525StartupWizard.dll").Split('!');
            string dll = plugIn[0];
            string script = args.Length > 1 ? args[1] : null;
            StandInDrive drive = DriveFor(dll) ?? PowerFlex750DriveFor(dll) ?? (dll.StartsWith("PF700H") ? CreatePowerFlex700H() : dll.StartsWith("PF40StepLogic") ? CreatePowerFlex40() : dll.StartsWith("MSR57") ? CreateMsr57() : dll.StartsWith("SafeSpeedMonitor") ? CreateSafeSpeedMonitor() : CreatePowerFlex525());

            Assembly plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll));
            Type wizardType = plugin.GetTypes().First(t => typeof(Form).IsAssignableFrom(t) && t.IsDefined(typeof(WizardType), false) && (plugIn.Length < 2 || t.Name == plugIn[1]));
            Form wizard = (Form)Activator.CreateInstance(wizardType, (DeviceAccess)drive);
            if (script != null) new ScriptRunner(wizard, script, drive);
            DialogResult result = wizard.ShowDialog();

            Console.WriteLine("Wizard closed: " + result);
            Console.WriteLine("Drive parameters changed from their start values:");
            foreach (StandInParameter p in drive.Parameters.Where(p => p.Value != p.Default))
            {
                string from, to;
                drive.ConvertParameterInternalValueToEngineer(p.Port, p.Number, p.Default, out from);
                drive.ConvertParameterInternalValueToEngineer(p.Port, p.Number, p.Value, out to);
                Console.WriteLine("  {0} {1}: {2} -> {3} {4}", StandInDrive.Name(p), p.Name, from, to, p.Unit);
            }
            Console.WriteLine("Writes asked of the drive:");
            foreach (string line in drive.WriteLog) Console.WriteLine("  " + line);
            return 0;
        }

        /// <summary>A PowerFlex 700H as far as its start-up wizard reads it.</summary>
        private static StandInDrive CreatePowerFlex700H()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "480V 100A" };
            d.Add(27, "Rated Volts", "VAC", 4800, 0, 6900, 1);
            d.Add(28, "Rated Amps", "Amps", 1000, 0, 20000, 1);
            d.Add(41, "Motor NP Volts", "VAC", 4600, 0, 6900, 1);
            d.Add(42, "Motor NP FLA", "Amps", 1000, 0, 20000, 1);
            d.Add(43, "Motor NP Hertz", "Hz", 600, 50, 4000, 1);
            d.Add(44, "Motor NP RPM", "RPM", 1750, 60, 24000);
            d.Add(45, "Motor NP Power", "kW", 7500, 0, 100000, 2);
            d.Add(46, "Mtr NP Pwr Units", "", 0, 0, 1, 0, "Horsepower", "kiloWatts");
            d.Add(49, "Motor Poles", "", 4, 2, 32);
            d.Add(53, "Motor Cntl Sel", "", 0, 0, 3, 0, "Sensrls Vect", "SV Economize", "Custom V/Hz", "Fan/Pmp V/Hz");
            d.Add(61, "Autotune", "", 0, 0, 3, 0, "Ready", "Static Tune", "Rotate Tune", "Calculate");
            d.Add(81, "Minimum Speed", "Hz", 0, 0, 4000, 1);
            d.Add(82, "Maximum Speed", "Hz", 600, 50, 4000, 1);
            d.Add(90, "Speed Ref A Sel", "", 1, 1, 4, 0, "Analog In 1", "Analog In 2", "Preset Spd1", "DPI Port 1");
            d.Add(100, "Jog Speed", "Hz", 100, 0, 4000, 1);
            for (int n = 140; n <= 143; n++) d.Add(n, (n % 2 == 0 ? "Accel Time " : "Decel Time ") + (n < 142 ? "1" : "2"), "Secs", 100, 1, 36000, 1);
            d.Add(155, "Stop/Brk Mode A", "", 1, 0, 3, 0, "Coast", "Ramp", "Ramp to Hold", "DC Brake");
            d.Add(197, "Reset To Defalts", "", 0, 0, 2, 0, "Ready", "Factory", "Low Voltage");
            d.Add(342, "Analog Out1 Sel", "", 0, 0, 3, 0, "Output Freq", "Commanded Spd", "Output Current", "Output Power");
            d.Add(343, "Analog Out1 Hi", "V", 100, -100, 100, 1);
            d.Add(344, "Analog Out1 Lo", "V", 0, -100, 100, 1);
            string[] inputs = { "Not Used", "Enable", "Clear Faults", "Stop - CF", "Start", "Jog", "Acc2 & Dec2" };
            for (int n = 361; n <= 366; n++) d.Add(n, "Digital In" + (n - 360) + " Sel", "", 0, 0, inputs.Length - 1, 0, inputs);
            string[] outputs = { "Fault", "Alarm", "Ready", "Run", "At Speed" };
            for (int n = 380; n <= 391; n++) d.Add(n, "Digital Out" + (n < 384 ? 1 : n < 388 ? 2 : 3) + " parameter", "", 0, 0, outputs.Length - 1, 0, outputs);
            return d;
        }

        /// <summary>A PowerFlex 40 as far as its step logic wizard reads it.</summary>
        private static StandInDrive CreatePowerFlex40()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "480V 4.0A" };
            d.Add(35, "Maximum Freq", "Hz", 60, 0, 400);
            d.Add(39, "Accel Time 1", "Secs", 100, 0, 6000, 1);
            d.Add(40, "Decel Time 1", "Secs", 100, 0, 6000, 1);
            d.Add(167, "Accel Time 2", "Secs", 200, 0, 6000, 1);
            d.Add(168, "Decel Time 2", "Secs", 200, 0, 6000, 1);
            for (int n = 0; n < 8; n++)
            {
                d.Add(70 + n, "Preset Freq " + n, "Hz", n * 50, 0, 4000, 1);
                d.Add(140 + n, "Stp Logic " + n, "", 0x00F1, 0, 0xFFFF).BinaryDigits = 16;
                d.Add(150 + n, "Stp Logic Time " + n, "Secs", 300, 0, 9999, 1);
            }
            return d;
        }

        /// <summary>An MSR57 safe speed monitor as far as its start-up wizard reads it.</summary>
        private static StandInDrive CreateMsr57()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "MSR57P" };
            d.Add(1, "Password", "", 0, 0, int.MaxValue);
            d.Add(5, "Lock State", "", 0, 0, 1, 0, "Unlocked", "Locked");
            d.Add(6, "Operating Mode", "", 0, 0, 1, 0, "Program", "Run");
            d.Add(17, "Reset Defaults", "", 0, 0, 2, 0, "No Action", "Factory", "Vendor Reset");
            d.Add(18, "Security Code", "", 0x1234, 0, 0xFFFF);
            d.Add(19, "Vendor Password", "", 0, 0, 0xFFFF);
            d.Add(21, "Safety Mode", "", 1, 0, 3, 0, "Disabled", "Master, Safe Stop", "Master, Safe Stop 2", "Slave, Safe Stop");
            d.Add(22, "Reset Type", "", 1, 0, 2, 0, "Automatic", "Manual", "Manual Monitored");
            d.Add(23, "Reset Loop", "", 0, 0, 1, 0, "Disable", "Enable");
            d.Add(24, "OverSpd Response", "", 0, 0, 3, 0, "48 ms", "24 ms", "12 ms", "6 ms");
            d.Add(27, "Fbk Mode", "", 0, 0, 3, 0, "Single Chk", "Dual Chk", "Dual Spd Chk", "Dual Pos Chk");
            d.Add(28, "Fbk 1 Type", "", 1, 0, 1, 0, "Sin/Cos", "Incremental");
            d.Add(29, "Fbk 1 Units", "", 0, 0, 1, 0, "Rotary", "Linear");
            d.Add(30, "Fbk 1 Polarity", "", 0, 0, 1, 0, "Normal", "Reversed");
            d.Add(31, "Fbk 1 Resolution", "", 1024, 1, 65535);
            d.Add(32, "Fbk 1 Volt Mon", "V", 0, 0, 14);
            d.Add(34, "Fbk 2 Units", "", 0, 0, 1, 0, "Rotary", "Linear");
            d.Add(35, "Fbk 2 Polarity", "", 0, 0, 1, 0, "Normal", "Reversed");
            d.Add(36, "Fbk 2 Resolution", "", 1024, 1, 65535);
            d.Add(37, "Fbk 2 Volt Mon", "V", 0, 0, 14);
            d.Add(44, "Safe Stop Input", "", 1, 0, 3, 0, "Not Used", "2NC", "2NC 3s", "1NC 1NO");
            d.Add(45, "Safe Stop Type", "", 1, 0, 3, 0, "Safe Torque Off", "Safe Stop 1", "Safe Stop 2", "STO No Check");
            d.Add(46, "Stop Mon Delay", "Secs", 0, 0, 65535, 1);
            d.Add(47, "Max Stop Time", "Secs", 100, 0, 65535, 1);
            d.Add(48, "Standstill Speed", "RPM", 10, 1, 6500, 0);
            d.Add(49, "Standstill Pos", "Deg", 10, 0, 65535);
            d.Add(50, "Decel Ref Speed", "RPM", 0, 0, 65535);
            d.Add(51, "Stop Decel Tol", "%", 0, 0, 100);
            d.Add(70, "Fault Config", "", 0, 0, 0xFFFF);
            d.Add(71, "Pulse Test MP", "", 0, 0, 1, 0, "Off", "On");
            d.Add(72, "Pulse Test SS", "", 0, 0, 1, 0, "Off", "On");
            return d;
        }

        /// <summary>A safe speed monitor (an MSR57 with the speed and door functions) as far as its
        /// start-up wizard reads it: the MSR57 table and the parameters of the further pages.</summary>
        private static StandInDrive CreateSafeSpeedMonitor()
        {
            StandInDrive d = CreateMsr57();
            d.Add(20, "Cascaded Config", "", 1, 0, 3);
            d.Add(39, "Fbk Speed Ratio", "", 10000, 0, 100000, 4);
            d.Add(40, "Fbk Speed Tol", "RPM", 10, 0, 6500);
            d.Add(41, "Fbk Pos Tol", "Deg", 10, 0, 65535);
            d.Add(42, "Direction Mon", "", 0, 0, 2, 0, "Disabled", "Positive Always", "Negative Always");
            d.Add(43, "Direction Tol", "Deg", 10, 0, 65535);
            d.Add(52, "Lim Speed Input", "", 0, 0, 3, 0, "Not Used", "2NC", "2NC 3s", "1NC 1NO");
            d.Add(53, "LimSpd Mon Delay", "Secs", 0, 0, 65535, 1);
            d.Add(55, "Safe Speed Limit", "RPM", 100, 0, 6500);
            d.Add(56, "Speed Hysteresis", "%", 0, 0, 100);
            d.Add(57, "DM Output", "", 0, 0, 2);
            d.Add(58, "DM Input", "", 0, 0, 6);
            d.Add(59, "Lock Mon Enable", "", 0, 0, 1, 0, "Disable", "Enable");
            d.Add(60, "Lock Mon Input", "", 0, 0, 6);
            d.Add(61, "Max Speed Enable", "", 0, 0, 1, 0, "Disable", "Enable");
            d.Add(62, "Safe Max Speed", "RPM", 1000, 0, 6500);
            d.Add(63, "Max Spd Stop Typ", "", 0, 0, 1, 0, "Use Safe Stop", "Safe Torque Off");
            d.Add(64, "Max Accel Enable", "", 0, 0, 1, 0, "Disable", "Enable");
            d.Add(65, "Safe Accel Limit", "Rev/s2", 100, 0, 65535);
            d.Add(66, "Max Acc Stop Typ", "", 0, 0, 1, 0, "Use Safe Stop", "Safe Torque Off");
            d.Add(73, "Pulse Test SLS", "", 0, 0, 1, 0, "Off", "On");
            d.Add(74, "Pulse Test Door", "", 0, 0, 1, 0, "Off", "On");
            return d;
        }

        /// <summary>A PowerFlex 525 as far as the start-up wizard's main pages read it.</summary>
        private static StandInDrive CreatePowerFlex525()
        {
            StandInDrive d = new StandInDrive { ConfigurationText = "480V 4.8A" };
            d.Add(6, "Drive Status", "", 0, 0, 255);
            d.Add(30, "Language", "", 1, 1, 3, 0, "English", "Francais", "Deutsch");
            d.Add(31, "Motor NP Volts", "V", 230, 20, 600);
            d.Add(32, "Motor NP Hertz", "Hz", 60, 15, 500);
            d.Add(33, "Motor OL Current", "A", 50, 0, 100, 1);
            d.Add(34, "Motor NP FLA", "A", 50, 1, 100, 1);
            d.Add(35, "Motor NP Poles", "", 4, 2, 40);
            d.Add(36, "Motor NP RPM", "RPM", 1750, 0, 24000);
            d.Add(37, "Motor NP Power", "kW", 75, 0, 2200, 2);
            d.Add(39, "Torque Perf Mode", "", 1, 0, 3, 0, "V/Hz", "SVC", "Economize", "Vector");
            d.Add(41, "Accel Time 1", "Secs", 1000, 0, 60000, 2);
            d.Add(42, "Decel Time 1", "Secs", 1000, 0, 60000, 2);
            d.Add(43, "Minimum Freq", "Hz", 0, 0, 50000, 2);
            d.Add(44, "Maximum Freq", "Hz", 6000, 0, 50000, 2);
            d.Add(45, "Stop Mode", "", 0, 0, 3, 0, "Ramp, CF", "Coast, CF", "DC Brake, CF", "DC BrkAuto, CF");
            d.Add(46, "Start Source 1", "", 1, 1, 5, 0, "Keypad", "DigIn TrmBlk", "Serial/DSI", "Network Opt", "EtherNet/IP");
            d.Add(47, "Speed Reference1", "", 1, 1, 5, 0, "Drive Pot", "Keypad Freq", "Serial/DSI", "Network Opt", "0-10V Input");
            d.Add(439, "S Curve %", "%", 0, 0, 100);
            string[] inputs = { "Not Used", "Jog", "Jog Forward", "Jog Reverse", "Preset Freq", "Clear Fault" };
            for (int n = 62; n <= 68; n++) d.Add(n, "DigIn TermBlk 0" + (n - 60), "", 0, 0, inputs.Length - 1, 0, inputs);
            d.Add(496, "IR Voltage Drop", "V", 100, 0, 2300, 1);
            d.Add(497, "Flux Current Ref", "A", 20, 0, 1000, 2);
            d.Add(535, "Motor Fdbk Type", "", 0, 0, 2, 0, "None", "Pulse Train", "Encoder");
            return d;
        }
    }

    /// <summary>Runs a script of steps on the wizard, one step per timer tick, as a user would.</summary>
    internal class ScriptRunner
    {
        private readonly Form wizard;
        private readonly DeviceAccess drive;
        private readonly string[] steps;
        private readonly Timer timer = new Timer { Interval = 400 };
        private int next;
        private int waiting;
        private WizardPage shown;

        public ScriptRunner(Form wizard, string script, DeviceAccess drive)
        {
            this.wizard = wizard;
            this.drive = drive;
            steps = script.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            timer.Tick += (s, e) => Step();
            wizard.Shown += (s, e) => timer.Start();
        }

        /// <summary>The wizard's control of the first of the names it has (the library's wizards
        /// name their buttons nextButton, others nextBtn).</summary>
        private Control Find(params string[] names)
        {
            return names.SelectMany(n => wizard.Controls.Find(n, true)).First();
        }

        /// <summary>Clicks the button once this step has returned, so that the steps go on while
        /// the click shows a dialog (the timer does not tick inside its own step).</summary>
        private void Click(params string[] names)
        {
            Button button = (Button)Find(names);
            wizard.BeginInvoke((MethodInvoker)button.PerformClick);
        }

        private WizardPage CurrentPage
        {
            get { return wizard is TreeWizardForm ? ((TreeWizardForm)wizard).CurrentPage : null; }
        }

        private void Step()
        {
            if (shown != CurrentPage)
                Console.WriteLine("  now on page: " + (shown = CurrentPage).PageTitle);
            if (waiting > 0)
            {
                waiting--;
                return;
            }
            if (next >= steps.Length)
            {
                timer.Stop();
                return;
            }
            string[] words = steps[next++].Trim().Split(new[] { ' ' }, 3);
            WizardPage page = shown;
            Console.WriteLine("step: " + string.Join(" ", words) + "   (page: " + (page == null ? "-" : page.PageTitle) + ")");
            int number;
            switch (words[0])
            {
                case "next": Click("nextButton", "nextBtn"); break;
                case "back": Click("backButton", "backBtn"); break;
                case "finish": Click("finishButton", "finishBtn"); break;
                case "cancel": Click("cancelBtn"); break;
                case "click": Click(words[1]); break;
                case "wait": waiting = int.Parse(words[1]) * 1000 / timer.Interval; break;
                case "apply":
                    // As the Apply button, with the refused writes printed instead of shown.
                    WriteResult applied = ((TreeWizardForm)wizard).ApplyChanges(false);
                    Console.WriteLine("  applied: " + applied.WriteCount + " writes" + (applied.HasMajorErrors ? "; refused: " + string.Join(" | ", (string[])applied.Errors.ToArray(typeof(string))) : ""));
                    break;
                case "set":
                    if (int.TryParse(words[1], out number))
                    {
                        ParameterTextBox box = page.GetParameterControlsInControl(page).OfType<ParameterTextBox>().First(b => b.ParameterNumber == number);
                        box.Text = words[2];
                        Console.WriteLine("  P" + words[1] + " <- " + words[2] + ": " + (box.IsValid() ? "accepted" : "refused, " + ((RADrvAPIForm)wizard).WizardErrorProvider.GetError(box)));
                        break;
                    }
                    // Another box of the page, by name: types into it and prints what the page flags.
                    Control typed = Find(words[1]);
                    typed.Text = words[2];
                    typed.Focus();
                    string[] flagged = Flagged(page).ToArray();
                    Console.WriteLine("  " + words[1] + " <- " + words[2] + ": " + (flagged.Length == 0 ? "accepted" : "refused, " + string.Join("; ", flagged)));
                    break;
                case "write":
                    number = int.Parse(words[1]);
                    if (wizard is RADrvAPIForm)
                    {
                        WriteResult written = ((RADrvAPIForm)wizard).WriteStringValueToParameter(words[2], number, 0);
                        Console.WriteLine("  P" + words[1] + " <- " + words[2] + ": " + (written.HasMajorErrors ? string.Join("; ", written.Errors.ToArray()) : "written"));
                    }
                    else
                        Console.WriteLine("  P" + words[1] + " <- " + words[2] + ": " + (drive.SetParameterEngineerValueString(0, number, words[2]) == 0 ? "written" : "refused"));
                    break;
                case "dialog":
                    // Answers the dialog that the wizard shows (a file or message box): types the
                    // text into its box with the focus, then presses its default button.
                    Form dialog = Application.OpenForms.Cast<Form>().Last(f => f != wizard);
                    Console.WriteLine("  dialog: " + dialog.Text);
                    if (words.Length > 1) dialog.ActiveControl.Text = string.Join(" ", words.Skip(1));
                    wizard.BeginInvoke((MethodInvoker)dialog.AcceptButton.PerformClick);
                    break;
                case "shot":
                    using (Bitmap bmp = new Bitmap(wizard.Width, wizard.Height))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.CopyFromScreen(wizard.Location, Point.Empty, wizard.Size);
                        bmp.Save(words[1]);
                    }
                    break;
            }
        }

        /// <summary>The errors that the wizard shows beside the page's controls (read from a copy
        /// of each control list: Mono's error provider adds its icons to the parent as it is asked).</summary>
        private IEnumerable<string> Flagged(Control parent)
        {
            foreach (Control c in parent.Controls.Cast<Control>().ToList())
            {
                string error = ((RADrvAPIForm)wizard).WizardErrorProvider.GetError(c);
                if (!string.IsNullOrEmpty(error)) yield return error;
                foreach (string inner in Flagged(c)) yield return inner;
            }
        }
    }
}
