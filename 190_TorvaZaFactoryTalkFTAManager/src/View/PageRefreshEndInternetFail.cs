/*
 * Acts as a wizard step that shows a refresh failure. It stores the error message passed to its
 * constructor. Each time it becomes active, it sets the rehost connection type to internet on this
 * computer, puts the message into a read-only text box and builds a next-steps prompt from the
 * titles of the neighbouring pages.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
	public class PageRefreshEndInternetFail : PageBaseStepper
	{
		public PageRefreshEndInternetFail(PageBase parentPage, IUserActionHandler actionHandler, string errorMessage) : base(parentPage, actionHandler)
		{
			this.InitializeComponent();
			this.errorMessage = errorMessage;
		}

		public override string PageNavigationTitle
		{
			get
			{
				return Strings.NavTitleRehostEndInternetFail;
			}
		}

		public override PageID GetPageID
		{
			get
			{
				return PageID.RefreshEndFail;
			}
		}

		public override void PageDidBecomeActive()
		{
			// The connection type is set on every activation, before the text is filled in.
			this.actionHandler.OnSetRehostConnectionType(ConnectionType.InternetOnThisComputer);
			this.textBoxErrorMessage.Text = this.errorMessage;
			// In RehostFailurePrompt, the previous page title fills placeholder {0} and the next
			// page title fills placeholder {1}.
			this.labelNextSteps.Text = string.Format(Strings.RehostFailurePrompt, this.PrevPageNavigationTitle, this.NextPageNavigationTitle);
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
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PageRehostEndInternetFail));
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.flowLayoutPanel1 = new FlowLayoutPanel();
			this.label1 = new Label();
			this.textBoxErrorMessage = new GrowableTextBox();
			this.labelNextSteps = new Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.flowLayoutPanel1.Controls.Add(this.label1);
			this.flowLayoutPanel1.Controls.Add(this.textBoxErrorMessage);
			this.flowLayoutPanel1.Controls.Add(this.labelNextSteps);
			componentResourceManager.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			componentResourceManager.ApplyResources(this.textBoxErrorMessage, "textBoxErrorMessage");
			this.textBoxErrorMessage.BackColor = Color.White;
			this.textBoxErrorMessage.Name = "textBoxErrorMessage";
			this.textBoxErrorMessage.ReadOnly = true;
			this.textBoxErrorMessage.TabStop = false;
			componentResourceManager.ApplyResources(this.labelNextSteps, "labelNextSteps");
			this.labelNextSteps.Name = "labelNextSteps";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "PageRehostEndInternetFail";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			base.ResumeLayout(false);
		}

		private string errorMessage;

		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private FlowLayoutPanel flowLayoutPanel1;

		private Label label1;

		private GrowableTextBox textBoxErrorMessage;

		private Label labelNextSteps;
	}
}
