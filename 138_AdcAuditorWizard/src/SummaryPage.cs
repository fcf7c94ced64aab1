using System.Drawing;
using System.Windows.Forms;
using AdcAuditorWizard.Properties;

namespace AdcAuditorWizard
{
    /// <summary>
    /// Last page of the auditor: whether the write succeeded, and the action log of the audit.
    /// </summary>
    public class SummaryPage : RADrvWizardControls.WizardPage
    {
        private readonly AdcAuditorForm m_form;
        private readonly Label m_resultLabel = new Label();
        private readonly ListBox m_log = new ListBox();

        public SummaryPage()
        {
            m_resultLabel.Dock = DockStyle.Top;
            m_resultLabel.Height = 40;
            m_log.Dock = DockStyle.Fill;
            Controls.Add(m_log);
            Controls.Add(m_resultLabel);
            Name = "SummaryPage";
            Size = new Size(560, 300);
        }

        public SummaryPage(AdcAuditorForm form)
            : this()
        {
            m_form = form;
        }

        /// <summary>The result text and the log lines, as shown.</summary>
        public string ResultText { get { return m_resultLabel.Text; } }
        public ListBox.ObjectCollection LogLines { get { return m_log.Items; } }

        public override void OnPageShow()
        {
            base.OnPageShow();
            m_resultLabel.Text = m_form.FinishSuccessful ? Resources.FinishSuccessful : Resources.FinishFail;
            m_log.Items.Clear();
            foreach (LogEntry entry in m_form.AdcInfo.ActionLog)
                m_log.Items.Add(entry.LogType + ": " + entry.Description);
        }
    }
}
