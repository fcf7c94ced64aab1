namespace Kinetix3_Setup_Wizard.Reset_Factory_Setting_Page
{
    partial class ResetFactorySettingPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResetFactorySettingPage));
            this.RsetFactoryBtn = new System.Windows.Forms.Button();
            this.Title = new System.Windows.Forms.Label();
            this.Title1 = new System.Windows.Forms.Label();
            this.EncoderCombobox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.EmergencyStopCombo = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // RsetFactoryBtn
            // 
            resources.ApplyResources(this.RsetFactoryBtn, "RsetFactoryBtn");
            this.RsetFactoryBtn.Name = "RsetFactoryBtn";
            this.RsetFactoryBtn.UseVisualStyleBackColor = true;
            this.RsetFactoryBtn.Click += new System.EventHandler(this.RsetFactoryBtn_Click);
            // 
            // Title
            // 
            resources.ApplyResources(this.Title, "Title");
            this.Title.Name = "Title";
            // 
            // Title1
            // 
            resources.ApplyResources(this.Title1, "Title1");
            this.Title1.Name = "Title1";
            // 
            // EncoderCombobox
            // 
            resources.ApplyResources(this.EncoderCombobox, "EncoderCombobox");
            this.EncoderCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EncoderCombobox.FormattingEnabled = true;
            this.EncoderCombobox.Items.AddRange(new object[] {
            resources.GetString("EncoderCombobox.Items"),
            resources.GetString("EncoderCombobox.Items1")});
            this.EncoderCombobox.Name = "EncoderCombobox";
            this.EncoderCombobox.SelectedIndexChanged += new System.EventHandler(this.EncoderCombobox_SelectedIndexChanged);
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
            // EmergencyStopCombo
            // 
            resources.ApplyResources(this.EmergencyStopCombo, "EmergencyStopCombo");
            this.EmergencyStopCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EmergencyStopCombo.FormattingEnabled = true;
            this.EmergencyStopCombo.Items.AddRange(new object[] {
            resources.GetString("EmergencyStopCombo.Items"),
            resources.GetString("EmergencyStopCombo.Items1")});
            this.EmergencyStopCombo.Name = "EmergencyStopCombo";
            this.EmergencyStopCombo.SelectedIndexChanged += new System.EventHandler(this.EmergencyStopCombo_SelectedIndexChanged);
            // 
            // ResetFactorySettingPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label2);
            this.Controls.Add(this.EmergencyStopCombo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.EncoderCombobox);
            this.Controls.Add(this.Title1);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.RsetFactoryBtn);
            this.Name = "ResetFactorySettingPage";
            this.Load += new System.EventHandler(this.ResetFactorySettingPage_Load);
            this.Enter += new System.EventHandler(this.ResetFactorySettingPage_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button RsetFactoryBtn;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.Label Title1;
        private System.Windows.Forms.ComboBox EncoderCombobox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox EmergencyStopCombo;
    }
}
