namespace JALROTIX.PVcSettingsPackage.Languages
{
    partial class ManageLanguageDialog
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListBox m_AvailableLangList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox m_TerminalLangList;
        private System.Windows.Forms.Button m_AddButton;
        private System.Windows.Forms.Button m_DeleteButton;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageLanguageDialog));
            this.m_AvailableLangList = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_TerminalLangList = new System.Windows.Forms.ListBox();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_DeleteButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_AvailableLangList
            // 
            resources.ApplyResources(this.m_AvailableLangList, "m_AvailableLangList");
            this.m_AvailableLangList.FormattingEnabled = true;
            this.m_AvailableLangList.Name = "m_AvailableLangList";
            this.m_AvailableLangList.SelectedIndexChanged += new System.EventHandler(this.m_AvailableLangList_SelectedIndexChanged);
            this.m_AvailableLangList.DoubleClick += new System.EventHandler(this.m_AvailableLangList_DoubleClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_TerminalLangList
            // 
            resources.ApplyResources(this.m_TerminalLangList, "m_TerminalLangList");
            this.m_TerminalLangList.FormattingEnabled = true;
            this.m_TerminalLangList.Name = "m_TerminalLangList";
            this.m_TerminalLangList.SelectedIndexChanged += new System.EventHandler(this.m_TerminalLangList_SelectedIndexChanged);
            this.m_TerminalLangList.DoubleClick += new System.EventHandler(this.m_TerminalLangList_DoubleClick);
            // 
            // m_AddButton
            // 
            resources.ApplyResources(this.m_AddButton, "m_AddButton");
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.UseVisualStyleBackColor = true;
            this.m_AddButton.Click += new System.EventHandler(this.m_AddButton_Click);
            // 
            // m_DeleteButton
            // 
            resources.ApplyResources(this.m_DeleteButton, "m_DeleteButton");
            this.m_DeleteButton.Name = "m_DeleteButton";
            this.m_DeleteButton.UseVisualStyleBackColor = true;
            this.m_DeleteButton.Click += new System.EventHandler(this.m_DeleteButton_Click);
            // 
            // m_OKButton
            // 
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.UseVisualStyleBackColor = true;
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // ManageLanguageDialog
            // 
            this.AcceptButton = this.m_AddButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_DeleteButton);
            this.Controls.Add(this.m_AddButton);
            this.Controls.Add(this.m_TerminalLangList);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_AvailableLangList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageLanguageDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
