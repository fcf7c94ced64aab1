using System.ComponentModel;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// A step control encapsulates and controls a steps in a wizard
    /// 
    /// We add a new step, which encapsulates one or more steps, like paged controls
    /// </summary>
    public class PageManualRehost : StepControl
    {
        private IContainer components;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentPage">Parent UI component (The wizard), which contains multiple steps (step controls... or paged controls)</param>
        /// <param name="actionHandler">The action handler, which is a presenter</param>
        public PageManualRehost(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler, Strings.NavTitleManualRehost)
        {
            // The selection step is built for NoInternet, the same type PageDidBecomeActive hands
            // to the presenter.
            this.AddStep(new PageRehostSelectActivations(this, actionHandler, ConnectionType.NoInternet));
            this.AddStep(new PageRehostEndNoInternet(this, actionHandler));
            // Fills the wizard area of the parent.
            this.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Page title for navigation
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleManualRehost;
            }
        }

        /// <summary>
        /// Page ID
        /// </summary>
        public override PageID GetPageID
        {
            get
            {
                return PageID.ManualRehost;
            }
        }

        public override void PageDidBecomeActive()
        {
            // The connection type is set on every activation, not only once in the constructor, so
            // it is reapplied each time this path is entered.
            this.actionHandler.OnSetRehostConnectionType(ConnectionType.NoInternet);
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
