namespace JALROTIX.PVcSettingsPackage.Languages
{
    partial class TerminalLanguageSetupDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalLanguageSetupDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.m_TerminalLanguageList = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_PropGrid = new System.Windows.Forms.PropertyGrid();
            this.m_ApplyButton = new System.Windows.Forms.Button();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_TerminalLanguageList
            // 
            resources.ApplyResources(this.m_TerminalLanguageList, "m_TerminalLanguageList");
            this.m_TerminalLanguageList.FormattingEnabled = true;
            this.m_TerminalLanguageList.Name = "m_TerminalLanguageList";
            this.m_TerminalLanguageList.SelectedIndexChanged += new System.EventHandler(this.m_TerminalLanguageList_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_PropGrid
            // 
            resources.ApplyResources(this.m_PropGrid, "m_PropGrid");
            this.m_PropGrid.Name = "m_PropGrid";
            this.m_PropGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.m_PropGrid.ToolbarVisible = false;
            // 
            // m_ApplyButton
            // 
            resources.ApplyResources(this.m_ApplyButton, "m_ApplyButton");
            this.m_ApplyButton.Name = "m_ApplyButton";
            this.m_ApplyButton.UseVisualStyleBackColor = true;
            this.m_ApplyButton.Click += new System.EventHandler(this.m_ApplyButton_Click);
            // 
            // m_CloseButton
            // 
            resources.ApplyResources(this.m_CloseButton, "m_CloseButton");
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new System.EventHandler(this.m_CloseButton_Click);
            // 
            // TerminalLanguageSetupDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_ApplyButton);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_PropGrid);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_TerminalLanguageList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TerminalLanguageSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox m_TerminalLanguageList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PropertyGrid m_PropGrid;
        private System.Windows.Forms.Button m_ApplyButton;
        private System.Windows.Forms.Button m_CloseButton;
    }
}
