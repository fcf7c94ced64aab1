namespace ZalveLia.Acf.Options
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A message box with a "Do not show this dialog next time" check box; the caller reads the
    /// check box after the dialog closes and stores the answer in its option.
    /// </summary>
    public class DontShowAgainDialog
    {
        /// <summary>The button that has the focus when the dialog opens.</summary>
        public enum DefaultButton
        {
            Button1,
            Button2,
            Button3
        }

        private readonly IServiceProvider serviceProvider;
        private readonly string text;
        private readonly string caption;
        private readonly MessageBoxButtons buttons;
        private readonly DefaultButton defaultButton;

        public DontShowAgainDialog(IServiceProvider serviceProvider, string text, string caption, MessageBoxButtons buttons, DefaultButton defaultButton)
        {
            this.serviceProvider = serviceProvider;
            this.text = text;
            this.caption = caption;
            this.buttons = buttons;
            this.defaultButton = defaultButton;
        }

        /// <summary>True when the user ticked the check box before closing the dialog.</summary>
        public bool DontShowAgainValue { get; private set; }

        public DialogResult ShowDialog()
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            using (var form = new Form { Text = caption ?? string.Empty, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new Size(400, 140) })
            {
                form.Controls.Add(new Label { Text = text ?? string.Empty, Location = new Point(12, 12), Size = new Size(376, 60) });
                var check = new CheckBox { Text = "Do not show this dialog next time", Location = new Point(12, 76), AutoSize = true };
                form.Controls.Add(check);
                int x = 400 - 12 - results.Length * 87;
                for (int i = 0; i < results.Length; i++)
                {
                    var button = new Button { Text = results[i].ToString(), DialogResult = results[i], Location = new Point(x + i * 87, 104), Size = new Size(80, 25) };
                    form.Controls.Add(button);
                    if (i == (int)defaultButton)
                    {
                        form.AcceptButton = button;
                        form.ActiveControl = button;
                    }
                    if (results[i] == DialogResult.Cancel)
                    {
                        form.CancelButton = button;
                    }
                }
                DialogResult result = form.ShowDialog();
                DontShowAgainValue = check.Checked;
                return result;
            }
        }
    }
}
