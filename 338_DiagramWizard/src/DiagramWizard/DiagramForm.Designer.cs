namespace DiagramWizard
{
    partial class DiagramForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private RADrvWizardControls.DriveTreeView driveTreeView1;
        private System.Windows.Forms.Panel LoadingPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripButton zoomInToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomOutToolStripButton;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private ValnoZa.DiagramViewer diagramViewer1;
        private ValnoZa.DiagramSet diagramSet1;
        private AutoHelp autoHelp1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagramForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.driveTreeView1 = new RADrvWizardControls.DriveTreeView();
            this.diagramSet1 = new ValnoZa.DiagramSet(this.components);
            this.diagramViewer1 = new ValnoZa.DiagramViewer();
            this.LoadingPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.zoomInToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.autoHelp1 = new AutoHelp(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.LoadingPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardInfoProvider
            // 
            resources.ApplyResources(this.wizardInfoProvider, "wizardInfoProvider");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.driveTreeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.diagramViewer1);
            // 
            // driveTreeView1
            // 
            this.driveTreeView1.DiagnosticListOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            this.driveTreeView1.DiagramOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Visible, true, false);
            this.driveTreeView1.DiagramSet = this.diagramSet1;
            resources.ApplyResources(this.driveTreeView1, "driveTreeView1");
            this.driveTreeView1.FileOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            this.driveTreeView1.GroupOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            this.driveTreeView1.Name = "driveTreeView1";
            this.driveTreeView1.NodeOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), System.Drawing.Color.RoyalBlue, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Root, true, true);
            this.driveTreeView1.ParameterListOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            this.driveTreeView1.PortOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.VisibleIfChildren, false, true);
            this.driveTreeView1.VirtualDiagnosticListOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            this.driveTreeView1.VirtualFileOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            this.driveTreeView1.VirtualGroupOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            this.driveTreeView1.VirtualParameterListOptions = new RADrvWizardControls.DriveTreeNodeOptions(new System.Drawing.Font("Microsoft Sans Serif", 8.25F), System.Drawing.SystemColors.WindowText, RADrvWizardControls.DriveTreeNodeOptions.NodeTypeVisible.Hidden, true, false);
            // 
            // diagramSet1
            // 
            this.diagramSet1.DiagramsAdded += new System.EventHandler<ZenmeTro.DiagramSetCollectionChange>(this.diagramSet1_DiagramsAdded);
            // 
            // diagramViewer1
            // 
            this.diagramViewer1.BackColor = System.Drawing.Color.White;
            this.diagramViewer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.diagramViewer1.CancelInitialization = false;
            this.diagramViewer1.DiagramSet = this.diagramSet1;
            resources.ApplyResources(this.diagramViewer1, "diagramViewer1");
            this.diagramViewer1.Name = "diagramViewer1";
            this.diagramViewer1.Zoom = 1D;
            this.diagramViewer1.InitializeFinished += new System.EventHandler<System.EventArgs>(this.diagramViewer1_InitializeFinished);
            // 
            // LoadingPanel
            // 
            resources.ApplyResources(this.LoadingPanel, "LoadingPanel");
            this.LoadingPanel.Controls.Add(this.label1);
            this.LoadingPanel.Name = "LoadingPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // zoomInToolStripButton
            // 
            this.zoomInToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.zoomInToolStripButton, "zoomInToolStripButton");
            this.zoomInToolStripButton.Name = "zoomInToolStripButton";
            this.zoomInToolStripButton.Click += new System.EventHandler(this.zoomInToolStripButton_Click);
            // 
            // zoomOutToolStripButton
            // 
            this.zoomOutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.zoomOutToolStripButton, "zoomOutToolStripButton");
            this.zoomOutToolStripButton.Name = "zoomOutToolStripButton";
            this.zoomOutToolStripButton.Click += new System.EventHandler(this.zoomOutToolStripButton_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripButton,
            this.zoomOutToolStripButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // autoHelp1
            // 
            this.autoHelp1.RegistryKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Fenlevio Automation\\Common";
            this.autoHelp1.RegistryKeyValue = "Wizards Path";
            // 
            // DiagramForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LoadingPanel);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Name = "DiagramForm";
            this.autoHelp1.SetUseAutoHelp(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.LoadingPanel.ResumeLayout(false);
            this.LoadingPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
