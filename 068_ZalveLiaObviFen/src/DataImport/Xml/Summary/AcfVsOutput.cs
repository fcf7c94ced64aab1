/*
 * Output sink for the command framework's output interface: each print or status-bar method passes
 * its message to CheckMessage, which does nothing with it, and the clear methods are empty, so no
 * output is shown anywhere.
 */
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.ObviFen.DataImport.Xml.Summary
{
    public class AcfVsOutput : IAcfOutput
    {
        protected void CheckMessage(string message)
        {
        }

        public void PrintToOutputWindow(string message)
        {
            CheckMessage(message);
        }

        public void PrintToOutputWindow(string message, bool show, bool activeFocus)
        {
            CheckMessage(message);
        }

        public void PrintToOutputWindow(string message, string wndName)
        {
            CheckMessage(message);
        }

        public void PrintToOutputWindow(string message, bool show)
        {
            CheckMessage(message);
        }

        public void PrintToOutputWindow(string message, bool show, string wndName)
        {
            CheckMessage(message);
        }

        public void PrintToDebugOutputWindow(string message, bool show)
        {
            CheckMessage(message);
        }

        public void ClearOutputWindow()
        {
        }

        public void ClearOutputWindow(string wndName)
        {
        }

        public void WriteToStatusBar(string message)
        {
            CheckMessage(message);
        }
    }
}
