using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// A page of the Activation Manager. The main window shows one page at a time; a page may sit
    /// inside another one (a step inside a StepControl).
    /// </summary>
    public abstract class PageBase : UserControl
    {
        protected IUserActionHandler actionHandler;

        protected PageBase(PageBase parentPage, IUserActionHandler actionHandler)
        {
            this.ParentPage = parentPage;
            this.actionHandler = actionHandler;
            this.BackColor = Color.White;
        }

        public PageBase ParentPage { get; private set; }

        public abstract string PageNavigationTitle { get; }

        public abstract PageID GetPageID { get; }

        /// <summary>
        /// This page and the pages it sits in, most specific first (the help context).
        /// </summary>
        public List<PageID> Context
        {
            get
            {
                var context = new List<PageID>();
                for (PageBase page = this; page != null; page = page.ParentPage)
                {
                    context.Add(page.GetPageID);
                }
                return context;
            }
        }

        /// <summary>
        /// Called each time the page is shown.
        /// </summary>
        public virtual void PageDidBecomeActive()
        {
        }

        /// <summary>
        /// Called before another page is shown; false keeps this page.
        /// </summary>
        public virtual bool PageDidBecomeInactive()
        {
            return true;
        }
    }

    /// <summary>
    /// One step of a StepControl wizard.
    /// </summary>
    public abstract class PageBaseStepper : PageBase
    {
        protected PageBaseStepper(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
        }

        private StepControl Stepper { get { return this.ParentPage as StepControl; } }

        /// <summary>
        /// Whether the Next button may be pressed; the step posts "NextStepEnableUpdated" when this changes.
        /// </summary>
        public virtual bool IsNextStepEnabled { get { return true; } }

        /// <summary>
        /// Does the step's work when Next is pressed; false stays on the step.
        /// </summary>
        public virtual bool NavigateToNextPageApproved()
        {
            return true;
        }

        public string PrevPageNavigationTitle
        {
            get { return this.Stepper == null ? string.Empty : this.Stepper.StepTitle(this, -1); }
        }

        public string NextPageNavigationTitle
        {
            get { return this.Stepper == null ? string.Empty : this.Stepper.StepTitle(this, 1); }
        }

        /// <summary>
        /// The steps before this one are done for good: Back no longer leads to them.
        /// </summary>
        public void ClearHistory()
        {
            if (this.Stepper != null)
            {
                this.Stepper.ClearHistory(this);
            }
        }
    }
}
