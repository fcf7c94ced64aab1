namespace SELDALOR.UI.Framework
{
    partial class ExpandableGroupBox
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
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SELDALOR.UI.Framework.ExpandableGroupBox));
            this.layoutPnl = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxPnl = new System.Windows.Forms.Panel();
            this.collapseBtn = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.contentPnl = new System.Windows.Forms.Panel();
            this.expandPnl = new System.Windows.Forms.Panel();
            this.expandBtn = new System.Windows.Forms.Button();
            this.captionLbl = new System.Windows.Forms.Label();
            this.layoutPnl.SuspendLayout();
            this.groupBoxPnl.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.expandPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // layoutPnl
            // 
            this.layoutPnl.AutoSize = true;
            this.layoutPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutPnl.ColumnCount = 1;
            this.layoutPnl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPnl.Controls.Add(this.groupBoxPnl, 0, 1);
            this.layoutPnl.Controls.Add(this.expandPnl, 0, 0);
            this.layoutPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPnl.Location = new System.Drawing.Point(0, 0);
            this.layoutPnl.Name = "layoutPnl";
            this.layoutPnl.RowCount = 2;
            this.layoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutPnl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPnl.Size = new System.Drawing.Size(120, 46);
            this.layoutPnl.TabIndex = 0;
            // 
            // groupBoxPnl
            // 
            this.groupBoxPnl.AutoSize = true;
            this.groupBoxPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBoxPnl.Controls.Add(this.collapseBtn);
            this.groupBoxPnl.Controls.Add(this.groupBox);
            this.groupBoxPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxPnl.Location = new System.Drawing.Point(3, 23);
            this.groupBoxPnl.Name = "groupBoxPnl";
            this.groupBoxPnl.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.groupBoxPnl.Size = new System.Drawing.Size(114, 20);
            this.groupBoxPnl.TabIndex = 0;
            // 
            // collapseBtn
            // 
            this.collapseBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.collapseBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.collapseBtn.FlatAppearance.BorderSize = 0;
            this.collapseBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.collapseBtn.Image = ((System.Drawing.Image)(resources.GetObject("collapseBtn.Image")));
            this.collapseBtn.Location = new System.Drawing.Point(4, -1);
            this.collapseBtn.Margin = new System.Windows.Forms.Padding(0);
            this.collapseBtn.Name = "collapseBtn";
            this.collapseBtn.Size = new System.Drawing.Size(17, 17);
            this.collapseBtn.TabIndex = 2991;
            this.collapseBtn.UseVisualStyleBackColor = true;
            this.collapseBtn.Click += new System.EventHandler(this.collapseBtn_Click);
            // 
            // groupBox
            // 
            this.groupBox.AutoSize = true;
            this.groupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox.Controls.Add(this.contentPnl);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(0, 1);
            this.groupBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(114, 19);
            this.groupBox.TabIndex = 5;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "     Group Box";
            // 
            // contentPnl
            // 
            this.contentPnl.AutoSize = true;
            this.contentPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.contentPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPnl.Location = new System.Drawing.Point(3, 16);
            this.contentPnl.Name = "contentPnl";
            this.contentPnl.Size = new System.Drawing.Size(108, 0);
            this.contentPnl.TabIndex = 0;
            // 
            // expandPnl
            // 
            this.expandPnl.AutoSize = true;
            this.expandPnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.expandPnl.Controls.Add(this.expandBtn);
            this.expandPnl.Controls.Add(this.captionLbl);
            this.expandPnl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandPnl.Location = new System.Drawing.Point(4, 0);
            this.expandPnl.Margin = new System.Windows.Forms.Padding(4, 0, 3, 0);
            this.expandPnl.Name = "expandPnl";
            this.expandPnl.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.expandPnl.Size = new System.Drawing.Size(113, 20);
            this.expandPnl.TabIndex = 4;
            this.expandPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.expandPnl_Paint);
            // 
            // expandBtn
            // 
            this.expandBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.expandBtn.FlatAppearance.BorderSize = 0;
            this.expandBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.expandBtn.Image = ((System.Drawing.Image)(resources.GetObject("expandBtn.Image")));
            this.expandBtn.Location = new System.Drawing.Point(3, 3);
            this.expandBtn.Margin = new System.Windows.Forms.Padding(0);
            this.expandBtn.Name = "expandBtn";
            this.expandBtn.Size = new System.Drawing.Size(17, 17);
            this.expandBtn.TabIndex = 1990;
            this.expandBtn.UseVisualStyleBackColor = true;
            this.expandBtn.Click += new System.EventHandler(this.expandBtn_Click);
            // 
            // captionLbl
            // 
            this.captionLbl.AutoSize = true;
            this.captionLbl.BackColor = System.Drawing.Color.Transparent;
            this.captionLbl.Location = new System.Drawing.Point(7, 4);
            this.captionLbl.Margin = new System.Windows.Forms.Padding(0);
            this.captionLbl.Name = "captionLbl";
            this.captionLbl.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.captionLbl.Size = new System.Drawing.Size(73, 13);
            this.captionLbl.TabIndex = 2;
            this.captionLbl.Text = "     Group Box";
            this.captionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExpandableGroupBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.layoutPnl);
            this.MinimumSize = new System.Drawing.Size(120, 0);
            this.Name = "ExpandableGroupBox";
            this.Size = new System.Drawing.Size(120, 46);
            this.layoutPnl.ResumeLayout(false);
            this.layoutPnl.PerformLayout();
            this.groupBoxPnl.ResumeLayout(false);
            this.groupBoxPnl.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.expandPnl.ResumeLayout(false);
            this.expandPnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label captionLbl;
        private System.Windows.Forms.Button expandBtn;
        private System.Windows.Forms.Panel expandPnl;
        private System.Windows.Forms.Button collapseBtn;
        private System.Windows.Forms.Panel contentPnl;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Panel groupBoxPnl;
        private System.Windows.Forms.TableLayoutPanel layoutPnl;
    }
}
