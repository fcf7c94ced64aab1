using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// A wizard: shows its steps one at a time with Back and Next. Next runs the step's work and
    /// goes on only when the step approves; after the last step the button starts the wizard over.
    /// </summary>
    public abstract class StepControl : PageBase
    {
        private readonly List<PageBaseStepper> steps = new List<PageBaseStepper>();
        private readonly Panel stepHost = new Panel();
        private readonly Label titleLabel = new Label();
        private readonly Button buttonBack = new Button();
        private readonly Button buttonNext = new Button();
        private readonly string restartTitle;
        private int current = -1;
        private int firstAllowed;

        protected StepControl(PageBase parentPage, IUserActionHandler actionHandler, string restartTitle)
            : base(parentPage, actionHandler)
        {
            this.restartTitle = restartTitle;
            this.titleLabel.Dock = DockStyle.Top;
            this.titleLabel.Height = 28;
            this.titleLabel.Font = new Font(this.Font.FontFamily, 11f, FontStyle.Bold);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            this.buttonNext.Width = this.buttonBack.Width = 140;
            this.buttonBack.Text = "< Back";
            this.buttonNext.Click += this.OnNext;
            this.buttonBack.Click += (sender, e) => this.ShowStep(this.current - 1);
            buttons.Controls.Add(this.buttonNext);
            buttons.Controls.Add(this.buttonBack);
            this.stepHost.Dock = DockStyle.Fill;
            this.Controls.Add(this.stepHost);
            this.Controls.Add(buttons);
            this.Controls.Add(this.titleLabel);
            NotificationCenter.AddObserver(this.OnNextStepEnableUpdated, "NextStepEnableUpdated");
        }

        protected void AddStep(PageBaseStepper step)
        {
            step.Dock = DockStyle.Fill;
            step.Visible = false;
            this.steps.Add(step);
            this.stepHost.Controls.Add(step);
        }

        public PageBaseStepper CurrentStep
        {
            get { return this.current >= 0 && this.current < this.steps.Count ? this.steps[this.current] : null; }
        }

        internal string StepTitle(PageBaseStepper step, int offset)
        {
            int index = this.steps.IndexOf(step) + offset;
            if (index >= this.steps.Count)
            {
                return this.restartTitle;
            }
            return index >= 0 ? this.steps[index].PageNavigationTitle : string.Empty;
        }

        internal void ClearHistory(PageBaseStepper step)
        {
            this.firstAllowed = Math.Max(0, this.steps.IndexOf(step));
            this.UpdateButtons();
        }

        public override void PageDidBecomeActive()
        {
            this.firstAllowed = 0;
            this.ShowStep(0);
        }

        public override bool PageDidBecomeInactive()
        {
            return this.CurrentStep == null || this.CurrentStep.PageDidBecomeInactive();
        }

        private void ShowStep(int index)
        {
            if (index < 0 || index >= this.steps.Count)
            {
                return;
            }
            PageBaseStepper leaving = this.CurrentStep;
            if (leaving != null && index != this.current && !leaving.PageDidBecomeInactive())
            {
                return;
            }
            if (leaving != null)
            {
                leaving.Visible = false;
            }
            this.current = index;
            this.CurrentStep.Visible = true;
            this.titleLabel.Text = this.CurrentStep.PageNavigationTitle;
            this.CurrentStep.PageDidBecomeActive();
            this.UpdateButtons();
        }

        private void OnNext(object sender, EventArgs e)
        {
            if (this.CurrentStep == null || !this.CurrentStep.NavigateToNextPageApproved())
            {
                return;
            }
            if (this.current + 1 < this.steps.Count)
            {
                this.ShowStep(this.current + 1);
            }
            else
            {
                this.PageDidBecomeActive();
            }
        }

        private void OnNextStepEnableUpdated(object sender, NotificationEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new NotificationHandler(this.OnNextStepEnableUpdated), sender, e);
                return;
            }
            this.UpdateButtons();
        }

        private void UpdateButtons()
        {
            PageBaseStepper step = this.CurrentStep;
            this.buttonBack.Enabled = step != null && this.current > this.firstAllowed;
            this.buttonNext.Enabled = step != null && step.IsNextStepEnabled;
            this.buttonNext.Text = step == null ? string.Empty : this.StepTitle(step, 1) + " >";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NotificationCenter.RemoveObserver(this);
            }
            base.Dispose(disposing);
        }
    }
}
