using System.Windows.Forms;
using JALROTIX.PVcShellInterop;
using PVcShellInterop.Resources;

namespace PVcShellInterop
{
    /// <summary>
    /// The control shown by <see cref="PVcPreferencesDialog"/> in Tools > Options: one check box
    /// that writes the tag-name synchronization setting back to the dialog when it changes.
    /// </summary>
    public class PVcPreferencesCtrl : UserControl
    {
        internal CheckBox SyncTagNameChkBox;

        public PVcPreferencesCtrl(PVcPreferencesDialog dialog)
        {
            SyncTagNameChkBox = new CheckBox
            {
                Name = nameof(SyncTagNameChkBox),
                Text = PVcShellInteropResource.SyncTagName,
                AutoSize = true,
                Location = new System.Drawing.Point(8, 8),
                Checked = dialog.SynchronizeTagName
            };
            SyncTagNameChkBox.CheckedChanged += (s, e) => dialog.SynchronizeTagName = SyncTagNameChkBox.Checked;
            Controls.Add(SyncTagNameChkBox);
            Size = new System.Drawing.Size(300, 60);
        }
    }
}
