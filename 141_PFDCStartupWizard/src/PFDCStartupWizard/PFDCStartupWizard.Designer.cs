namespace PFDCStartupWizard
{
    public partial class PFDCStartupWizard
    {
        private System.ComponentModel.IContainer components;

        #region Protected Method to dispose of components if the wizard is closed early.
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose (disposing);
        }
        #endregion


        #region Component Designer generated code 
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PFDCStartupWizard));
			this.treePagePanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.WizardsplitContainer.Panel1.SuspendLayout();
			this.WizardsplitContainer.SuspendLayout();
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
			resources.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
			// 
			// buttonPanel
			// 
			resources.ApplyResources(this.buttonPanel, "buttonPanel");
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
			this.wizNavTreeViewImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream")) ?? this.wizNavTreeViewImageList.ImageStream;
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
			// WizardsplitContainer
			// 
			resources.ApplyResources(this.WizardsplitContainer, "WizardsplitContainer");
			// 
			// applyButton
			// 
			resources.ApplyResources(this.applyButton, "applyButton");
			this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
			// 
			// PFDCStartupWizard
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "PFDCStartupWizard";
			this.ShowApplyButton = true;
			this.treePagePanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			this.WizardsplitContainer.Panel1.ResumeLayout(false);
			this.WizardsplitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
