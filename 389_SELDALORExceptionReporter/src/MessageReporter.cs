using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.ExceptionReporter
{
    /// <summary>
    /// Writes messages to the output window pane of the given title (one pane per title). Outside
    /// the development environment, where there is no output window, the lines go to the console.
    /// </summary>
    public sealed class MessageReporter : IMessageReporter
    {
        private static readonly MessageReporter instance = new MessageReporter();

        private MessageReporter() { }

        public static MessageReporter Instance
        {
            get { return instance; }
        }

        public void Report(string title, IEnumerable<OutputMessage> msgs)
        {
            foreach (var msg in msgs)
            {
                Write(title, msg.ToString() ?? msg.GetMessage());
            }
        }

        public void Report(string titile, string msg, MessageType type)
        {
            var message = new OutputMessage(msg, type);
            Write(titile, message.ToString() ?? msg);
        }

        public void ClearWindow(string title)
        {
            var pane = GetPane(title);
            if (pane != null)
            {
                pane.Clear();
            }
        }

        private static void Write(string title, string line)
        {
            var pane = GetPane(title);
            if (pane == null)
            {
                Console.WriteLine("{0}: {1}", title, line);
                return;
            }
            pane.OutputString(line + Environment.NewLine);
            pane.Activate();
        }

        private static IVsOutputWindowPane GetPane(string title)
        {
            IVsOutputWindow outputWindow;
            try
            {
                outputWindow = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            }
            catch (System.IO.FileNotFoundException)
            {
                // Outside the development environment the shell's WPF assemblies may be absent.
                outputWindow = null;
            }
            if (outputWindow == null)
            {
                return null;
            }
            // The pane of a title keeps one id, so each report finds the pane made before.
            var paneId = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(title ?? string.Empty)));
            IVsOutputWindowPane pane;
            if (outputWindow.GetPane(ref paneId, out pane) != 0 || pane == null)
            {
                outputWindow.CreatePane(ref paneId, title, 1, 1);
                outputWindow.GetPane(ref paneId, out pane);
            }
            return pane;
        }
    }
}
