/*
 * Holds the refresh-activations wizard as a container of two steps, first the selection step and
 * then the results step, both registered through StepControl.AddStep. The container docks to fill
 * its parent and supplies its own navigation titles.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
	public class PageRefresh : StepControl
	{
		public PageRefresh(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler, Strings.NavTitleRefreshMoreActivations)
		{
			// Each step receives this container as its parent page, along with the same action
			// handler.
			base.AddStep(new PageRefreshSelectActivations(this, actionHandler));
			base.AddStep(new PageRefreshEndSuccess(this, actionHandler));
			base.Dock = DockStyle.Fill;
		}

		public override string PageNavigationTitle
		{
			get
			{
				return Strings.NavTitleRefresh;
			}
		}

		public override PageID GetPageID
		{
			get
			{
				return PageID.Refresh;
			}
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
			base.AutoScaleMode = AutoScaleMode.Font;
		}

		private IContainer components;
	}
}
