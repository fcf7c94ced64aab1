namespace SELDALOR.UserManual
{
    partial class ManualForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualForm));
            this.TreeViewManuals = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // TreeViewManuals
            // 
            resources.ApplyResources(this.TreeViewManuals, "TreeViewManuals");
            this.TreeViewManuals.Name = "TreeViewManuals";
            this.TreeViewManuals.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewManuals_NodeMouseDoubleClick);
            // 
            // ManualForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TreeViewManuals);
            this.Name = "ManualForm";
            this.Load += new System.EventHandler(this.ManualForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView TreeViewManuals;
    }
}
