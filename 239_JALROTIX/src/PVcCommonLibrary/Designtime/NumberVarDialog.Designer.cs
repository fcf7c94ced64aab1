using System;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    partial class NumberVarDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox TagComboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox NumOfDigitsTextBox;
        private System.Windows.Forms.TextBox NumOfDecPlaceTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton ZerosRdo;
        private System.Windows.Forms.RadioButton SpacesRdo;
        private System.Windows.Forms.RadioButton NoFillRdo;
        private System.Windows.Forms.ErrorProvider ErrProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberVarDialog));
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TagComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.NumOfDigitsTextBox = new System.Windows.Forms.TextBox();
            this.NumOfDecPlaceTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ZerosRdo = new System.Windows.Forms.RadioButton();
            this.SpacesRdo = new System.Windows.Forms.RadioButton();
            this.NoFillRdo = new System.Windows.Forms.RadioButton();
            this.ErrProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ErrProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.AccessibleDescription = null;
            this.m_CancelButton.AccessibleName = null;
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.BackgroundImage = null;
            this.m_CancelButton.CausesValidation = false;
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ErrProvider.SetError(this.m_CancelButton, resources.GetString("m_CancelButton.Error"));
            this.m_CancelButton.Font = null;
            this.ErrProvider.SetIconAlignment(this.m_CancelButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_CancelButton.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.m_CancelButton, ((int)(resources.GetObject("m_CancelButton.IconPadding"))));
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_OKButton
            // 
            this.m_OKButton.AccessibleDescription = null;
            this.m_OKButton.AccessibleName = null;
            resources.ApplyResources(this.m_OKButton, "m_OKButton");
            this.m_OKButton.BackgroundImage = null;
            this.ErrProvider.SetError(this.m_OKButton, resources.GetString("m_OKButton.Error"));
            this.m_OKButton.Font = null;
            this.ErrProvider.SetIconAlignment(this.m_OKButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_OKButton.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.m_OKButton, ((int)(resources.GetObject("m_OKButton.IconPadding"))));
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.ErrProvider.SetError(this.label1, resources.GetString("label1.Error"));
            this.label1.Font = null;
            this.ErrProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
            this.label1.Name = "label1";
            // 
            // TagComboBox
            // 
            this.TagComboBox.AccessibleDescription = null;
            this.TagComboBox.AccessibleName = null;
            resources.ApplyResources(this.TagComboBox, "TagComboBox");
            this.TagComboBox.BackgroundImage = null;
            this.tableLayoutPanel1.SetColumnSpan(this.TagComboBox, 3);
            this.ErrProvider.SetError(this.TagComboBox, resources.GetString("TagComboBox.Error"));
            this.TagComboBox.Font = null;
            this.ErrProvider.SetIconAlignment(this.TagComboBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("TagComboBox.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.TagComboBox, ((int)(resources.GetObject("TagComboBox.IconPadding"))));
            this.TagComboBox.Name = "TagComboBox";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.ErrProvider.SetError(this.label2, resources.GetString("label2.Error"));
            this.label2.Font = null;
            this.ErrProvider.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.label2, ((int)(resources.GetObject("label2.IconPadding"))));
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.ErrProvider.SetError(this.label3, resources.GetString("label3.Error"));
            this.label3.Font = null;
            this.ErrProvider.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
            this.label3.Name = "label3";
            // 
            // NumOfDigitsTextBox
            // 
            this.NumOfDigitsTextBox.AccessibleDescription = null;
            this.NumOfDigitsTextBox.AccessibleName = null;
            resources.ApplyResources(this.NumOfDigitsTextBox, "NumOfDigitsTextBox");
            this.NumOfDigitsTextBox.BackgroundImage = null;
            this.ErrProvider.SetError(this.NumOfDigitsTextBox, resources.GetString("NumOfDigitsTextBox.Error"));
            this.NumOfDigitsTextBox.Font = null;
            this.ErrProvider.SetIconAlignment(this.NumOfDigitsTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("NumOfDigitsTextBox.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.NumOfDigitsTextBox, ((int)(resources.GetObject("NumOfDigitsTextBox.IconPadding"))));
            this.NumOfDigitsTextBox.Name = "NumOfDigitsTextBox";
            this.NumOfDigitsTextBox.Validated += new System.EventHandler(this.NumOfDigitsTextBox_Validated);
            this.NumOfDigitsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.NumOfDigitsTextBox_Validating);
            // 
            // NumOfDecPlaceTextBox
            // 
            this.NumOfDecPlaceTextBox.AccessibleDescription = null;
            this.NumOfDecPlaceTextBox.AccessibleName = null;
            resources.ApplyResources(this.NumOfDecPlaceTextBox, "NumOfDecPlaceTextBox");
            this.NumOfDecPlaceTextBox.BackgroundImage = null;
            this.ErrProvider.SetError(this.NumOfDecPlaceTextBox, resources.GetString("NumOfDecPlaceTextBox.Error"));
            this.NumOfDecPlaceTextBox.Font = null;
            this.ErrProvider.SetIconAlignment(this.NumOfDecPlaceTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("NumOfDecPlaceTextBox.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.NumOfDecPlaceTextBox, ((int)(resources.GetObject("NumOfDecPlaceTextBox.IconPadding"))));
            this.NumOfDecPlaceTextBox.Name = "NumOfDecPlaceTextBox";
            this.NumOfDecPlaceTextBox.Validated += new System.EventHandler(this.NumOfDecPlaceTextBox_Validated);
            this.NumOfDecPlaceTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.NumOfDecPlaceTextBox_Validating);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.ErrProvider.SetError(this.label4, resources.GetString("label4.Error"));
            this.label4.Font = null;
            this.ErrProvider.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.label4, ((int)(resources.GetObject("label4.IconPadding"))));
            this.label4.Name = "label4";
            // 
            // ZerosRdo
            // 
            this.ZerosRdo.AccessibleDescription = null;
            this.ZerosRdo.AccessibleName = null;
            resources.ApplyResources(this.ZerosRdo, "ZerosRdo");
            this.ZerosRdo.BackgroundImage = null;
            this.ErrProvider.SetError(this.ZerosRdo, resources.GetString("ZerosRdo.Error"));
            this.ZerosRdo.Font = null;
            this.ErrProvider.SetIconAlignment(this.ZerosRdo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("ZerosRdo.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.ZerosRdo, ((int)(resources.GetObject("ZerosRdo.IconPadding"))));
            this.ZerosRdo.Name = "ZerosRdo";
            this.ZerosRdo.UseVisualStyleBackColor = true;
            // 
            // SpacesRdo
            // 
            this.SpacesRdo.AccessibleDescription = null;
            this.SpacesRdo.AccessibleName = null;
            resources.ApplyResources(this.SpacesRdo, "SpacesRdo");
            this.SpacesRdo.BackgroundImage = null;
            this.ErrProvider.SetError(this.SpacesRdo, resources.GetString("SpacesRdo.Error"));
            this.SpacesRdo.Font = null;
            this.ErrProvider.SetIconAlignment(this.SpacesRdo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("SpacesRdo.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.SpacesRdo, ((int)(resources.GetObject("SpacesRdo.IconPadding"))));
            this.SpacesRdo.Name = "SpacesRdo";
            this.SpacesRdo.UseVisualStyleBackColor = true;
            // 
            // NoFillRdo
            // 
            this.NoFillRdo.AccessibleDescription = null;
            this.NoFillRdo.AccessibleName = null;
            resources.ApplyResources(this.NoFillRdo, "NoFillRdo");
            this.NoFillRdo.BackgroundImage = null;
            this.NoFillRdo.Checked = true;
            this.ErrProvider.SetError(this.NoFillRdo, resources.GetString("NoFillRdo.Error"));
            this.NoFillRdo.Font = null;
            this.ErrProvider.SetIconAlignment(this.NoFillRdo, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("NoFillRdo.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.NoFillRdo, ((int)(resources.GetObject("NoFillRdo.IconPadding"))));
            this.NoFillRdo.Name = "NoFillRdo";
            this.NoFillRdo.TabStop = true;
            this.NoFillRdo.UseVisualStyleBackColor = true;
            // 
            // ErrProvider
            // 
            this.ErrProvider.ContainerControl = this;
            resources.ApplyResources(this.ErrProvider, "ErrProvider");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.NumOfDigitsTextBox, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.NumOfDecPlaceTextBox, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.NoFillRdo, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.SpacesRdo, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.ZerosRdo, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.TagComboBox, 2, 1);
            this.ErrProvider.SetError(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.Error"));
            this.tableLayoutPanel1.Font = null;
            this.ErrProvider.SetIconAlignment(this.tableLayoutPanel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel1.IconAlignment"))));
            this.ErrProvider.SetIconPadding(this.tableLayoutPanel1, ((int)(resources.GetObject("tableLayoutPanel1.IconPadding"))));
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // NumberVarDialog
            // 
            this.AcceptButton = this.m_OKButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.m_CancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumberVarDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ErrProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
