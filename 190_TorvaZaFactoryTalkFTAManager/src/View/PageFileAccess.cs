/*
 * Gives the user three buttons, each of which passes the request and this page to the shared
 * action handler. The requests are browsing the activation folder, viewing diagnostics, and
 * opening the text file flexsvr.opt for editing. The page keeps no state beyond its designer-built
 * controls, and it has no activation or deactivation logic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
	public class PageFileAccess : PageBase
	{
		public PageFileAccess(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
		{
			InitializeComponent();
		}

		public override string PageNavigationTitle
		{
			get
			{
				return Strings.NavTitleFileAccess;
			}
		}

		public override PageID GetPageID
		{
			get
			{
				return PageID.FileAccess;
			}
		}

		private void buttonBrowseActivationFolder_Click(object sender, EventArgs e)
		{
			this.actionHandler.OnBrowseActivationDirectory(this);
		}

		private void buttonEditOptionsFile_Click(object sender, EventArgs e)
		{
			// The null argument and the fixed file name are passed to the handler unchanged, and
			// the handler decides how they are resolved.
			this.actionHandler.OnEditTextFile(this, null, "flexsvr.opt");
		}

		private void buttonViewDiagnostics_Click(object sender, EventArgs e)
		{
			this.actionHandler.OnViewDiagnostics(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PageFileAccess));
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.buttonBrowseActivationFolder = new Button();
			this.label1 = new Label();
			this.buttonEditOptionsFile = new Button();
			this.label2 = new Label();
			this.label4 = new Label();
			this.buttonViewDiagnostics = new Button();
			this.label5 = new Label();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.buttonBrowseActivationFolder, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.buttonEditOptionsFile, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.label2, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.label4, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.buttonViewDiagnostics, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.label5, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			componentResourceManager.ApplyResources(this.buttonBrowseActivationFolder, "buttonBrowseActivationFolder");
			this.buttonBrowseActivationFolder.BackColor = SystemColors.ButtonFace;
			this.buttonBrowseActivationFolder.Name = "buttonBrowseActivationFolder";
			this.buttonBrowseActivationFolder.UseVisualStyleBackColor = false;
			this.buttonBrowseActivationFolder.Click += this.buttonBrowseActivationFolder_Click;
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
			this.label1.Name = "label1";
			componentResourceManager.ApplyResources(this.buttonEditOptionsFile, "buttonEditOptionsFile");
			this.buttonEditOptionsFile.BackColor = SystemColors.ButtonFace;
			this.buttonEditOptionsFile.Name = "buttonEditOptionsFile";
			this.buttonEditOptionsFile.UseVisualStyleBackColor = false;
			this.buttonEditOptionsFile.Click += this.buttonEditOptionsFile_Click;
			componentResourceManager.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			componentResourceManager.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			componentResourceManager.ApplyResources(this.buttonViewDiagnostics, "buttonViewDiagnostics");
			this.buttonViewDiagnostics.BackColor = SystemColors.ButtonFace;
			this.buttonViewDiagnostics.Name = "buttonViewDiagnostics";
			this.buttonViewDiagnostics.UseVisualStyleBackColor = false;
			this.buttonViewDiagnostics.Click += this.buttonViewDiagnostics_Click;
			componentResourceManager.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "PageFileAccess";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
		}

		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private Label label1;

		private Button buttonBrowseActivationFolder;

		private Button buttonEditOptionsFile;

		private Label label2;

		private Label label4;

		private Button buttonViewDiagnostics;

		private Label label5;
	}
}
