using System.Windows.Forms;

namespace SELDALOR.ShellInterop
{
    /// <summary>
    /// The control shown by <see cref="CCWPreferencesDialog"/> in Tools > Options. It shows the
    /// dialog's current values; the dialog validates it on deactivate and reads it back on apply.
    /// </summary>
    public class PreferencesCtrl : UserControl
    {
        internal TextBox DefaultFolderTextBox;
        internal ComboBox FirmwareRevisionCmb;
        internal TextBox timeoutTxt;
        internal ComboBox QuickTipsCmb;
        internal ComboBox DeviceGraphicsCmb;
        internal ComboBox UploadProjectDlCmb;
        internal ComboBox UploadHierarchyDlCmb;
        internal TextBox CustomPathDlTxt;
        internal ComboBox UploadProjectRcCmb;
        internal TextBox CustomPathRcTxt;
        internal CheckBox EnableAutoRenameChkBox;

        private readonly TableLayoutPanel _table;

        public PreferencesCtrl(CCWPreferencesDialog dialog)
        {
            _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            Controls.Add(_table);
            Size = new System.Drawing.Size(460, 330);

            DefaultFolderTextBox = AddText(nameof(DefaultFolderTextBox), "Default project folder:", dialog.DefaultProjectFolder);
            FirmwareRevisionCmb = AddYesNo(nameof(FirmwareRevisionCmb), "Use latest firmware revision:", dialog.LatestFirmwareRevision);
            timeoutTxt = AddText(nameof(timeoutTxt), "Communication timeout (ms):", dialog.CommunicationTimeout.ToString());
            QuickTipsCmb = AddYesNo(nameof(QuickTipsCmb), "Show start page:", dialog.ShowStartPage);
            DeviceGraphicsCmb = AddYesNo(nameof(DeviceGraphicsCmb), "Show device graphics:", dialog.ShowDeviceGraphics);
            UploadProjectDlCmb = AddYesNo(nameof(UploadProjectDlCmb), "Upload datalog files to project:", dialog.UploadDatalogFilesToProject);
            UploadHierarchyDlCmb = AddCombo(nameof(UploadHierarchyDlCmb), "Datalog folder structure:",
                new object[] { "Preserve source folder structure", "Single folder" }, dialog.DatalogFolderHierarchyStructure);
            CustomPathDlTxt = AddText(nameof(CustomPathDlTxt), "Datalog custom path:", dialog.DatalogFolderPath);
            UploadProjectRcCmb = AddYesNo(nameof(UploadProjectRcCmb), "Upload recipe files to project:", dialog.UploadReceipeFilesToProject);
            CustomPathRcTxt = AddText(nameof(CustomPathRcTxt), "Recipe custom path:", dialog.RecipeFolderPath);
            EnableAutoRenameChkBox = new CheckBox
            {
                Name = nameof(EnableAutoRenameChkBox),
                Text = "Update references when a controller tag is renamed",
                AutoSize = true,
                Checked = dialog.AutomaticReferenceUpdate
            };
            _table.Controls.Add(EnableAutoRenameChkBox);
            _table.SetColumnSpan(EnableAutoRenameChkBox, 2);

            // A custom path applies only when the files are not uploaded to the project folder.
            UploadProjectDlCmb.SelectedIndexChanged += (s, e) => CustomPathDlTxt.Visible = UploadProjectDlCmb.SelectedIndex != 0;
            UploadProjectRcCmb.SelectedIndexChanged += (s, e) => CustomPathRcTxt.Visible = UploadProjectRcCmb.SelectedIndex != 0;
            CustomPathDlTxt.Visible = UploadProjectDlCmb.SelectedIndex != 0;
            CustomPathRcTxt.Visible = UploadProjectRcCmb.SelectedIndex != 0;
        }

        private TextBox AddText(string name, string caption, string value)
        {
            var box = new TextBox { Name = name, Text = value ?? string.Empty, Dock = DockStyle.Fill };
            AddRow(caption, box);
            return box;
        }

        private ComboBox AddYesNo(string name, string caption, bool value)
        {
            // Index 0 is "Yes": the dialog reads SelectedIndex == 0 as true.
            return AddCombo(name, caption, new object[] { "Yes", "No" }, value ? 0 : 1);
        }

        private ComboBox AddCombo(string name, string caption, object[] items, int index)
        {
            var combo = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            combo.Items.AddRange(items);
            combo.SelectedIndex = index >= 0 && index < items.Length ? index : 0;
            AddRow(caption, combo);
            return combo;
        }

        private void AddRow(string caption, Control control)
        {
            _table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            _table.Controls.Add(control);
        }
    }
}
