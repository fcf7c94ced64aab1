namespace JALROTIX.PVcSettingsPackage
{
    partial class SecurityEditor
    {
        #region ｺﾝﾎﾟｰﾈﾝﾄ デザイナーで生成されたコード

        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SecurityEditor));
            this.m_MainPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_AddUserButton = new System.Windows.Forms.Button();
            this.m_DeleteUsersButton = new System.Windows.Forms.Button();
            this.m_AddRightButton = new System.Windows.Forms.Button();
            this.m_DeleteRightButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.m_UserGridView = new System.Windows.Forms.DataGridView();
            this.AppSecurityGrpBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_IdleTimeoutLenCboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.m_AlphaNumKeypadRdoBtn = new System.Windows.Forms.RadioButton();
            this.m_NumKeypadRdoBtn = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.m_MaskPwdEntryTrueRdoBtn = new System.Windows.Forms.RadioButton();
            this.m_MaskPwdEntryFalseRdoBtn = new System.Windows.Forms.RadioButton();
            this.m_DesignEnvSecureChkBox = new System.Windows.Forms.CheckBox();
            this.m_MainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_UserGridView)).BeginInit();
            this.AppSecurityGrpBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_MainPanel
            // 
            this.m_MainPanel.AccessibleDescription = null;
            this.m_MainPanel.AccessibleName = null;
            resources.ApplyResources(this.m_MainPanel, "m_MainPanel");
            this.m_MainPanel.BackgroundImage = null;
            this.m_MainPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_MainPanel.Controls.Add(this.label2);
            this.m_MainPanel.Controls.Add(this.m_UserGridView);
            this.m_MainPanel.Controls.Add(this.AppSecurityGrpBox);
            this.m_MainPanel.Font = null;
            this.m_MainPanel.Name = "m_MainPanel";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.m_AddUserButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_DeleteUsersButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_AddRightButton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_DeleteRightButton, 4, 0);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_AddUserButton
            // 
            this.m_AddUserButton.AccessibleDescription = null;
            this.m_AddUserButton.AccessibleName = null;
            resources.ApplyResources(this.m_AddUserButton, "m_AddUserButton");
            this.m_AddUserButton.BackgroundImage = null;
            this.m_AddUserButton.Font = null;
            this.m_AddUserButton.Name = "m_AddUserButton";
            this.m_AddUserButton.UseVisualStyleBackColor = true;
            this.m_AddUserButton.Click += new System.EventHandler(this.m_AddUserButton_Click);
            // 
            // m_DeleteUsersButton
            // 
            this.m_DeleteUsersButton.AccessibleDescription = null;
            this.m_DeleteUsersButton.AccessibleName = null;
            resources.ApplyResources(this.m_DeleteUsersButton, "m_DeleteUsersButton");
            this.m_DeleteUsersButton.BackgroundImage = null;
            this.m_DeleteUsersButton.Font = null;
            this.m_DeleteUsersButton.Name = "m_DeleteUsersButton";
            this.m_DeleteUsersButton.UseVisualStyleBackColor = true;
            this.m_DeleteUsersButton.Click += new System.EventHandler(this.m_DeleteUsersButton_Click);
            // 
            // m_AddRightButton
            // 
            this.m_AddRightButton.AccessibleDescription = null;
            this.m_AddRightButton.AccessibleName = null;
            resources.ApplyResources(this.m_AddRightButton, "m_AddRightButton");
            this.m_AddRightButton.BackgroundImage = null;
            this.m_AddRightButton.Font = null;
            this.m_AddRightButton.Name = "m_AddRightButton";
            this.m_AddRightButton.UseVisualStyleBackColor = true;
            this.m_AddRightButton.Click += new System.EventHandler(this.m_AddRightButton_Click);
            // 
            // m_DeleteRightButton
            // 
            this.m_DeleteRightButton.AccessibleDescription = null;
            this.m_DeleteRightButton.AccessibleName = null;
            resources.ApplyResources(this.m_DeleteRightButton, "m_DeleteRightButton");
            this.m_DeleteRightButton.BackgroundImage = null;
            this.m_DeleteRightButton.Font = null;
            this.m_DeleteRightButton.Name = "m_DeleteRightButton";
            this.m_DeleteRightButton.UseVisualStyleBackColor = true;
            this.m_DeleteRightButton.Click += new System.EventHandler(this.m_DeleteRightButton_Click);
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // m_UserGridView
            // 
            this.m_UserGridView.AccessibleDescription = null;
            this.m_UserGridView.AccessibleName = null;
            resources.ApplyResources(this.m_UserGridView, "m_UserGridView");
            this.m_UserGridView.BackgroundImage = null;
            this.m_UserGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_UserGridView.Font = null;
            this.m_UserGridView.Name = "m_UserGridView";
            this.m_UserGridView.RowTemplate.Height = 24;
            // 
            // AppSecurityGrpBox
            // 
            this.AppSecurityGrpBox.AccessibleDescription = null;
            this.AppSecurityGrpBox.AccessibleName = null;
            resources.ApplyResources(this.AppSecurityGrpBox, "AppSecurityGrpBox");
            this.AppSecurityGrpBox.BackgroundImage = null;
            this.AppSecurityGrpBox.Controls.Add(this.tableLayoutPanel2);
            this.AppSecurityGrpBox.Controls.Add(this.groupBox2);
            this.AppSecurityGrpBox.Controls.Add(this.groupBox1);
            this.AppSecurityGrpBox.Controls.Add(this.m_DesignEnvSecureChkBox);
            this.AppSecurityGrpBox.Font = null;
            this.AppSecurityGrpBox.Name = "AppSecurityGrpBox";
            this.AppSecurityGrpBox.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AccessibleDescription = null;
            this.tableLayoutPanel2.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackgroundImage = null;
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_IdleTimeoutLenCboBox, 1, 0);
            this.tableLayoutPanel2.Font = null;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // m_IdleTimeoutLenCboBox
            // 
            this.m_IdleTimeoutLenCboBox.AccessibleDescription = null;
            this.m_IdleTimeoutLenCboBox.AccessibleName = null;
            resources.ApplyResources(this.m_IdleTimeoutLenCboBox, "m_IdleTimeoutLenCboBox");
            this.m_IdleTimeoutLenCboBox.BackgroundImage = null;
            this.m_IdleTimeoutLenCboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_IdleTimeoutLenCboBox.Font = null;
            this.m_IdleTimeoutLenCboBox.FormattingEnabled = true;
            this.m_IdleTimeoutLenCboBox.Name = "m_IdleTimeoutLenCboBox";
            // 
            // groupBox2
            // 
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AccessibleDescription = null;
            this.tableLayoutPanel3.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.BackgroundImage = null;
            this.tableLayoutPanel3.Controls.Add(this.m_AlphaNumKeypadRdoBtn, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_NumKeypadRdoBtn, 1, 0);
            this.tableLayoutPanel3.Font = null;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // m_AlphaNumKeypadRdoBtn
            // 
            this.m_AlphaNumKeypadRdoBtn.AccessibleDescription = null;
            this.m_AlphaNumKeypadRdoBtn.AccessibleName = null;
            resources.ApplyResources(this.m_AlphaNumKeypadRdoBtn, "m_AlphaNumKeypadRdoBtn");
            this.m_AlphaNumKeypadRdoBtn.BackgroundImage = null;
            this.m_AlphaNumKeypadRdoBtn.Font = null;
            this.m_AlphaNumKeypadRdoBtn.Name = "m_AlphaNumKeypadRdoBtn";
            this.m_AlphaNumKeypadRdoBtn.TabStop = true;
            this.m_AlphaNumKeypadRdoBtn.UseVisualStyleBackColor = true;
            // 
            // m_NumKeypadRdoBtn
            // 
            this.m_NumKeypadRdoBtn.AccessibleDescription = null;
            this.m_NumKeypadRdoBtn.AccessibleName = null;
            resources.ApplyResources(this.m_NumKeypadRdoBtn, "m_NumKeypadRdoBtn");
            this.m_NumKeypadRdoBtn.BackgroundImage = null;
            this.m_NumKeypadRdoBtn.Font = null;
            this.m_NumKeypadRdoBtn.Name = "m_NumKeypadRdoBtn";
            this.m_NumKeypadRdoBtn.TabStop = true;
            this.m_NumKeypadRdoBtn.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.tableLayoutPanel4);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AccessibleDescription = null;
            this.tableLayoutPanel4.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.BackgroundImage = null;
            this.tableLayoutPanel4.Controls.Add(this.m_MaskPwdEntryTrueRdoBtn, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_MaskPwdEntryFalseRdoBtn, 1, 0);
            this.tableLayoutPanel4.Font = null;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // m_MaskPwdEntryTrueRdoBtn
            // 
            this.m_MaskPwdEntryTrueRdoBtn.AccessibleDescription = null;
            this.m_MaskPwdEntryTrueRdoBtn.AccessibleName = null;
            resources.ApplyResources(this.m_MaskPwdEntryTrueRdoBtn, "m_MaskPwdEntryTrueRdoBtn");
            this.m_MaskPwdEntryTrueRdoBtn.BackgroundImage = null;
            this.m_MaskPwdEntryTrueRdoBtn.Font = null;
            this.m_MaskPwdEntryTrueRdoBtn.Name = "m_MaskPwdEntryTrueRdoBtn";
            this.m_MaskPwdEntryTrueRdoBtn.TabStop = true;
            this.m_MaskPwdEntryTrueRdoBtn.UseVisualStyleBackColor = true;
            // 
            // m_MaskPwdEntryFalseRdoBtn
            // 
            this.m_MaskPwdEntryFalseRdoBtn.AccessibleDescription = null;
            this.m_MaskPwdEntryFalseRdoBtn.AccessibleName = null;
            resources.ApplyResources(this.m_MaskPwdEntryFalseRdoBtn, "m_MaskPwdEntryFalseRdoBtn");
            this.m_MaskPwdEntryFalseRdoBtn.BackgroundImage = null;
            this.m_MaskPwdEntryFalseRdoBtn.Font = null;
            this.m_MaskPwdEntryFalseRdoBtn.Name = "m_MaskPwdEntryFalseRdoBtn";
            this.m_MaskPwdEntryFalseRdoBtn.TabStop = true;
            this.m_MaskPwdEntryFalseRdoBtn.UseVisualStyleBackColor = true;
            // 
            // m_DesignEnvSecureChkBox
            // 
            this.m_DesignEnvSecureChkBox.AccessibleDescription = null;
            this.m_DesignEnvSecureChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_DesignEnvSecureChkBox, "m_DesignEnvSecureChkBox");
            this.m_DesignEnvSecureChkBox.BackgroundImage = null;
            this.m_DesignEnvSecureChkBox.Font = null;
            this.m_DesignEnvSecureChkBox.Name = "m_DesignEnvSecureChkBox";
            this.m_DesignEnvSecureChkBox.UseVisualStyleBackColor = true;
            // 
            // SecurityEditor
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this.m_MainPanel);
            this.Font = null;
            this.MinimumSize = new System.Drawing.Size(620, 360);
            this.Name = "SecurityEditor";
            this.m_MainPanel.ResumeLayout(false);
            this.m_MainPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_UserGridView)).EndInit();
            this.AppSecurityGrpBox.ResumeLayout(false);
            this.AppSecurityGrpBox.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel m_MainPanel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView m_UserGridView;
        private System.Windows.Forms.Button m_AddRightButton;
        private System.Windows.Forms.Button m_DeleteRightButton;
        private System.Windows.Forms.Button m_DeleteUsersButton;
        private System.Windows.Forms.Button m_AddUserButton;
        private System.Windows.Forms.GroupBox AppSecurityGrpBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton m_NumKeypadRdoBtn;
        private System.Windows.Forms.RadioButton m_AlphaNumKeypadRdoBtn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton m_MaskPwdEntryFalseRdoBtn;
        private System.Windows.Forms.RadioButton m_MaskPwdEntryTrueRdoBtn;
        private System.Windows.Forms.CheckBox m_DesignEnvSecureChkBox;
        private System.Windows.Forms.ComboBox m_IdleTimeoutLenCboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;

        #endregion
    }
}
