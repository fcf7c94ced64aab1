namespace JALROTIX.PVcSettingsPackage
{
    partial class SettingsContainerWPF
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label m_Title;
        private System.Windows.Forms.Panel m_MainPanel;

        private void InitializeComponent()
        {
            this.m_Title = new System.Windows.Forms.Label();
            this.m_MainPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // m_Title
            // 
            this.m_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.m_Title.Location = new System.Drawing.Point(0, 0);
            this.m_Title.Name = "m_Title";
            this.m_Title.Size = new System.Drawing.Size(100, 23);
            this.m_Title.TabIndex = 0;
            // 
            // m_MainPanel
            // 
            this.m_MainPanel.Location = new System.Drawing.Point(0, 0);
            this.m_MainPanel.Name = "m_MainPanel";
            this.m_MainPanel.Size = new System.Drawing.Size(622, 387);
            this.m_MainPanel.TabIndex = 1;
            // 
            // SettingsContainerWPF
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_MainPanel);
            this.Name = "NewSettingControl";
            this.Size = new System.Drawing.Size(625, 433);
            this.ResumeLayout(false);
        }
    }
}
