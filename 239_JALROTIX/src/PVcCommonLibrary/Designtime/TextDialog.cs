using System.Windows.Forms;
using JALROTIX.CommonLibrary;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    /// <summary>
    /// Edits a plain text in a multi-line box; Result holds the text after OK.
    /// </summary>
    public class TextDialog : Form
    {
        private readonly TextBox m_TextBox;

        public TextDialog(string text)
        {
            m_TextBox = new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = text ?? string.Empty };
            VarDialogLayout.Build(this, m_TextBox, false);
        }

        public bool ReadOnly
        {
            get { return m_TextBox.ReadOnly; }
            set { m_TextBox.ReadOnly = value; }
        }

        public string Result
        {
            get { return m_TextBox.Text; }
        }
    }

    /// <summary>
    /// The layout the small variable dialogs share: the editing control above OK and Cancel.
    /// </summary>
    internal static class VarDialogLayout
    {
        public static Button Build(Form form, Control editor, bool okIsAccept)
        {
            Button ok = new Button { Text = PVcCommonLibraryStrRes.OK, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = PVcCommonLibraryStrRes.Cancel, DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            form.Controls.Add(editor);
            form.Controls.Add(buttons);
            if (okIsAccept)
            {
                form.AcceptButton = ok;
            }
            form.CancelButton = cancel;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowIcon = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            return ok;
        }
    }
}
