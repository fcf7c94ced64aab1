namespace JALROTIX.PVcScreenEditorPackage
{
  partial class UDONameDialog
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UDONameDialog));
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.label1 = new System.Windows.Forms.Label();
      this.m_UDOName = new System.Windows.Forms.TextBox();
      this.m_AddButton = new System.Windows.Forms.Button();
      this.m_CancelButton = new System.Windows.Forms.Button();
      this.m_NameErrProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_NameErrProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AccessibleDescription = null;
      this.tableLayoutPanel1.AccessibleName = null;
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.BackgroundImage = null;
      this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.m_UDOName, 2, 0);
      this.m_NameErrProvider.SetError(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.Error"));
      this.tableLayoutPanel1.Font = null;
      this.m_NameErrProvider.SetIconAlignment(this.tableLayoutPanel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tableLayoutPanel1.IconAlignment"))));
      this.m_NameErrProvider.SetIconPadding(this.tableLayoutPanel1, ((int)(resources.GetObject("tableLayoutPanel1.IconPadding"))));
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // label1
      // 
      this.label1.AccessibleDescription = null;
      this.label1.AccessibleName = null;
      resources.ApplyResources(this.label1, "label1");
      this.m_NameErrProvider.SetError(this.label1, resources.GetString("label1.Error"));
      this.label1.Font = null;
      this.m_NameErrProvider.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
      this.m_NameErrProvider.SetIconPadding(this.label1, ((int)(resources.GetObject("label1.IconPadding"))));
      this.label1.Name = "label1";
      // 
      // m_UDOName
      // 
      this.m_UDOName.AccessibleDescription = null;
      this.m_UDOName.AccessibleName = null;
      resources.ApplyResources(this.m_UDOName, "m_UDOName");
      this.m_UDOName.BackgroundImage = null;
      this.m_NameErrProvider.SetError(this.m_UDOName, resources.GetString("m_UDOName.Error"));
      this.m_UDOName.Font = null;
      this.m_NameErrProvider.SetIconAlignment(this.m_UDOName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_UDOName.IconAlignment"))));
      this.m_NameErrProvider.SetIconPadding(this.m_UDOName, ((int)(resources.GetObject("m_UDOName.IconPadding"))));
      this.m_UDOName.Name = "m_UDOName";
      // 
      // m_AddButton
      // 
      this.m_AddButton.AccessibleDescription = null;
      this.m_AddButton.AccessibleName = null;
      resources.ApplyResources(this.m_AddButton, "m_AddButton");
      this.m_AddButton.BackgroundImage = null;
      this.m_NameErrProvider.SetError(this.m_AddButton, resources.GetString("m_AddButton.Error"));
      this.m_AddButton.Font = null;
      this.m_NameErrProvider.SetIconAlignment(this.m_AddButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_AddButton.IconAlignment"))));
      this.m_NameErrProvider.SetIconPadding(this.m_AddButton, ((int)(resources.GetObject("m_AddButton.IconPadding"))));
      this.m_AddButton.Name = "m_AddButton";
      this.m_AddButton.UseVisualStyleBackColor = true;
      this.m_AddButton.Click += new System.EventHandler(this.m_AddButton_Click);
      // 
      // m_CancelButton
      // 
      this.m_CancelButton.AccessibleDescription = null;
      this.m_CancelButton.AccessibleName = null;
      resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
      this.m_CancelButton.BackgroundImage = null;
      this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_NameErrProvider.SetError(this.m_CancelButton, resources.GetString("m_CancelButton.Error"));
      this.m_CancelButton.Font = null;
      this.m_NameErrProvider.SetIconAlignment(this.m_CancelButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("m_CancelButton.IconAlignment"))));
      this.m_NameErrProvider.SetIconPadding(this.m_CancelButton, ((int)(resources.GetObject("m_CancelButton.IconPadding"))));
      this.m_CancelButton.Name = "m_CancelButton";
      this.m_CancelButton.UseVisualStyleBackColor = true;
      // 
      // m_NameErrProvider
      // 
      this.m_NameErrProvider.ContainerControl = this;
      resources.ApplyResources(this.m_NameErrProvider, "m_NameErrProvider");
      // 
      // UDONameDialog
      // 
      this.AcceptButton = this.m_AddButton;
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.CancelButton = this.m_CancelButton;
      this.Controls.Add(this.m_CancelButton);
      this.Controls.Add(this.m_AddButton);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Font = null;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = null;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "UDONameDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_NameErrProvider)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox m_UDOName;
    private System.Windows.Forms.Button m_AddButton;
    private System.Windows.Forms.Button m_CancelButton;
    private System.Windows.Forms.ErrorProvider m_NameErrProvider;
  }
}
