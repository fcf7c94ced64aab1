using System;
using System.Windows.Forms;

namespace ZalveLia.Workbench.RtfText
{
    /// <summary>
    /// The modal rich text dialog of RichTextBoxEditor: a rich text box with OK and Cancel; IsOK
    /// tells whether the user accepted the edit.
    /// </summary>
    public class RTFBox : Form
    {
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

        public RTFBox()
        {
            TextBox = new RichTextBox { Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            ClientSize = new System.Drawing.Size(480, 320);
            TextBox.SetBounds(8, 8, 464, 264);
            okButton.SetBounds(316, 284, 75, 26);
            cancelButton.SetBounds(397, 284, 75, 26);
            Controls.AddRange(new Control[] { TextBox, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
        }

        public RichTextBox TextBox { get; }

        /// <summary>
        /// A read-only property is shown but can't be changed, and OK is not offered.
        /// </summary>
        public bool ReadOnly
        {
            get { return TextBox.ReadOnly; }
            set
            {
                TextBox.ReadOnly = value;
                okButton.Enabled = !value;
            }
        }

        public bool IsOK
        {
            get { return DialogResult == DialogResult.OK; }
        }
    }
}
