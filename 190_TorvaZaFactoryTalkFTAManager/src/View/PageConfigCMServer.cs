/*
 * Shows and edits two server settings kept in the shared AppPreference instance: whether to run a
 * network server and whether the server is secure. The saved values are cached in isNetworkServer
 * and isServerSecure and copied into two checkboxes. The Apply button and its label are enabled
 * only while a checkbox differs from that cache. While the page is visible, a timer re-reads the
 * preferences on every fifth tick, but only when no change is pending. Applying passes the secure
 * choice to the action handler, refreshes the server management page and then re-reads the
 * preferences so the cache matches what was stored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACommon;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
	public class PageConfigCMServer : PageBase
	{
		public PageConfigCMServer(PageBase parentPage, IUserActionHandler actionHandler, PageManageServer pageManageServer) : base(parentPage, actionHandler)
		{
			InitializeComponent();
			this.pageManageServer = pageManageServer;
			// Reading at construction brings the cache and the checkboxes into step, overriding
			// the checked state set in the designer, so Apply starts disabled.
			GetCMsettings(true);
		}

		public override string PageNavigationTitle
		{
			get
			{
				return Strings.NavTitleConfigCMServer;
			}
		}

		public override PageID GetPageID
		{
			get
			{
				return PageID.ConfigCMServer;
			}
		}

		public override void PageDidBecomeActive()
		{
			this.GetCMsettings(true);
			this.UpdateCMApplyProperties();
		}

		/// <summary>
		/// Returning false keeps this page active. The prompt appears only when Apply is enabled.
		/// Yes applies the changes, No throws the edits away by re-reading the preferences, and
		/// Cancel stays on the page.
		/// </summary>
		public override bool PageDidBecomeInactive()
		{
			if (buttonCMApply.Enabled)
			{
				DialogResult dialogResult = MessageBox.Show(Strings.ConfigCMServerApplyPrompt, Strings.ConfigCMServersApplyTitle, MessageBoxButtons.YesNoCancel);
				if (dialogResult == DialogResult.Cancel)
				{
					return false;
				}
				if (dialogResult == DialogResult.No)
				{
					this.GetCMsettings(true);
					return true;
				}
				this.ApplyCMServerChanges();
			}
			return true;
		}

		private void ApplyCMServerChanges()
		{
			this.actionHandler.ConfigureCMServer(this.chkboxSecureServer.Checked);
			// In secure mode the network server is switched off before the refresh, so
			// RefreshServer receives false whenever secure is checked.
			if (this.chkboxSecureServer.Checked)
			{
				this.chkboxRunNetworkServer.Checked = false;
			}
			this.pageManageServer.RefreshServer(this.chkboxRunNetworkServer.Checked);
			this.GetCMsettings(true);
			this.UpdateCMApplyProperties();
		}

		private void FlashTemporaryStatus(Label lbl, string message)
		{
			this.timer.Stop();
			this.timer.Interval = 5000;
			lbl.BackColor = Color.Yellow;
			lbl.Text = message;
			this.timer.Start();
		}

		private void GetCMsettings(bool forceRead)
		{
			// When forceRead is false, the read is skipped while Apply is enabled, so the timer
			// never overwrites edits the user has not applied yet. The cache is set before the
			// checkboxes because setting Checked fires handlers that compare the checkboxes
			// against the cache.
			if (forceRead || !this.buttonCMApply.Enabled)
			{
				this.isNetworkServer = Singleton<AppPreference>.SharedInstance.RunCMNetworkServer;
				this.isServerSecure = Singleton<AppPreference>.SharedInstance.SecureCMServer;
				this.chkboxRunNetworkServer.Checked = this.isNetworkServer;
				this.chkboxSecureServer.Checked = this.isServerSecure;
				this.UpdateCMApplyProperties();
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// The interval is reset to 1000 ms on each tick. The poll runs when the count is 0, 5,
			// 10 and so on, so it happens about once every five seconds. The count is never reset.
			this.timer.Interval = 1000;
			if (this.timerCount % 5 == 0)
			{
				this.GetCMsettings(false);
			}
			int num = this.timerCount + 1;
			this.timerCount = num;
		}

		private void PageConfigCMServer_VisibleChanged(object sender, EventArgs e)
		{
			// Polling runs only while the page is visible.
			if (base.Visible)
			{
				this.timer.Start();
				return;
			}
			this.timer.Stop();
		}

		private void CmSeverSel_CheckedChanged(object sender, EventArgs e)
		{
			this.UpdateCMApplyProperties();
		}

		private void UpdateCMApplyProperties()
		{
			if (this.isNetworkServer != this.chkboxRunNetworkServer.Checked || this.isServerSecure != this.chkboxSecureServer.Checked)
			{
				this.buttonCMApply.Enabled = true;
				this.lblCMApply.Enabled = true;
				return;
			}
			this.buttonCMApply.Enabled = false;
			this.lblCMApply.Enabled = false;
		}

		private void buttonCMWebAdmin_Click(object sender, EventArgs e)
		{
			this.actionHandler.OnCMWebAdmin();
		}

		private void chkboxSecureServer_CheckedChanged(object sender, EventArgs e)
		{
			// When secure is checked, the network server option is greyed out but keeps its
			// checked value until Apply clears it.
			if (this.chkboxSecureServer.Checked)
			{
				this.chkboxRunNetworkServer.Enabled = false;
				this.lblRunNetworkServer.Enabled = false;
			}
			else
			{
				this.chkboxRunNetworkServer.Enabled = true;
				this.lblRunNetworkServer.Enabled = true;
			}
			this.UpdateCMApplyProperties();
		}

		private void buttonCMApply_Click(object sender, EventArgs e)
		{
			// ApplyCMServerChanges already re-reads the preferences and updates the Apply state,
			// so these calls repeat that step.
			this.ApplyCMServerChanges();
			this.GetCMsettings(true);
			this.UpdateCMApplyProperties();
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
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PageConfigCMServer));
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.label3 = new Label();
			this.label6 = new Label();
			this.label5 = new Label();
			this.buttonCMWebAdmin = new Button();
			this.lblRunNetworkServer = new Label();
			this.buttonCMApply = new Button();
			this.lblCMApply = new Label();
			this.chkboxSecureServer = new CheckBox();
			this.chkboxRunNetworkServer = new CheckBox();
			this.label7 = new Label();
			this.timer = new Timer(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.label3, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label6, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.label5, 1, 9);
			this.tableLayoutPanel1.Controls.Add(this.buttonCMWebAdmin, 0, 9);
			this.tableLayoutPanel1.Controls.Add(this.lblRunNetworkServer, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.buttonCMApply, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.lblCMApply, 1, 5);
			this.tableLayoutPanel1.Controls.Add(this.chkboxSecureServer, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.chkboxRunNetworkServer, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.label7, 0, 6);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			componentResourceManager.ApplyResources(this.label3, "label3");
			this.tableLayoutPanel1.SetColumnSpan(this.label3, 2);
			this.label3.Name = "label3";
			componentResourceManager.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			componentResourceManager.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			componentResourceManager.ApplyResources(this.buttonCMWebAdmin, "buttonCMWebAdmin");
			this.buttonCMWebAdmin.BackColor = SystemColors.ButtonFace;
			this.buttonCMWebAdmin.Name = "buttonCMWebAdmin";
			this.buttonCMWebAdmin.UseVisualStyleBackColor = false;
			this.buttonCMWebAdmin.Click += this.buttonCMWebAdmin_Click;
			componentResourceManager.ApplyResources(this.lblRunNetworkServer, "lblRunNetworkServer");
			this.lblRunNetworkServer.Name = "lblRunNetworkServer";
			componentResourceManager.ApplyResources(this.buttonCMApply, "buttonCMApply");
			this.buttonCMApply.Name = "buttonCMApply";
			this.buttonCMApply.UseVisualStyleBackColor = true;
			this.buttonCMApply.Click += this.buttonCMApply_Click;
			componentResourceManager.ApplyResources(this.lblCMApply, "lblCMApply");
			this.lblCMApply.Name = "lblCMApply";
			componentResourceManager.ApplyResources(this.chkboxSecureServer, "chkboxSecureServer");
			this.chkboxSecureServer.Name = "chkboxSecureServer";
			this.chkboxSecureServer.UseVisualStyleBackColor = true;
			this.chkboxSecureServer.CheckedChanged += this.chkboxSecureServer_CheckedChanged;
			componentResourceManager.ApplyResources(this.chkboxRunNetworkServer, "chkboxRunNetworkServer");
			this.chkboxRunNetworkServer.Checked = true;
			this.chkboxRunNetworkServer.CheckState = CheckState.Checked;
			this.chkboxRunNetworkServer.Name = "chkboxRunNetworkServer";
			this.chkboxRunNetworkServer.UseVisualStyleBackColor = true;
			this.chkboxRunNetworkServer.CheckedChanged += this.CmSeverSel_CheckedChanged;
			componentResourceManager.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.timer.Interval = 1000;
			this.timer.Tick += this.timer_Tick;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "PageConfigCMServer";
			base.VisibleChanged += this.PageConfigCMServer_VisibleChanged;
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
		}

		private int timerCount;

		private bool isNetworkServer;

		private bool isServerSecure;

		private PageManageServer pageManageServer;

		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private Timer timer;

		private Label label6;

		private CheckBox chkboxRunNetworkServer;

		private Button buttonCMWebAdmin;

		private Label label5;

		private Label label3;

		private Label lblRunNetworkServer;

		private Button buttonCMApply;

		private Label lblCMApply;

		private CheckBox chkboxSecureServer;

		private Label label7;
	}
}
