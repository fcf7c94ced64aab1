using System.Drawing;
using System.Windows.Forms;
using AdcAuditorWizard.Properties;

namespace AdcAuditorWizard
{
    /// <summary>
    /// First page of the auditor: lists each port of the project with what the audit found for it
    /// (download or not, and its configuration problems). Next starts the download.
    /// </summary>
    public class AdcAuditorStartPage : RADrvWizardControls.WizardPage
    {
        private readonly AdcAuditorForm m_form;
        private readonly ListView m_portList = new ListView();

        public AdcAuditorStartPage()
        {
            m_portList.View = View.Details;
            m_portList.Dock = DockStyle.Fill;
            m_portList.FullRowSelect = true;
            m_portList.Columns.Add("Port", 120);
            m_portList.Columns.Add("Download", 80);
            m_portList.Columns.Add("Problems", 400);
            Controls.Add(m_portList);
            Name = "AdcAuditorStartPage";
            Size = new Size(560, 300);
        }

        public AdcAuditorStartPage(AdcAuditorForm form)
            : this()
        {
            m_form = form;
        }

        public override void OnPageShow()
        {
            base.OnPageShow();
            m_portList.Items.Clear();
            foreach (AdcPortInfo port in m_form.AdcInfo.PortInfo.Values)
            {
                string problems = string.Empty;
                foreach (TorvodexConfigInfo problem in port.AdcConfigProblems)
                    problems += (problems.Length > 0 ? "; " : string.Empty) + problem.Description;
                ListViewItem item = new ListViewItem(string.Format(Resources.PortX, port.PortNumber));
                item.SubItems.Add(port.AttemptDownload ? "Yes" : "No");
                item.SubItems.Add(problems);
                m_portList.Items.Add(item);
            }
        }
    }
}
