using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolviTo.WFCU
{
	/// <summary>
	/// Asks once more before the firewall is changed: OK applies, Cancel keeps the firewall as it is.
	/// </summary>
	public class FormConfirmDialog : Form
	{
		public FormConfirmDialog()
		{
			this.Text = WFCUHelpers.GetStringFromResourceID("WFCU", "GeneralStrings");
			this.ClientSize = new Size(420, 110);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			Label label = new Label();
			label.Text = WFCUHelpers.GetStringFromResourceID("CONFIRM_CHANGES", "GeneralStrings");
			label.SetBounds(12, 12, 396, 50);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(252, 72, 75, 25);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(333, 72, 75, 25);
			this.Controls.AddRange(new Control[] { label, ok, cancel });
			this.AcceptButton = ok;
			this.CancelButton = cancel;
		}
	}
}
