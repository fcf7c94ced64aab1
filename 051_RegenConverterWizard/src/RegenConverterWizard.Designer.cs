namespace RegenConverterWizard
{
   partial class RegenConverterWizard
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegenConverterWizard));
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
         // WizardsplitContainer
         // 
         resources.ApplyResources(this.WizardsplitContainer, "WizardsplitContainer");
         // 
         // applyButton
         // 
         resources.ApplyResources(this.applyButton, "applyButton");
         this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
         // 
         // RegenConverterWizard
         // 
         resources.ApplyResources(this, "$this");
         this.Name = "RegenConverterWizard";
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
