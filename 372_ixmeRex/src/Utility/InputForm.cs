using System.Windows.Forms;

namespace ixmeRex.Utility
{
    /// <summary>
    /// Modal prompt for one line of text, the companion of PromptForm: EnteredValue holds the text
    /// and Action the button pressed (Cancel when the form is closed without one).
    /// </summary>
    public class InputForm : Form
    {
        private readonly TextBox txtValue;

        public PromptFormButton Action { get; private set; }

        public string EnteredValue { get { return txtValue.Text; } }

        public InputForm(string message, string title, string value)
        {
            Text = title;
            Action = PromptFormButton.Cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 110);

            Label lblMessage = new Label { Text = message, Left = 12, Top = 12, Width = 336 };
            txtValue = new TextBox { Text = value, Left = 12, Top = 38, Width = 336 };
            Button cmdOk = new Button { Text = "OK", Left = 192, Top = 72, Width = 75, DialogResult = DialogResult.OK };
            Button cmdCancel = new Button { Text = "Cancel", Left = 273, Top = 72, Width = 75, DialogResult = DialogResult.Cancel };
            cmdOk.Click += (s, e) => Action = PromptFormButton.Ok;
            Controls.AddRange(new Control[] { lblMessage, txtValue, cmdOk, cmdCancel });
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
        }
    }
}
