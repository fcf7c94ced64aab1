using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>
    /// A small window shown while a page runs a drive test: rows of labels and controls the page
    /// adds and then updates (from any thread, through EditControlMember), and a Cancel button
    /// that the page polls through CancelRequested.
    /// </summary>
    public class CancelWaitDialog : Form
    {
        private readonly FlowLayoutPanel rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(8) };
        private readonly Button cancelButton = new Button { Dock = DockStyle.Bottom, Height = 28 };
        private readonly string cancellingText;

        /// <param name="title">the window's title</param>
        /// <param name="cancelText">the Cancel button's text</param>
        /// <param name="cancellingText">the button's text once cancel was asked for</param>
        /// <param name="allowClose">whether the window has a close box</param>
        public CancelWaitDialog(string title, string cancelText, string cancellingText, bool allowClose)
        {
            Text = title;
            this.cancellingText = cancellingText;
            cancelButton.Text = cancelText;
            cancelButton.Click += (s, e) =>
            {
                CancelRequested = true;
                cancelButton.Text = this.cancellingText;
                cancelButton.Enabled = false;
            };
            ControlBox = allowClose;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 200);
            Controls.Add(rows);
            Controls.Add(cancelButton);
        }

        /// <summary>Set once the user clicked Cancel.</summary>
        public bool CancelRequested { get; private set; }

        public void AddLabel(string text, out Label label)
        {
            label = new Label { Text = text, AutoSize = false, Width = 330, Height = 20 };
            rows.Controls.Add(label);
        }

        public void AddControl<T>(out T control) where T : Control, new()
        {
            control = new T { Width = 330 };
            rows.Controls.Add(control);
        }

        /// <summary>A label and a control beside it on one row.</summary>
        public void AddLabel_Control<T>(string text, out Label label, out T control) where T : Control, new()
        {
            FlowLayoutPanel row = new FlowLayoutPanel { FlowDirection = FlowDirection.LeftToRight, AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            label = new Label { Text = text, Width = 120, Height = 20 };
            control = new T { Width = 200 };
            row.Controls.Add(label);
            row.Controls.Add(control);
            rows.Controls.Add(row);
        }

        /// <summary>Sets a property (or calls a method) of a control of the window, on the
        /// window's thread.</summary>
        public void EditControlMember(Control control, string member, BindingFlags flags, params object[] args)
        {
            Action edit = () => control.GetType().InvokeMember(member, flags | BindingFlags.Instance | BindingFlags.Public, null, control, args);
            if (IsHandleCreated && InvokeRequired) Invoke(edit);
            else edit();
        }

        /// <summary>Shows the window beside the owner, without blocking it.</summary>
        public void ShowForm(IWin32Window owner)
        {
            CancelRequested = false;
            cancelButton.Enabled = true;
            if (!Visible) Show(owner);
        }

        public void CloseForm()
        {
            if (IsHandleCreated && InvokeRequired) Invoke((Action)Hide);
            else Hide();
        }
    }
}
