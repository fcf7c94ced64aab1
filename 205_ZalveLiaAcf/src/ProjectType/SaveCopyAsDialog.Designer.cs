namespace ZalveLia.Acf.ProjectType
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    sealed partial class SaveCopyAsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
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
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxProjectOrSolutionName = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelLocation = new System.Windows.Forms.Label();
            this.comboBoxSolution = new System.Windows.Forms.ComboBox();
            this.checkBoxCreateFolder = new System.Windows.Forms.CheckBox();
            this.labelSolution = new System.Windows.Forms.Label();
            this.textBoxSolutionName = new System.Windows.Forms.TextBox();
            this.labelSolutionName = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.textBoxLocation = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 16);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 8;
            this.labelName.Text = "Name:";
            // 
            // textBoxProjectOrSolutionName
            // 
            this.textBoxProjectOrSolutionName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProjectOrSolutionName.Location = new System.Drawing.Point(128, 13);
            this.textBoxProjectOrSolutionName.Name = "textBoxProjectOrSolutionName";
            this.textBoxProjectOrSolutionName.Size = new System.Drawing.Size(449, 20);
            this.textBoxProjectOrSolutionName.TabIndex = 0;
            this.textBoxProjectOrSolutionName.TextChanged += new EventHandler(this.TextBoxProjectOrSolutionName_OnTextChanged);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowse.Location = new System.Drawing.Point(583, 38);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(97, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.ButtonBrowse_OnClick);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(524, 131);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ButtonOk_OnClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(605, 131);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(12, 43);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(51, 13);
            this.labelLocation.TabIndex = 9;
            this.labelLocation.Text = "Location:";
            // 
            // comboBoxSolution
            // 
            this.comboBoxSolution.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSolution.FormattingEnabled = true;
            this.comboBoxSolution.Location = new Point(128, 68);
            this.comboBoxSolution.Name = "comboBoxSolution";
            this.comboBoxSolution.Size = new Size(250, 21);
            this.comboBoxSolution.TabIndex = 3;
            this.comboBoxSolution.SelectedIndexChanged += OnSolutionSelectedIndexChanged;
            // 
            // checkBoxCreateFolder
            // 
            this.checkBoxCreateFolder.AutoSize = true;
            this.checkBoxCreateFolder.Location = new Point(384, 71);
            this.checkBoxCreateFolder.Name = "checkBoxCreateFolder";
            this.checkBoxCreateFolder.Size = new Size(154, 17);
            this.checkBoxCreateFolder.TabIndex = 4;
            this.checkBoxCreateFolder.Text = "Create directory for solution";
            this.checkBoxCreateFolder.UseVisualStyleBackColor = true;
            this.checkBoxCreateFolder.CheckedChanged += OnCheckFolderStateChanged;
            // 
            // labelSolution
            // 
            this.labelSolution.AutoSize = true;
            this.labelSolution.Location = new Point(12, 72);
            this.labelSolution.Name = "labelSolution";
            this.labelSolution.Size = new Size(48, 13);
            this.labelSolution.TabIndex = 10;
            this.labelSolution.Text = "Solution:";
            // 
            // textBoxSolutionName
            // 
            this.textBoxSolutionName.Location = new Point(128, 95);
            this.textBoxSolutionName.Name = "textBoxSolutionName";
            this.textBoxSolutionName.Size = new Size(250, 20);
            this.textBoxSolutionName.TabIndex = 5;
            this.textBoxSolutionName.TextChanged += OnSolutionNameTextChanged;
            // 
            // labelSolutionName
            // 
            this.labelSolutionName.AutoSize = true;
            this.labelSolutionName.Location = new Point(12, 98);
            this.labelSolutionName.Name = "labelSolutionName";
            this.labelSolutionName.Size = new Size(79, 13);
            this.labelSolutionName.TabIndex = 11;
            this.labelSolutionName.Text = "Solution Name:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = Color.FromKnownColor(KnownColor.ControlDark);
            this.panel1.Location = new Point(15, 121);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(665, 1);
            this.panel1.TabIndex = 12;
            // 
            // textBoxLocation
            // 
            this.textBoxLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLocation.Location = new Point(128, 40);
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.Size = new Size(449, 20);
            this.textBoxLocation.TabIndex = 1;
            this.textBoxLocation.TextChanged += OnLocationTextChanged;
            this.textBoxLocation.Validating += OnLocationValidating;
            // 
            // SaveCopyAsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new Size(692, 173);
            this.Controls.Add(this.textBoxLocation);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelSolutionName);
            this.Controls.Add(this.textBoxSolutionName);
            this.Controls.Add(this.labelSolution);
            this.Controls.Add(this.checkBoxCreateFolder);
            this.Controls.Add(this.comboBoxSolution);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxProjectOrSolutionName);
            this.Controls.Add(this.labelName);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 200);
            this.Name = "SaveCopyAsDialog";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SaveCopyAsDialog_OnKeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxProjectOrSolutionName;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.ComboBox comboBoxSolution;
        private System.Windows.Forms.CheckBox checkBoxCreateFolder;
        private System.Windows.Forms.Label labelSolution;
        private System.Windows.Forms.TextBox textBoxSolutionName;
        private System.Windows.Forms.Label labelSolutionName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBoxLocation;
    }
}
