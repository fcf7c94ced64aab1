namespace Kinetix3_Configuration_Wizard
{
    partial class K3ConfigurationWizard
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(K3ConfigurationWizard)); 
            this.Indicator = new System.Windows.Forms.Label();
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            resources.ApplyResources(this.hlpButton, "hlpButton");
            this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            this.hlpButton.Click += new System.EventHandler(this.hlpButton_Click);
            // 
            // nextButton
            // 
            resources.ApplyResources(this.nextButton, "nextButton");
            this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            // 
            // finishButton
            // 
            resources.ApplyResources(this.finishButton, "finishButton");
            this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            this.finishButton.Click += new System.EventHandler(this.finishButton_Click);
            // 
            // treePagePanel
            // 
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            // 
            // pagePanel
            // 
            resources.ApplyResources(this.pagePanel, "pagePanel");
            // 
            // wizNavTreeViewPanel
            // 
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            // 
            // wizNavTreeView
            // 
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            this.wizNavTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.wizNavTreeView_AfterSelect);
            this.wizNavTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.wizNavTreeView_MouseDown);
            // 
            // wizNavTreeViewLabel
            // 
            resources.ApplyResources(this.wizNavTreeViewLabel, "wizNavTreeViewLabel");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.Indicator);
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.Controls.SetChildIndex(this.Indicator, 0);
            this.buttonPanel.Controls.SetChildIndex(this.finishButton, 0);
            this.buttonPanel.Controls.SetChildIndex(this.nextButton, 0);
            this.buttonPanel.Controls.SetChildIndex(this.backButton, 0);
            this.buttonPanel.Controls.SetChildIndex(this.hlpButton, 0);
            this.buttonPanel.Controls.SetChildIndex(this.cancelBtn, 0);
            this.buttonPanel.Controls.SetChildIndex(this.applyButton, 0);

            // 
            // buttonPanelTopBorderGroupBox
            // 
            resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            // 
            // backButton
            // 
            resources.ApplyResources(this.backButton, "backButton");
            this.wizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
            // 
            // wizNavTreeViewImageList
            // 
            this.wizNavTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream"))) ?? this.wizNavTreeViewImageList.ImageStream;
            this.wizNavTreeViewImageList.Images.SetKeyName(0, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(1, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(2, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(3, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(4, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(5, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(6, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(7, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(8, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(9, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(10, "");
            // 
            // applyButton
            // 
            this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
            // 
            // Indicator
            // 
            resources.ApplyResources(this.Indicator, "Indicator");
            this.Indicator.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.Indicator.Name = "Indicator";
            // 
            // K3ConfigurationWizard
            //
            resources.ApplyResources(this, "$this");
            this.Name = "K3ConfigurationWizard";
            this.ShowHelpButton = true;
            this.ShowIcon = false;
            this.ShowPageOfInTitle = false;
            this.ShowParameterNumberInTips = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.K3ControlWizard_FormClosing);
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label Indicator;

    }
}
