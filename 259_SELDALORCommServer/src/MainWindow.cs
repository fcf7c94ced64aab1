using System.Windows.Forms;

namespace SELDALOR.CommServer
{
    /// <summary>
    /// Trace window of the -diagui mode: hosts the pipe server while it is open and lists its trace
    /// lines as time, type and message.
    /// </summary>
    internal class MainWindow : Form
    {
        private ListView traceList = new ListView();

        private PipeServerHost serviceHost;

        public MainWindow()
        {
            Text = "CCW Communication Server";
            Width = 800;
            Height = 400;
            traceList.Dock = DockStyle.Fill;
            traceList.View = View.Details;
            traceList.Columns.Add("Time", 100);
            traceList.Columns.Add("Type", 80);
            traceList.Columns.Add("Message", 600);
            Controls.Add(traceList);

            serviceHost = new PipeServerHost(new FormTraceProvider(traceList));
            Load += delegate { serviceHost.Start(); };
            FormClosing += delegate { serviceHost.Stop(); };
        }
    }
}
