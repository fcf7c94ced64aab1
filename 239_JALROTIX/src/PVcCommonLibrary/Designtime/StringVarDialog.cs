using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JALROTIX.CommonLibrary;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    /// <summary>
    /// Picks the tag and the number of characters of a string variable, written as
    /// /*S:length tag*/ (a tag with spaces as #(tag)#, as the number variable writes it).
    /// </summary>
    public class StringVarDialog : Form
    {
        private readonly ComboBox m_TagComboBox;
        private readonly TextBox m_LengthTextBox;

        public StringVarDialog(string defaultVar, List<string> tagList)
        {
            m_TagComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDown };
            m_LengthTextBox = new TextBox { Dock = DockStyle.Top, Text = "1" };
            if (tagList != null)
            {
                m_TagComboBox.Items.AddRange(tagList.ToArray());
            }

            Match match = defaultVar == null ? Match.Empty
                : Regex.Match(defaultVar, @"\A/\*\s*S\s*:\s*(?'length'\d+)\s+(?'open'#\()?(?'tagname'.*?)(?(open)\)#)\s*\*/\Z", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                m_LengthTextBox.Text = match.Groups["length"].Value;
                m_TagComboBox.Text = match.Groups["tagname"].Value;
            }

            Panel editor = new Panel { Dock = DockStyle.Fill, Height = 50 };
            editor.Controls.Add(m_LengthTextBox);
            editor.Controls.Add(m_TagComboBox);
            VarDialogLayout.Build(this, editor, true);
            m_LengthTextBox.Validating += LengthTextBox_Validating;
        }

        public string Variable
        {
            get
            {
                string tag = m_TagComboBox.Text;
                if (tag.Contains(" "))
                {
                    tag = "#(" + tag + ")#";
                }
                return "/*S:" + m_LengthTextBox.Text.Trim() + " " + tag + "*/";
            }
        }

        private void LengthTextBox_Validating(object sender, CancelEventArgs e)
        {
            uint value;
            if (!uint.TryParse(m_LengthTextBox.Text, out value) || value == 0)
            {
                MessageBox.Show(string.Format(PVcCommonLibraryStrRes.InvalidValue, m_LengthTextBox.Text), PVcCommonLibraryStrRes.ValidationWarning,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }
    }
}
