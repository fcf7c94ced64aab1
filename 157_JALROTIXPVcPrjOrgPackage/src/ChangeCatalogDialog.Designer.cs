namespace JALROTIX.PVcPrjOrgPackage
{
    partial class ChangeCatalogDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeCatalogDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lblCurrentAppName = new System.Windows.Forms.Label();
            this.lblCurrentPlatform = new System.Windows.Forms.Label();
            this.lblCurrentOrientation = new System.Windows.Forms.Label();
            this.lblCurrentVersion = new System.Windows.Forms.Label();
            this.lblTargetVersion = new System.Windows.Forms.Label();
            this.labelTargetAppName = new System.Windows.Forms.Label();
            this.cmbTargetPlatform = new System.Windows.Forms.ComboBox();
            this.cmbTargetOrientation = new System.Windows.Forms.ComboBox();
            this.picCurrentCatalog = new System.Windows.Forms.PictureBox();
            this.picTargetCatalog = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgComparisonView = new System.Windows.Forms.DataGridView();
            this.Status = new System.Windows.Forms.DataGridViewImageColumn();
            this.Feature = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CurrentValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TargetValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCurrentCatalog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTargetCatalog)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgComparisonView)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Name = "panel3";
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
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label13, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label15, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label16, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label17, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblCurrentAppName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblCurrentPlatform, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblCurrentOrientation, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblCurrentVersion, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblTargetVersion, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelTargetAppName, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.cmbTargetPlatform, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbTargetOrientation, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.picCurrentCatalog, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.picTargetCatalog, 2, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // lblCurrentAppName
            // 
            resources.ApplyResources(this.lblCurrentAppName, "lblCurrentAppName");
            this.lblCurrentAppName.Name = "lblCurrentAppName";
            // 
            // lblCurrentPlatform
            // 
            resources.ApplyResources(this.lblCurrentPlatform, "lblCurrentPlatform");
            this.lblCurrentPlatform.Name = "lblCurrentPlatform";
            // 
            // lblCurrentOrientation
            // 
            resources.ApplyResources(this.lblCurrentOrientation, "lblCurrentOrientation");
            this.lblCurrentOrientation.Name = "lblCurrentOrientation";
            // 
            // lblCurrentVersion
            // 
            resources.ApplyResources(this.lblCurrentVersion, "lblCurrentVersion");
            this.lblCurrentVersion.Name = "lblCurrentVersion";
            // 
            // lblTargetVersion
            // 
            resources.ApplyResources(this.lblTargetVersion, "lblTargetVersion");
            this.lblTargetVersion.Name = "lblTargetVersion";
            // 
            // labelTargetAppName
            // 
            resources.ApplyResources(this.labelTargetAppName, "labelTargetAppName");
            this.labelTargetAppName.Name = "labelTargetAppName";
            // 
            // cmbTargetPlatform
            // 
            resources.ApplyResources(this.cmbTargetPlatform, "cmbTargetPlatform");
            this.cmbTargetPlatform.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTargetPlatform.FormattingEnabled = true;
            this.cmbTargetPlatform.Name = "cmbTargetPlatform";
            this.cmbTargetPlatform.SelectedIndexChanged += new System.EventHandler(this.cmbTargetPlatform_SelectedIndexChanged);
            // 
            // cmbTargetOrientation
            // 
            resources.ApplyResources(this.cmbTargetOrientation, "cmbTargetOrientation");
            this.cmbTargetOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTargetOrientation.FormattingEnabled = true;
            this.cmbTargetOrientation.Name = "cmbTargetOrientation";
            this.cmbTargetOrientation.SelectedIndexChanged += new System.EventHandler(this.cmbTargetOrientation_SelectedIndexChanged);
            // 
            // picCurrentCatalog
            // 
            resources.ApplyResources(this.picCurrentCatalog, "picCurrentCatalog");
            this.picCurrentCatalog.Name = "picCurrentCatalog";
            this.picCurrentCatalog.TabStop = false;
            // 
            // picTargetCatalog
            // 
            resources.ApplyResources(this.picTargetCatalog, "picTargetCatalog");
            this.picTargetCatalog.Name = "picTargetCatalog";
            this.picTargetCatalog.TabStop = false;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.dgComparisonView);
            this.panel1.Name = "panel1";
            // 
            // dgComparisonView
            // 
            this.dgComparisonView.AllowUserToAddRows = false;
            this.dgComparisonView.AllowUserToDeleteRows = false;
            this.dgComparisonView.AllowUserToResizeColumns = false;
            this.dgComparisonView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgComparisonView, "dgComparisonView");
            this.dgComparisonView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgComparisonView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgComparisonView.ColumnHeadersVisible = false;
            this.dgComparisonView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Status,
            this.Feature,
            this.CurrentValue,
            this.TargetValue});
            this.dgComparisonView.MultiSelect = false;
            this.dgComparisonView.Name = "dgComparisonView";
            this.dgComparisonView.ReadOnly = true;
            this.dgComparisonView.RowHeadersVisible = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.dgComparisonView.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgComparisonView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgComparisonView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dgComparisonView_CellToolTipTextNeeded);
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Status.DataPropertyName = "Status";
            resources.ApplyResources(this.Status, "Status");
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            // 
            // Feature
            // 
            this.Feature.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Feature.DataPropertyName = "Feature";
            resources.ApplyResources(this.Feature, "Feature");
            this.Feature.Name = "Feature";
            this.Feature.ReadOnly = true;
            // 
            // CurrentValue
            // 
            this.CurrentValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CurrentValue.DataPropertyName = "CurrentValue";
            resources.ApplyResources(this.CurrentValue, "CurrentValue");
            this.CurrentValue.Name = "CurrentValue";
            this.CurrentValue.ReadOnly = true;
            // 
            // TargetValue
            // 
            this.TargetValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TargetValue.DataPropertyName = "TargetValue";
            resources.ApplyResources(this.TargetValue, "TargetValue");
            this.TargetValue.Name = "TargetValue";
            this.TargetValue.ReadOnly = true;
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewImageColumn1.DataPropertyName = "Status";
            resources.ApplyResources(this.dataGridViewImageColumn1, "dataGridViewImageColumn1");
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Feature";
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "CurrentValue";
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn3.DataPropertyName = "TargetValue";
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // ChangeCatalogDialog
            // 
            this.AcceptButton = this.button2;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeCatalogDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCurrentCatalog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTargetCatalog)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgComparisonView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblCurrentAppName;
        private System.Windows.Forms.Label lblCurrentPlatform;
        private System.Windows.Forms.Label lblCurrentOrientation;
        private System.Windows.Forms.Label lblCurrentVersion;
        private System.Windows.Forms.Label lblTargetVersion;
        private System.Windows.Forms.ComboBox cmbTargetPlatform;
        private System.Windows.Forms.ComboBox cmbTargetOrientation;
        private System.Windows.Forms.PictureBox picCurrentCatalog;
        private System.Windows.Forms.PictureBox picTargetCatalog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgComparisonView;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewImageColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Feature;
        private System.Windows.Forms.DataGridViewTextBoxColumn CurrentValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn TargetValue;
        private System.Windows.Forms.Label labelTargetAppName;
    }
}
