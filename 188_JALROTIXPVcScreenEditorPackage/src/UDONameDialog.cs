/*
 * A modal name prompt. The Add button closes the dialog with OK only once the trimmed name passes
 * validation, and UDOName then returns the text box contents.
 */
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace JALROTIX.PVcScreenEditorPackage
{
  public partial class UDONameDialog : Form
  {
    public UDONameDialog()
    {
      InitializeComponent();
    }

    public string UDOName
    {
      get { return m_UDOName.Text; }
    }

    private void m_AddButton_Click(object sender, System.EventArgs e)
    {
      if (ValidateData())
      {
        DialogResult = DialogResult.OK;
        Close();        
      }
    }

    bool ValidateData()
    {
      bool ret = true;
      // Allows letters, digits, spaces, underscores and hyphens; the * would also match an empty
      // string, which is why emptiness is checked separately.
      Regex rgx = new Regex(@"^[ a-zA-Z0-9_-]*$");

      m_UDOName.Text = m_UDOName.Text.Trim();

      if (string.IsNullOrEmpty(m_UDOName.Text) || !rgx.IsMatch(m_UDOName.Text))
      {
        ret = false;
         m_NameErrProvider.SetError(m_UDOName, PVcScreenEditorPkgStrRes.InValidUDOName);
      }
      else
      {
        m_NameErrProvider.SetError(m_UDOName, null);
      }

      return ret;
    }

  }
}
