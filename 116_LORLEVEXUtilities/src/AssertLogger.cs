using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Core;
using LORLEVEX.Utilities.Properties;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A logger to catch asserts that should be investigated further and entered as bugs.  This logger adds
    /// asserts to a logger that maintains a UI thread so that the full message can be rendered, including
    /// images and scrollable text.  Further, the logger handles the initial exception to avoid the crash dialog.
    /// On an ignore, the logger allows the asserts to continue as normal.
    /// </summary>
    public class AssertLogger : AppenderSkeleton
    {
        /// <summary>
        /// Static, so "stop asking" covers every AssertLogger instance in the process. Nothing in
        /// this class resets it.
        /// </summary>
        private static bool s_ignoreAll = false;

        private PostableContext m_messageContext;

        protected override void Append(LoggingEvent loggingEvent)
        {
            // This is checked before anything else, so once it is set no dialog is shown, no
            // thread is started and no caller blocks.
            if (s_ignoreAll)
                return;

            if (Threshold != null && loggingEvent.Level < Threshold)
                return;

            // The dialog thread is started lazily, on the first event that passes both filters.
            SetupContext();

            List<MessageInputButtonData> buttons = new List<MessageInputButtonData>();
            buttons.Add(new MessageInputButtonData(MessageInputButtons.Retry, Resources.Button_Debug)
            {
                IsDefault = true
            });
            buttons.Add(new MessageInputButtonData(MessageInputButtons.Ignore, Resources.Button_Ignore)
            {
                IsCancel = true
            });
            buttons.Add(new MessageInputButtonData(MessageInputButtons.Cancel, Resources.Button_StopAsking));

            ImageStringMessage msg = new ImageStringMessage("Error", RenderLoggingEvent(loggingEvent), buttons);
            msg.Image = SystemIcons.Error.ToBitmap();

            // The appending thread blocks here until the dialog closes on the message thread. That
            // wait is what makes msg.Response valid when it is read below.
            var mre = new ManualResetEvent(false);
            m_messageContext.Post(
                (mre2, msg2) =>
                {
                    try
                    {
                        BasicMessageHelper.ShowMessageBox(msg2);
                    }
                    finally
                    {
                        mre2.Set();
                    }
                }, mre, msg);

            mre.WaitOne();

            // The Retry button is the one labelled Debug. It breaks into an attached debugger, or
            // offers to attach one.
            if (msg.Response == MessageInputButtons.Retry)
            {
                //debug
                if (Debugger.IsAttached)
                    Debugger.Break();
                else
                    Debugger.Launch();
            }

            else if (msg.Response == MessageInputButtons.Cancel)
            {
                // The Cancel button is the one labelled "stop asking".
                s_ignoreAll = true;
            }
        }

        /// <summary>
        /// True makes log4net require a layout, which RenderLoggingEvent uses to format the message
        /// text.
        /// </summary>
        protected override bool RequiresLayout
        {
            get { return true; }
        }

        /// <summary>
        /// Need a new thread to maintain the context
        /// </summary>
        private void SetupContext()
        {
            // The lock makes concurrent first appends start only one message thread.
            lock (this)
            {
                if (m_messageContext == null)
                {
                    EditableTuple<ManualResetEvent, PostableContext> data = new EditableTuple<ManualResetEvent, PostableContext>();
                    data.Item1 = new ManualResetEvent(false);

                    Thread th = new Thread(new ParameterizedThreadStart(MessageThread));
                    th.Name = "Assert Logging (ThreadId = " + th.ManagedThreadId.ToString(CultureInfo.InvariantCulture) + ")";
                    // As a background thread it does not keep the process alive after the
                    // application exits.
                    th.IsBackground = true;
                    // Windows Forms dialogs and their message loop need an STA thread.
                    th.SetApartmentState(ApartmentState.STA);
                    th.Start(data);

                    //give it 5 seconds to startup
                    if (!data.Item1.WaitOne(5000))
                        throw new NotSupportedException("Failed to create logging thread");

                    // MessageThread sets Item2 before it signals Item1, so Item2 is filled in by
                    // the time the wait succeeds.
                    m_messageContext = data.Item2;
                }
            }
        }

        /// <summary>
        /// Runs the message loop for the thread's lifetime. Any exception is swallowed, so the
        /// thread just ends.
        /// </summary>
        private static void MessageThread(object o)
        {
            try
            {
                EditableTuple<ManualResetEvent, PostableContext> data = (EditableTuple<ManualResetEvent, PostableContext>)o;
                PostableContext ctx = new PostableContext();

                // This must be assigned before Item1 is set, because SetupContext reads Item2
                // right after its wait returns.
                data.Item2 = ctx;

                using (ctx)
                {
                    //we are ready for messages
                    data.Item1.Set();

                    //remove references
                    data = null;

                    // Blocks, pumping this thread's messages, so posted callbacks run here until
                    // the loop ends.
                    Application.Run(ctx);
                }
            }
            catch
            {
            }
        }
    }
}
