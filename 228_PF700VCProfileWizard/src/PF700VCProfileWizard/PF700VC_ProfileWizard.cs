using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF700VCProfileWizard
{
    /// <summary>
    /// The PowerFlex 700VC profile wizard: welcome, homing and start, one page per step (the
    /// sixteen steps of P720 + 10 per step), the tune summary, the pending changes and, while the
    /// drive is online, the monitor. It holds the information of all steps, which the pages share,
    /// and one graph of the steps in the order they run, which each step page shows.
    /// </summary>
    [WizardDescTip("PF700VCProfileWizard.Properties.Resources", typeof(PF700VC_ProfileWizard))]
    [WizardType(WizardTypes.Other)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [SupportedProtocols(ProtocolFlags.DPI)]
    [SupportedClientVersion("5.02,-1,-1,2.00")]
    public class PF700VC_ProfileWizard : TreeWizardForm
    {
        /// <summary>Wizard page index of step 1 (after the welcome and homing pages).</summary>
        public const int Step1Page = PF700VC_StepPage.PF700VC_Step_Page.Step1Page;

        public AllStepsInformation StepsInformation;
        public GraphControl StepsGraph = new GraphControl();

        public PF700VC_ProfileWizard(DeviceAccess DA)
            : base(DA)
        {
            Text = My.Resources.Resources.TreeWizardTitle;
            AddPage(new PF700VC_WelcomePage.PF700VC_Welcome_Page());
            AddPage(new PF700VC_HomeCommonPage.PF700VC_HomeCommon_Page());
            for (int nStep = 1; nStep <= 16; nStep++)
                AddPage(new PF700VC_StepPage.PF700VC_Step_Page(nStep));
            AddPage(new PF700VC_TuneSummaryPage.PF700VC_TuneSummary_Page());
            AddPage(new PendingChangesPage());
            bool bOnline;
            // The monitor page comes last, and only while the drive is online.
            if (DeviceAccessObj.IsDeviceOnline(out bOnline) == 0 && bOnline)
                AddPage(new PF700VC_MonitorPage.PF700VC_Monitor_Page());
        }

        public string WizardDescription
        {
            get { return My.Resources.Resources.WizardDescription; }
        }

        public string WizardToolTips
        {
            get { return My.Resources.Resources.WizardToolTips; }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            // The steps exist before any page loads: the pages read them.
            StepsInformation = new AllStepsInformation(this);
            StepsInformation.StepExecutionOrder_Change += StepsInformation_StepExecutionOrder_Change;

            StepsGraph.NumberOfSteps = 1;
            StepsGraph.Allow_X_Dragging = false;
            StepsGraph.Allow_Y_Dragging = false;
            StepsGraph.Dock = DockStyle.Fill;
            StepsGraph.StepChangeEvent += StepsGraph_StepChangeEvent;
            StepsGraph.Y_AxisTitle = My.Resources.Resources.Velocity;
            int lineHeight = new Label().PreferredHeight;
            StepsGraph.AddLineOfControls(typeof(Label), My.Resources.Resources.StepType, lineHeight);
            StepsGraph.AddLineOfControls(typeof(Label), My.Resources.Resources.Transition, lineHeight);
            StepsGraph.ActionStepTitle = string.Empty;
            StepsGraph.EditControl(-1, 0, "TextAlign", BindingFlags.SetProperty, new object[] { ContentAlignment.MiddleCenter });
            StepsGraph.EditControl(-1, 1, "TextAlign", BindingFlags.SetProperty, new object[] { ContentAlignment.MiddleCenter });

            base.OnLoad(e);
            StepsInformation_StepExecutionOrder_Change(null, null);
        }

        /// <summary>A click on a step of the graph shows that step's page.</summary>
        private void StepsGraph_StepChangeEvent(object sender, CurrentStepChange e)
        {
            StepInfo step = StepsInformation.GetStepInExecutionOrder(e.NewStep);
            if (step != null && Pages.IndexOf(CurrentPage) != Step1Page + step.Step - 1)
                SetCurrentPage(Step1Page + step.Step - 1);
        }

        /// <summary>The graph shows the steps that run, each drawn by its page.</summary>
        private void StepsInformation_StepExecutionOrder_Change(object sender, EventArgs e)
        {
            StepsGraph.NumberOfSteps = StepsInformation.NumberOfExecutedSteps;
            foreach (WizardPage page in Pages)
            {
                PF700VC_StepPage.PF700VC_Step_Page stepPage = page as PF700VC_StepPage.PF700VC_Step_Page;
                if (stepPage != null)
                    stepPage.UpdateStepsGraph();
            }
        }

        public override void RefreshPages()
        {
            // The drive's values are read again, so the steps' cached limits go.
            StepsInformation.InvalidateValues();
            base.RefreshPages();
        }
    }
}
