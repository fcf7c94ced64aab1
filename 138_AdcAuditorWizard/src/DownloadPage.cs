/*
 * Downloads the ADC containers to the drive on a background STA thread each time the page is
 * shown. StartDownload resets the per-attempt state and starts the thread. BeginDownload builds
 * each port's message list on a clone of FullDA, then writes the ports one by one, recording
 * failed messages and log entries. Progress and the final navigation run through m_mainInvoker on
 * the thread that built the page. The Finish button cancels through the shared token and jumps to
 * the summary.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using AdcAuditorWizard.Properties;
using System.Threading;
using System.Collections.Generic;
using PelreVo;
using DALMELIO.DrvAPI;
using DALMELIO.DrvAPI.Protocols.LanviNix;


namespace AdcAuditorWizard
{
    public class DownloadPage : RADrvWizardControls.WizardPage
    {
        private AdcAuditorForm m_form;
        /// <summary>
        /// Replaced on each StartDownload, so a token cancelled by an earlier Finish does not stop
        /// the next attempt at once.
        /// </summary>
        private CancelToken m_cancelToken = new CancelToken();
        /// <summary>
        /// Captured when the page is constructed; used to run progress updates and navigation on
        /// that thread.
        /// </summary>
        private ThreadInvoker m_mainInvoker = ThreadInvoker.Current;
        /// <summary>
        /// Incremented once per write callback and used as the progress numerator.
        /// </summary>
        private int m_totalMsgsWritten;
        /// <summary>
        /// Summed over every port in BeginDownload's first pass, before any write starts.
        /// </summary>
        private int m_totalMsgsToWrite;
        private IContainer components;
        private ProgressBar downloadProgressBar;
        private Panel panel1;
        private Label downloadTextLabel;
        private PictureBox pictureBox1;
        private Label label1;
        private Panel panel2;
        private Button helpButton;
        private Button finishButton;

        public DownloadPage()
        {
            InitializeComponent();
        }

        public DownloadPage(AdcAuditorForm form)
            : this()
        {
            m_form = form;
        }

        public void StartDownload(AdcInfo adcInfo)
        {
            m_form.FinishSuccessful = true;
            // Any error-level configuration problem marks the attempt unsuccessful in advance. The
            // break ends only the current port's scan, and the flag stays false.
            foreach (var cardPort in m_form.AdcInfo.PortInfo)
            {
                foreach (var torvodexConfig in cardPort.Value.AdcConfigProblems)
                {
                    if (torvodexConfig.IsError)
                    {
                        m_form.FinishSuccessful = false;
                        break;
                    }
                }
            }
            m_form.AdcInfo.FullDA.ClearOnlineCache();
            m_form.ClearCachedParameters();
            // Reset so that closing the form afterwards does not offer another download for the
            // same edits.
            m_form.WriteErrorPage.HasEdits = false;
            downloadProgressBar.Value = 0;
            downloadTextLabel.Text = string.Empty;
            m_cancelToken = new CancelToken();
            m_totalMsgsWritten = 0;
            m_totalMsgsToWrite = 0;
            // Cleared so that HasAtLeastOneWriteError reflects only this attempt.
            // DownloadSucceeded is kept, so ports that already succeeded are skipped.
            foreach (var port in adcInfo.PortInfo)
            {
                port.Value.FailedMessages.Clear();
            }
            // The caller's cultures are copied so resource strings format the same way on the
            // worker thread. IsBackground keeps the thread from holding the process open.
            Thread t = new Thread(BeginDownload) { CurrentCulture = Thread.CurrentThread.CurrentCulture, CurrentUICulture = Thread.CurrentThread.CurrentUICulture, IsBackground = true };
            t.SetApartmentState(ApartmentState.STA);
            t.Name = "ADC Download";
            t.Start(adcInfo);
        }

        private void BeginDownload(object o)
        {
            List<WriteInfo> writes = new List<WriteInfo>();
            // Read once, so this thread always checks the token that StartDownload created for it.
            CancelToken cancelToken = m_cancelToken;
            try
            {
                AdcInfo adcInfo = o as AdcInfo;
                // All reads and writes use a clone of FullDA, which is disposed when the thread
                // finishes.
                using (DeviceAccessAdcDt safe = adcInfo.FullDA.Clone() as DeviceAccessAdcDt)
                {
                    foreach (AdcPortInfo port in adcInfo.PortInfo.Values)
                    {
                        // Only ports chosen for download that have not yet succeeded are sent, so
                        // a retry from the write-error page resends just the failed ports.
                        if (port.AttemptDownload && !port.DownloadSucceeded)
                        {
                            bool devicePresent, isDpi, hasDlx;
                            safe.GetPortDeviceType(port.PortNumber, out devicePresent, out isDpi, out hasDlx);
                            List<DpiMsg> messages = new List<DpiMsg>();
                            if (isDpi)
                            {
                                List<DpiMsg> nonDlx;
                                safe.GetMessagesToWrite(port.PortNumber, false, out nonDlx);
                                messages.AddRange(nonDlx);
                            }
                            if (hasDlx)
                            {
                                List<DpiMsg> dlx;
                                safe.GetMessagesToWrite(port.PortNumber, true, out dlx);
                                messages.AddRange(dlx);
                            }
                            // DLX ports and port 0 get one more fixed message, addressed to port
                            // 0, after their own messages.
                            if (hasDlx || port.PortNumber == 0)
                            {
                                messages.Add(new DpiMsg { Class = 0x13, Instance = 0, Attribute = 3, Data = new byte[] { 1 }, PortNumber = 0, VirtualPort = false, Service = 0x63 });
                            }
                            writes.Add(new WriteInfo { ToDownload = messages, Port = port.PortNumber });
                            m_totalMsgsToWrite += messages.Count;
                        }
                    }
                    foreach (WriteInfo item in writes)
                    {
                        AdcPortInfo port = adcInfo.PortInfo[item.Port];
                        // Cancellation is checked between ports; a port that is already writing is
                        // interrupted through the token passed to TryWriteMessages.
                        if (cancelToken.IsCancelled)
                        {
                            port.DownloadSucceeded = false;
                            m_form.FinishSuccessful = false;
                            return;
                        }

                        // Example: if port 2 returns no failures, it succeeds and logs
                        // DownloadSuccess. If it returns 3, those 3 go to FailedMessages, it logs
                        // DownloadFailed and FinishSuccessful becomes false.
                        var failed = safe.TryWriteMessages(item.ToDownload, cancelToken, DownloadCallback);
                        port.FailedMessages.AddRange(failed);
                        port.DownloadSucceeded = failed.Count == 0;
                        if (port.DownloadSucceeded)
                        {
                            adcInfo.ActionLog.Add(new LogEntry { Description = string.Format(Resources.DownloadSuccess, item.Port), LogType = LogType.Success });
                        }
                        else
                        {
                            m_form.FinishSuccessful = false;
                            adcInfo.ActionLog.Add(new LogEntry { Description = string.Format(Resources.DownloadFailed, item.Port), LogType = LogType.Error });
                        }
                    }
                }
            }
            finally
            {
                // A cancelled attempt skips navigation, because the Finish button has already
                // moved to the summary page.
                if (!cancelToken.IsCancelled)
                {
                    // Runs on the page's thread with a 12-second limit. The IsDisposed check
                    // covers a page closed meanwhile.
                    m_mainInvoker.TryThreadInvoke(TimeSpan.FromSeconds(12), (Action<List<WriteInfo>>)((written) =>
                   {
                       if (IsDisposed)
                       {
                           return;
                       }
                       m_form.ShowPageAfterDownload();
                   }), writes);
                }
            }
        }

        /// <summary>
        /// Called by TryWriteMessages for each message. The count passed to the UI is the value
        /// before this message's increment, so the first message shows 0.
        /// </summary>
        private void DownloadCallback(double pctDone, DpiMsg nextMessage)
        {
            // Progress is shown on the main thread
            m_mainInvoker.TryThreadInvoke(TimeSpan.FromSeconds(12), (WriteCallback)((n, msg) =>
            {
                if (IsDisposed)
                {
                    return;
                }
                // Example: with 40 messages in total, n of 10 and a Maximum of 1000, the bar is
                // set to 250.
                double pct = (double)n / m_totalMsgsToWrite * downloadProgressBar.Maximum;
                downloadProgressBar.Value = (int)pct;
                downloadTextLabel.Text = string.Format(Resources.DownloadingPort_X__, msg.PortNumber, ValidateDevice.GetWriteDescription(msg));
            }), m_totalMsgsWritten, nextMessage);
            Interlocked.Increment(ref m_totalMsgsWritten);
        }

        /// <summary>
        /// Each showing of the page starts a fresh download attempt.
        /// </summary>
        public override void OnPageShow()
        {
            base.OnPageShow();
            StartDownload(m_form.AdcInfo);
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            // When Cancel() returns false, the attempt is marked unsuccessful and a
            // DownloadAborted entry is logged. The summary page is shown in both cases.
            if (!m_cancelToken.Cancel())
            {
                m_form.FinishSuccessful = false;
                m_form.AdcInfo.ActionLog.Add(new LogEntry { Description = Resources.DownloadAborted, LogType = LogType.Error });
            }
            m_form.ShowSummaryPage();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            m_form.RequestHelp(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // Cancelling after disposal makes a running thread stop between ports and skip
            // navigation.
            m_cancelToken.Cancel();
        }

        /// <summary>
        /// The progress bar's Maximum of 1000 gives steps of a tenth of a percent.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DownloadPage));
            downloadProgressBar = new ProgressBar();
            panel1 = new Panel();
            downloadTextLabel = new Label();
            pictureBox1 = new PictureBox();
            label1 = new Label();
            panel2 = new Panel();
            helpButton = new Button();
            finishButton = new Button();
            panel1.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // downloadProgressBar
            // 
            resources.ApplyResources(downloadProgressBar, "downloadProgressBar");
            downloadProgressBar.Maximum = 1000;
            downloadProgressBar.Name = "downloadProgressBar";
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.Controls.Add(downloadTextLabel);
            panel1.Controls.Add(downloadProgressBar);
            panel1.Name = "panel1";
            // 
            // downloadTextLabel
            // 
            resources.ApplyResources(downloadTextLabel, "downloadTextLabel");
            downloadTextLabel.Name = "downloadTextLabel";
            // 
            // pictureBox1
            // 
            pictureBox1.BackgroundImage = Resources.MagnifyGlass32;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // panel2
            // 
            panel2.Controls.Add(helpButton);
            panel2.Controls.Add(finishButton);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // helpButton
            // 
            resources.ApplyResources(helpButton, "helpButton");
            helpButton.Name = "helpButton";
            helpButton.UseVisualStyleBackColor = true;
            helpButton.Click += new EventHandler(helpButton_Click);
            // 
            // finishButton
            // 
            resources.ApplyResources(finishButton, "finishButton");
            finishButton.Name = "finishButton";
            finishButton.UseVisualStyleBackColor = true;
            finishButton.Click += new EventHandler(finishButton_Click);
            // 
            // DownloadPage
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel2);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            Controls.Add(panel1);
            Name = "DownloadPage";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)pictureBox1).EndInit();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Pairs a port number with the messages collected for it in BeginDownload's first pass.
        /// </summary>
        private class WriteInfo
        {
            public List<DpiMsg> ToDownload;
            public int Port;
        }
    }
}
