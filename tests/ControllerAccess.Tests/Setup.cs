using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ControllerAccess.Tests
{
    /// <summary>
    /// What the installation places before a run: the driver list, read by CommBrowser.GetBrowserList
    /// from CommonProgramFiles (empty under Mono, so relative to the working folder).
    /// </summary>
    internal static class Setup
    {
        public static void Drivers()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // The communication server's pipe is a socket in the temporary folder: this run keeps
            // its own, so another test project's server of the same name does not meet it.
            string temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tmp") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(temp);
            Environment.SetEnvironmentVariable("TMPDIR", temp);
            string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Fenlevio", "IDF", "Config4", "CommConfig.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommConfig.xml"), config, true);
        }

        /// <summary>
        /// Answers the message boxes shown on this thread while it lives, as the user would.
        /// </summary>
        public sealed class MessageBoxAnswer : IDisposable
        {
            private readonly Timer timer_ = new Timer { Interval = 100 };
            private readonly System.Collections.Generic.HashSet<Form> shown_ = new System.Collections.Generic.HashSet<Form>();

            public MessageBoxAnswer(DialogResult answer)
            {
                timer_.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        shown_.Add(form);
                        form.DialogResult = answer;
                    }
                };
                timer_.Start();
            }

            /// <summary>
            /// How many message boxes were shown (a box still closing is counted once).
            /// </summary>
            public int Shown
            {
                get { return shown_.Count; }
            }

            public void Dispose()
            {
                timer_.Dispose();
            }
        }
    }
}
