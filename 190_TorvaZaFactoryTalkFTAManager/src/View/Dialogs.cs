using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACore;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// A plain dialog: a prompt, a list and OK (and Cancel) buttons.
    /// </summary>
    public class DialogList : Form
    {
        protected readonly ListView list = new ListView();

        public DialogList(string caption, string prompt, bool canCancel, params string[] columns)
        {
            this.Text = caption;
            this.Size = new Size(640, 360);
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            var label = new Label { Text = prompt, Dock = DockStyle.Top, Height = 48 };
            this.list.View = System.Windows.Forms.View.Details;
            this.list.FullRowSelect = true;
            this.list.Dock = DockStyle.Fill;
            foreach (string column in columns)
            {
                this.list.Columns.Add(column, 150);
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            this.AcceptButton = ok;
            if (canCancel)
            {
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                this.CancelButton = cancel;
                buttons.Controls.Add(cancel);
            }
            buttons.Controls.Add(ok);
            this.Controls.Add(this.list);
            this.Controls.Add(buttons);
            this.Controls.Add(label);
        }

        protected void AddRow(params string[] cells)
        {
            this.list.Items.Add(new ListViewItem(cells));
        }
    }

    /// <summary>
    /// Shows the bindings held in a binding data file.
    /// </summary>
    public class DialogBindingCollection : DialogList
    {
        public DialogBindingCollection(string fileSpec, BindingCollection bindings)
            : base(Strings.NavTitleGetDataFile, fileSpec, false, "Binding", "Description", "Name", "Computer")
        {
            foreach (BindingInfo binding in bindings.DefaultEnumerator)
            {
                this.AddRow(binding.HostID, binding.Description, binding.Name, binding.ComputerName);
            }
        }
    }

    /// <summary>
    /// Asks before activations are taken in from a transport file.
    /// </summary>
    public class DialogConfirmRehost : DialogList
    {
        public DialogConfirmRehost(RehostList rehostList, string prompt)
            : base(Strings.Confirm, prompt, true, "Product", "Serial number", "Quantity", "Host")
        {
            foreach (RehostInfo info in rehostList)
            {
                this.AddRow(info.ProductName, info.SerialNumber, info.Quantity.ToString(), info.HostID);
            }
        }
    }

    /// <summary>
    /// Warns that saving the search path restarts the licence server.
    /// </summary>
    public class DialogRestartWarning : DialogList
    {
        public DialogRestartWarning()
            : base(Strings.UpdateServerPathCaption, "Saving this search path restarts the licence server: users of its activations lose them for a moment.", true)
        {
            this.list.Visible = false;
            this.Height = 160;
        }
    }

    /// <summary>
    /// Asks for the licence server to add to the search path (a host name, or port@host).
    /// </summary>
    public class NetworkBrowser
    {
        public string ChooseServer(IWin32Window owner)
        {
            using (var form = new Form { Text = "Licence server", Size = new Size(360, 130), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                var box = new TextBox { Dock = DockStyle.Top };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(box);
                form.Controls.Add(new Label { Text = "Server name or port@server:", Dock = DockStyle.Top });
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog(owner) == DialogResult.OK ? box.Text.Trim() : null;
            }
        }
    }
}
