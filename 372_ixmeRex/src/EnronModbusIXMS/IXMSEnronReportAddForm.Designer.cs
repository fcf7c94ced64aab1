namespace ixmeRex.EnronModbusIXMS
{
    partial class IXMSEnronReportAddForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IXMSEnronReportAddForm));
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.lblWarning = new System.Windows.Forms.Label();
            this.txtRegisterReference = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmdEnronReportBaseTagBrowse = new System.Windows.Forms.Button();
            this.txtEnronReportBaseTag = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(363, 173);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(92, 28);
            this.cmdCancel.TabIndex = 63;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.cmdOk.Location = new System.Drawing.Point(230, 173);
            this.cmdOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(92, 28);
            this.cmdOk.TabIndex = 62;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.ForeColor = System.Drawing.Color.Red;
            this.lblWarning.Location = new System.Drawing.Point(361, 51);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(61, 17);
            this.lblWarning.TabIndex = 69;
            this.lblWarning.Text = "Warning";
            this.lblWarning.Visible = false;
            // 
            // txtRegisterReference
            // 
            this.txtRegisterReference.Location = new System.Drawing.Point(198, 48);
            this.txtRegisterReference.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtRegisterReference.Name = "txtRegisterReference";
            this.txtRegisterReference.Size = new System.Drawing.Size(138, 22);
            this.txtRegisterReference.TabIndex = 68;
            this.txtRegisterReference.TextChanged += new System.EventHandler(this.txtRegisterReference_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(52, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 17);
            this.label1.TabIndex = 67;
            this.label1.Text = "Register Reference";
            // 
            // cmdEnronReportBaseTagBrowse
            // 
            this.cmdEnronReportBaseTagBrowse.Location = new System.Drawing.Point(652, 99);
            this.cmdEnronReportBaseTagBrowse.Name = "cmdEnronReportBaseTagBrowse";
            this.cmdEnronReportBaseTagBrowse.Size = new System.Drawing.Size(33, 23);
            this.cmdEnronReportBaseTagBrowse.TabIndex = 66;
            this.cmdEnronReportBaseTagBrowse.Text = "...";
            this.cmdEnronReportBaseTagBrowse.UseVisualStyleBackColor = true;
            this.cmdEnronReportBaseTagBrowse.Click += new System.EventHandler(this.cmdEnronReportBaseTagBrowse_Click);
            // 
            // txtEnronReportBaseTag
            // 
            this.txtEnronReportBaseTag.Location = new System.Drawing.Point(198, 99);
            this.txtEnronReportBaseTag.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtEnronReportBaseTag.Name = "txtEnronReportBaseTag";
            this.txtEnronReportBaseTag.Size = new System.Drawing.Size(435, 22);
            this.txtEnronReportBaseTag.TabIndex = 65;
            this.txtEnronReportBaseTag.TextChanged += new System.EventHandler(this.txtEnronReportBaseTag_TextChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(52, 102);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(69, 17);
            this.label28.TabIndex = 64;
            this.label28.Text = "Base Tag";
            // 
            // IXMSEnronReportAddForm
            // 
            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(710, 235);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.txtRegisterReference);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmdEnronReportBaseTagBrowse);
            this.Controls.Add(this.txtEnronReportBaseTag);
            this.Controls.Add(this.label28);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "IXMSEnronReportAddForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Modbus Enron Report";
            this.Load += new System.EventHandler(this.IXMSEnronReportAddForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.TextBox txtRegisterReference;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmdEnronReportBaseTagBrowse;
        private System.Windows.Forms.TextBox txtEnronReportBaseTag;
        private System.Windows.Forms.Label label28;
    }
}
