/*
 * Builds and runs a tree-navigated wizard for up to 16 profile steps on a device. It has welcome,
 * common-settings, step, summary and pending-changes pages, plus a monitor page when the device
 * reports it is online. The constructor fixes the page order, and later code relies on it through
 * fixed indexes: 0 is welcome, 1 is common settings, 2 to 17 are step pages 1 to 16, and 18 is the
 * summary. OnLoad creates the shared step information and graph, seeds step values into cached
 * device parameters, and syncs the graph to the number of executed steps. Step-order changes
 * redraw the graph through every step page, graph clicks move to the matching step page, and
 * summary column widths are read from the application configuration on load and written back on
 * close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using ZenmeTro;
using RADrvWizardControls;
using PF755ProfileWizard.My.Resources;
using System.Collections;
using System.Configuration;
using System.Reflection;
namespace PF755ProfileWizard
{
    [WizardDescTip("PF755ProfileWizard.Properties.Resources", typeof(PF755ProfileWizard.PF755_ProfileWizard))]
    [WizardType(((ZenmeTro.WizardTypes.Other)))]
    [SupportedClientLevels(((ZenmeTro.ClientLevelFlags.All)))]
    [SupportedProtocols(((ZenmeTro.ProtocolFlags.DPI)))]
    [SupportedClientVersion(("5.02,-1,-1,2.00"))]
    public class PF755_ProfileWizard : TreeWizardForm
    {
        /// <summary>
        /// Parameter number of step 1's value; step n uses ValueParameter + 10 * (n - 1), so step 3
        /// maps to 1254.
        /// </summary>
        private const int ValueParameter = 1234;
        private const int FeedbackType = 125;
        private const int MotorControl = 35;
        /// <summary>
        /// Set when construction or loading fails; OnLoad checks it to close the form and throw the
        /// device's last error.
        /// </summary>
        private bool m_bInitFailed;
        public AllStepsInformation StepsInformation;
        public GraphControl StepsGraph = new GraphControl();
        /// <summary>
        /// Pending changes gathered from the step pages by InitializeValues, in page order.
        /// </summary>
        public ArrayList InitValueList = new ArrayList();

        /// <summary>Values of the steps' information under the names the monitor page uses.</summary>
        public static class Step_Information
        {
            public const SpeedUnitsTypes SU_HERTZ = SpeedUnitsTypes.Hz;
        }
        /// <summary>
        /// The page order here is indexed directly elsewhere, so inserting a page shifts the step
        /// pages, the summary index 18 and the step-to-page mapping.
        /// </summary>
        public PF755_ProfileWizard(DeviceAccess DA)
            : base(DA)
        {
            try
            {
                AreValuesInitialized = false;

                //
                // Set form title
                //
                this.Text = Resources.TreeWizardTitle;

                //
                // Create all the wizard's pages
                //
                this.AddPage(new PF755_Welcome_Page());
                this.AddPage(new PF755_HomeCommon_Page());
                for (int nPage = 1; nPage <= 16; nPage++)
                    this.AddPage(new PF755_Step_Page(nPage));
                this.AddPage(new PF755_TuneSummary_Page());
                this.AddPage(new PendingChangesPage());
                bool bOnline = false;
                // The monitor page is added only when the online query returns 0 and reports the
                // device online; otherwise the wizard ends at the pending-changes page.
                if (this.DeviceAccessObj.IsDeviceOnline(out bOnline) == 0 && bOnline)
                    this.AddPage(new PF755_Monitor_Page());
            }
            catch (Exception)
            {
                // The flag is set and the exception rethrown, so the caller still sees the
                // original exception.
                m_bInitFailed = true;
                throw;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // In the designer no device or pages are set up, so only the base load runs.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            try
            {
                //
                // Create the all steps information structure the wizard will use
                //
                this.StepsInformation = new AllStepsInformation(this);
                this.StepsInformation.StepExecutionOrder_Change += new EventHandler(this.StepsInformation_StepExecutionOrder_Change);
                //
                // Create the steps graph and initalize it
                //
                this.StepsGraph.NumberOfSteps = 1;
                this.StepsGraph.Allow_Y_Dragging = false;
                this.StepsGraph.Allow_X_Dragging = false;
                this.StepsGraph.Dock = DockStyle.Fill;
                this.StepsGraph.StepChangeEvent += new StepChangeEventHandler(this.StepsGraph_StepChangeEvent);
                this.StepsGraph.Y_AxisTitle = Resources.Velocity;
                Label tempLabel = new Label();
                // Adds two label rows under the graph, one for step type and one for transition,
                // each one label height tall.
                this.StepsGraph.AddLineOfControls(typeof(Label), Resources.StepType, tempLabel.PreferredHeight);
                this.StepsGraph.AddLineOfControls(typeof(Label), Resources.Transition, tempLabel.PreferredHeight);
                this.StepsGraph.ActionStepTitle = string.Empty;
                this.StepsGraph.EditControl(-1, 0, "TextAlign", BindingFlags.SetProperty, new object[] { ContentAlignment.MiddleCenter });
                this.StepsGraph.EditControl(-1, 1, "TextAlign", BindingFlags.SetProperty, new object[] { ContentAlignment.MiddleCenter });

                // The base load runs after the graph is configured and before any page or device
                // value below is touched.
                base.OnLoad(e);
                int nMinStepInfoWidth = 0;
                Graphics gs = Graphics.FromHwnd(this.Handle);
                try
                {
                    // The minimum width of each step's info column is the rendered width of the
                    // time-blend transition text, filled in with the engineering maximum of
                    // parameter 1234 on port 0, so the widest value fits.
                    nMinStepInfoWidth = (int)(Math.Max(nMinStepInfoWidth, gs.MeasureString(string.Format(PF755_Step_Page2.StepGraphTrans_Time_Blend, GetCachedParameter(0, ValueParameter).piEng.strEngMaxValue), this.Font).Width));

                    // Index 1 is the common settings page, added second in the constructor.
                    PF755_HomeCommon_Page pPage1 = this.Pages[1] as PF755_HomeCommon_Page;
                    pPage1.ShowCommonSettings(true);
                    pPage1.ShowProfileControls(true);
                    // Runs while the Graphics object is still alive; if it throws, the finally
                    // still releases the handle and the catch below closes the wizard.
                    this.InitializeValues();
                }
                finally
                {
                    gs.Dispose();
                }
                this.StepsGraph.MinStepInfoWidth = nMinStepInfoWidth;
                // Called with nulls to size the graph to the initial number of executed steps and
                // let every step page draw into it.
                StepsInformation_StepExecutionOrder_Change(null, null);
                UpdateSummaryColWidth();
            }
            catch (Exception)
            {
                m_bInitFailed = true;
                // A throwaway control with a handle queues Close through BeginInvoke, so the form
                // closes on a later message after the exception has left OnLoad.
                Control closer = new Control();
                closer.CreateControl();
                closer.BeginInvoke(new MethodInvoker(this.Close));
                throw;
            }
            // Reached only when no exception was thrown but the failure flag is set; the form is
            // closed the same way and the device's last error becomes the exception text.
            if (m_bInitFailed)
            {
                Control closer = new Control();
                closer.CreateControl();
                closer.BeginInvoke(new MethodInvoker(this.Close));
                throw (new Exception(this.DeviceAccessObj.LastError));
            }
        }

        public string WizardDescription
        {
            get
            {
                return Resources.WizardDescription;
            }
        }

        public string WizardToolTips
        {
            get
            {
                return Resources.WizardToolTips;
            }
        }

        /// <summary>
        /// False until InitializeValues has run once; later calls then skip the seeding loop.
        /// </summary>
        public bool AreValuesInitialized
        {
            get;
            set;
        }
        /// <summary>
        /// This method initializes the value controls in the steps pages
        /// </summary>
        /// <remarks>Because the steps pages have a value control that incorporates a property on the device, the initial
        /// value in these controls is not immediatly loaded when the page is loaded. The new operation barely initialized
        /// the device's interface. We still don't know how many parameters the device has, and if it is connected at all.
        /// If we were to contact the device at his point, the wizard will supend for 10 seconds until a com error timeout
        /// error would be issued.</remarks>
        public void InitializeValues()
        {
            if (this.AreValuesInitialized == false)
            {
                // Handle the steps value controls
                for (int nStepPage = 2; nStepPage < 2 + 16; nStepPage++)
                {
                    // Pages 2 to 17 hold steps 1 to 16 in order.
                    PF755_Step_Page pStepPageUI = this.Pages[nStepPage] as PF755_Step_Page;
                    //' Make sure not adding new steps!
                    if (pStepPageUI.m_StepInfo == null)
                        break;
                    // A step's value is written to the device cache only for positioning steps
                    // whose action is time blend, wait on digital input or step to next.
                    if (pStepPageUI.m_StepInfo.StepType == StepTypeEnums.Positioning)
                    {
                        if (pStepPageUI.m_StepInfo.StepAction == StepActionEnums.Time_Blend || pStepPageUI.m_StepInfo.StepAction == StepActionEnums.Wait_DigIn || pStepPageUI.m_StepInfo.StepAction == StepActionEnums.Step_To_Next)
                        {
                            // The stored value is scaled down by 100, so a step value of 2500 is
                            // written as "25" to that step's parameter.
                            double dblValue = pStepPageUI.m_StepInfo.Value / 100;
                            SetCachedParameter(0, ValueParameter + 10 * (pStepPageUI.m_nStep - 1), dblValue.ToString());
                        }
                    }

                    // The page's pending changes join the initial list, and the page is marked
                    // clean right after seeding.
                    InitValueList.AddRange(pStepPageUI.GetPendingChanges());
                    pStepPageUI.Dirty = false;
                }
            }
            // Set even when the loop was skipped, so it stays true after the first call.
            this.AreValuesInitialized = true;
        }

        /// <summary>
        /// Loads up to 16 summary column widths from the settings ColWidth00 to ColWidth15 and
        /// hands them to the summary page; any failure leaves the grid as it is.
        /// </summary>
        private void UpdateSummaryColWidth()
        {
            try
            {
                // Read the configuration items
                System.Configuration.Configuration Config =
                 System.Configuration.ConfigurationManager.OpenExeConfiguration(
                 System.Reflection.Assembly.GetExecutingAssembly().Location);
                List<int> colWidths = new List<int>();
                for (int colIndex = 0; colIndex < 16; colIndex++)
                {
                    // A missing setting keeps -1, while an unparsable one becomes 0, since
                    // TryParse writes 0 on failure.
                    int colWidth = -1;
                    string configName = "ColWidth" + colIndex.ToString("00");
                    if (Config.AppSettings.Settings[configName] != null)
                        int.TryParse(Config.AppSettings.Settings[configName].Value, out colWidth);
                    // force the width to be in range
                    colWidth = Math.Min(colWidth, 800);
                    // Together with the line above, this clamps each width to the range -1 through
                    // 800: 950 becomes 800 and -20 becomes -1.
                    colWidth = Math.Max(colWidth, -1); // don't allow to small
                    colWidths.Add(colWidth);
                }
                // Use the configuration items to init the grid
                (this.GetPage(18) as PF755_TuneSummary_Page).SetColWidths(colWidths);
            }
            catch { }
        }

        /// <summary>
        /// Update the user configurable items into the config file
        /// </summary>
        private void UpdateConfigFileColWidths()
        {
            try
            {
                // Read the configuration items
                System.Configuration.Configuration Config =
                 System.Configuration.ConfigurationManager.OpenExeConfiguration(
                 System.Reflection.Assembly.GetExecutingAssembly().Location);

                // Index 18 is where the constructor placed the summary page.
                List<int> colWidths = (this.GetPage(18) as PF755_TuneSummary_Page).GetColWidths();
                // Writes back only the first nine columns, and no more than the grid reports.
                for (int colIndex = 0; colIndex < 9 && colIndex < colWidths.Count; colIndex++)
                {
                    string configName = "ColWidth" + colIndex.ToString("00");
                    // A missing key is added and an existing one is overwritten, so the file keeps
                    // one entry per column.
                    if (Config.AppSettings.Settings[configName] == null)
                        Config.AppSettings.Settings.Add(configName, colWidths[colIndex].ToString());
                    else
                        Config.AppSettings.Settings[configName].Value = colWidths[colIndex].ToString();
                }

                // Errors from opening or saving the configuration are swallowed, so they never
                // stop the form from closing.
                Config.Save();
            }
            catch { }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Widths are saved each time the form closes, after the base close handling.
            UpdateConfigFileColWidths();
        }

        /// <summary>
        /// Called when the step changes (from a user's click, or a dragging of the graph)
        /// </summary>
        /// <remarks></remarks>
        private void StepsGraph_StepChangeEvent(object sender, CurrentStepChange e)
        {
            //We assume the graph steps and the step pages are always synchronized
            StepInfo pStep = this.StepsInformation.GetStepInExecutionOrder(e.NewStep);
            // A step number with no executed step behind it is ignored.
            if (pStep == null)
                return;
            // Step n is at page index n + 1 because the welcome and common pages come first, so
            // step 4 selects page 5; the page is switched only when it is not already current.
            if (this.Pages.IndexOf(CurrentPage) != (2 + pStep.Step - 1)) // ' 2 offset because the first to pages are Welcome and Absolute Positions
                this.SetCurrentPage((2 + pStep.Step - 1));
        }

        /// <summary>
        /// Called when positioning steps are added, deleted, swapped etc
        /// </summary>
        /// <remarks></remarks>
        private void StepsInformation_StepExecutionOrder_Change(object sender, EventArgs e)
        {
            // The graph shows only the executed steps, not all 16 pages.
            this.StepsGraph.NumberOfSteps = this.StepsInformation.NumberOfExecutedSteps;
            foreach (var page in this.Pages)
            {
                // Each step page redraws its own part of the graph against the new step count.
                if (page is PF755_Step_Page)
                    (page as PF755_Step_Page).UpdateStepsGraph();
            }
            // Centring of both label rows is applied again after the step count changes, as in
            // OnLoad.
            this.StepsGraph.EditControl(-1, 0, "TextAlign", BindingFlags.SetProperty, new object[] { ContentAlignment.MiddleCenter });
            this.StepsGraph.EditControl(-1, 1, "TextAlign", BindingFlags.SetProperty, new object[] { ContentAlignment.MiddleCenter });
        }

        public override void RefreshPages()
        {
            // Make sure no invalid stepInformation is avaliable
            this.StepsInformation.InvalidateValues();

            // Cached step values are invalidated first, then parameters 125 and 35 are re-read on
            // the wizard's port before the base refresh redraws the pages.
            this.UpdatePositioningAllowed();
            base.RefreshPages();
        }

        public void UpdatePositioningAllowed()
        {
            // Feedback Type parameter
            RefreshAndGetCachedParameter(portNumber, FeedbackType);
            // MotorControl Type parameter
            RefreshAndGetCachedParameter(portNumber, MotorControl);
        }

        /// <summary>
        /// Applies localized resource values to the inherited buttons, panels, tree view and
        /// providers with layout suspended, and keeps the existing tree view image stream when the
        /// resource has none.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_ProfileWizard));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            //
            // cancelBtn
            //
            this.cancelBtn.AccessibleDescription = null;
            this.cancelBtn.AccessibleName = null;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.cancelBtn, resources.GetString("cancelBtn.Error"));
            this.wizardErrorProvider.SetError(this.cancelBtn, resources.GetString("cancelBtn.Error1"));
            this.cancelBtn.Font = null;
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.cancelBtn, ((ErrorIconAlignment)(resources.GetObject("cancelBtn.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.cancelBtn, ((ErrorIconAlignment)(resources.GetObject("cancelBtn.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.cancelBtn, ((int)(resources.GetObject("cancelBtn.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.cancelBtn, ((int)(resources.GetObject("cancelBtn.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            //
            // hlpButton
            //
            this.hlpButton.AccessibleDescription = null;
            this.hlpButton.AccessibleName = null;
            resources.ApplyResources(this.hlpButton, "hlpButton");
            this.hlpButton.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.hlpButton, resources.GetString("hlpButton.Error"));
            this.wizardErrorProvider.SetError(this.hlpButton, resources.GetString("hlpButton.Error1"));
            this.hlpButton.Font = null;
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.hlpButton, ((ErrorIconAlignment)(resources.GetObject("hlpButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.hlpButton, ((ErrorIconAlignment)(resources.GetObject("hlpButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.hlpButton, ((int)(resources.GetObject("hlpButton.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.hlpButton, ((int)(resources.GetObject("hlpButton.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            //
            // nextButton
            //
            this.nextButton.AccessibleDescription = null;
            this.nextButton.AccessibleName = null;
            resources.ApplyResources(this.nextButton, "nextButton");
            this.nextButton.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.nextButton, resources.GetString("nextButton.Error"));
            this.wizardErrorProvider.SetError(this.nextButton, resources.GetString("nextButton.Error1"));
            this.nextButton.Font = null;
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.nextButton, ((ErrorIconAlignment)(resources.GetObject("nextButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.nextButton, ((ErrorIconAlignment)(resources.GetObject("nextButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.nextButton, ((int)(resources.GetObject("nextButton.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.nextButton, ((int)(resources.GetObject("nextButton.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            //
            // finishButton
            //
            this.finishButton.AccessibleDescription = null;
            this.finishButton.AccessibleName = null;
            resources.ApplyResources(this.finishButton, "finishButton");
            this.finishButton.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.finishButton, resources.GetString("finishButton.Error"));
            this.wizardErrorProvider.SetError(this.finishButton, resources.GetString("finishButton.Error1"));
            this.finishButton.Font = null;
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.finishButton, ((ErrorIconAlignment)(resources.GetObject("finishButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.finishButton, ((ErrorIconAlignment)(resources.GetObject("finishButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.finishButton, ((int)(resources.GetObject("finishButton.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.finishButton, ((int)(resources.GetObject("finishButton.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            //
            // treePagePanel
            //
            this.treePagePanel.AccessibleDescription = null;
            this.treePagePanel.AccessibleName = null;
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            this.treePagePanel.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.treePagePanel, resources.GetString("treePagePanel.Error"));
            this.wizardErrorProvider.SetError(this.treePagePanel, resources.GetString("treePagePanel.Error1"));
            this.treePagePanel.Font = null;
            this.wizardInfoProvider.SetIconAlignment(this.treePagePanel, ((ErrorIconAlignment)(resources.GetObject("treePagePanel.IconAlignment"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.treePagePanel, ((ErrorIconAlignment)(resources.GetObject("treePagePanel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.treePagePanel, ((int)(resources.GetObject("treePagePanel.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.treePagePanel, ((int)(resources.GetObject("treePagePanel.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.treePagePanel, resources.GetString("treePagePanel.ToolTip"));
            //
            // pagePanel
            //
            this.pagePanel.AccessibleDescription = null;
            this.pagePanel.AccessibleName = null;
            resources.ApplyResources(this.pagePanel, "pagePanel");
            this.pagePanel.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.pagePanel, resources.GetString("pagePanel.Error"));
            this.wizardErrorProvider.SetError(this.pagePanel, resources.GetString("pagePanel.Error1"));
            this.pagePanel.Font = null;
            this.wizardInfoProvider.SetIconAlignment(this.pagePanel, ((ErrorIconAlignment)(resources.GetObject("pagePanel.IconAlignment"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.pagePanel, ((ErrorIconAlignment)(resources.GetObject("pagePanel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.pagePanel, ((int)(resources.GetObject("pagePanel.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.pagePanel, ((int)(resources.GetObject("pagePanel.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.pagePanel, resources.GetString("pagePanel.ToolTip"));
            //
            // wizNavTreeViewPanel
            //
            this.wizNavTreeViewPanel.AccessibleDescription = null;
            this.wizNavTreeViewPanel.AccessibleName = null;
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            this.wizNavTreeViewPanel.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.Error"));
            this.wizardErrorProvider.SetError(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.Error1"));
            this.wizNavTreeViewPanel.Font = null;
            this.wizardInfoProvider.SetIconAlignment(this.wizNavTreeViewPanel, ((ErrorIconAlignment)(resources.GetObject("wizNavTreeViewPanel.IconAlignment"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.wizNavTreeViewPanel, ((ErrorIconAlignment)(resources.GetObject("wizNavTreeViewPanel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.wizNavTreeViewPanel, ((int)(resources.GetObject("wizNavTreeViewPanel.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.wizNavTreeViewPanel, ((int)(resources.GetObject("wizNavTreeViewPanel.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.wizNavTreeViewPanel, resources.GetString("wizNavTreeViewPanel.ToolTip"));
            //
            // wizNavTreeView
            //
            this.wizNavTreeView.AccessibleDescription = null;
            this.wizNavTreeView.AccessibleName = null;
            resources.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
            this.wizNavTreeView.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.wizNavTreeView, resources.GetString("wizNavTreeView.Error"));
            this.wizardErrorProvider.SetError(this.wizNavTreeView, resources.GetString("wizNavTreeView.Error1"));
            this.wizNavTreeView.Font = null;
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.wizNavTreeView, ((ErrorIconAlignment)(resources.GetObject("wizNavTreeView.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.wizNavTreeView, ((ErrorIconAlignment)(resources.GetObject("wizNavTreeView.IconAlignment1"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.wizNavTreeView, ((int)(resources.GetObject("wizNavTreeView.IconPadding"))));
            this.wizardInfoProvider.SetIconPadding(this.wizNavTreeView, ((int)(resources.GetObject("wizNavTreeView.IconPadding1"))));
            this.wizNavTreeView.LineColor = Color.Black;
            this.wizardToolTip.SetToolTip(this.wizNavTreeView, resources.GetString("wizNavTreeView.ToolTip"));
            //
            // wizNavTreeViewLabel
            //
            this.wizNavTreeViewLabel.AccessibleDescription = null;
            this.wizNavTreeViewLabel.AccessibleName = null;
            resources.ApplyResources(this.wizNavTreeViewLabel, "wizNavTreeViewLabel");
            this.wizardInfoProvider.SetError(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.Error"));
            this.wizardErrorProvider.SetError(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.Error1"));
            this.wizNavTreeViewLabel.Font = null;
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.wizNavTreeViewLabel, ((ErrorIconAlignment)(resources.GetObject("wizNavTreeViewLabel.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.wizNavTreeViewLabel, ((ErrorIconAlignment)(resources.GetObject("wizNavTreeViewLabel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.wizNavTreeViewLabel, ((int)(resources.GetObject("wizNavTreeViewLabel.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.wizNavTreeViewLabel, ((int)(resources.GetObject("wizNavTreeViewLabel.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.wizNavTreeViewLabel, resources.GetString("wizNavTreeViewLabel.ToolTip"));
            //
            // buttonPanel
            //
            this.buttonPanel.AccessibleDescription = null;
            this.buttonPanel.AccessibleName = null;
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            this.buttonPanel.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.buttonPanel, resources.GetString("buttonPanel.Error"));
            this.wizardErrorProvider.SetError(this.buttonPanel, resources.GetString("buttonPanel.Error1"));
            this.buttonPanel.Font = null;
            this.wizardInfoProvider.SetIconAlignment(this.buttonPanel, ((ErrorIconAlignment)(resources.GetObject("buttonPanel.IconAlignment"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.buttonPanel, ((ErrorIconAlignment)(resources.GetObject("buttonPanel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.buttonPanel, ((int)(resources.GetObject("buttonPanel.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.buttonPanel, ((int)(resources.GetObject("buttonPanel.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.buttonPanel, resources.GetString("buttonPanel.ToolTip"));
            //
            // buttonPanelTopBorderGroupBox
            //
            this.buttonPanelTopBorderGroupBox.AccessibleDescription = null;
            this.buttonPanelTopBorderGroupBox.AccessibleName = null;
            resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            this.buttonPanelTopBorderGroupBox.BackgroundImage = null;
            this.wizardErrorProvider.SetError(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.Error"));
            this.wizardInfoProvider.SetError(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.Error1"));
            this.buttonPanelTopBorderGroupBox.Font = null;
            this.wizardInfoProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((ErrorIconAlignment)(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((ErrorIconAlignment)(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, ((int)(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.buttonPanelTopBorderGroupBox, ((int)(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.ToolTip"));
            //
            // backButton
            //
            this.backButton.AccessibleDescription = null;
            this.backButton.AccessibleName = null;
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.backButton, resources.GetString("backButton.Error"));
            this.wizardErrorProvider.SetError(this.backButton, resources.GetString("backButton.Error1"));
            this.backButton.Font = null;
            this.wizardInfoProvider.SetIconAlignment(this.backButton, ((ErrorIconAlignment)(resources.GetObject("backButton.IconAlignment"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.backButton, ((ErrorIconAlignment)(resources.GetObject("backButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.backButton, ((int)(resources.GetObject("backButton.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.backButton, ((int)(resources.GetObject("backButton.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
            //
            // wizNavTreeViewImageList
            //
            this.wizNavTreeViewImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream")) ?? this.wizNavTreeViewImageList.ImageStream;
            this.wizNavTreeViewImageList.Images.SetKeyName(0, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(1, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(2, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(3, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(4, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(5, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(6, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(7, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(8, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(9, "");
            this.wizNavTreeViewImageList.Images.SetKeyName(10, "");
            //
            // applyButton
            //
            this.applyButton.AccessibleDescription = null;
            this.applyButton.AccessibleName = null;
            resources.ApplyResources(this.applyButton, "applyButton");
            this.applyButton.BackgroundImage = null;
            this.wizardInfoProvider.SetError(this.applyButton, resources.GetString("applyButton.Error"));
            this.wizardErrorProvider.SetError(this.applyButton, resources.GetString("applyButton.Error1"));
            this.applyButton.Font = null;
            ((ErrorProvider)this.wizardErrorProvider).SetIconAlignment(this.applyButton, ((ErrorIconAlignment)(resources.GetObject("applyButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.applyButton, ((ErrorIconAlignment)(resources.GetObject("applyButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.applyButton, ((int)(resources.GetObject("applyButton.IconPadding"))));
            ((ErrorProvider)this.wizardErrorProvider).SetIconPadding(this.applyButton, ((int)(resources.GetObject("applyButton.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
            //
            // wizardInfoProvider
            //
            resources.ApplyResources(this.wizardInfoProvider, "wizardInfoProvider");
            //
            // wizardErrorProvider
            //
            resources.ApplyResources(this.wizardErrorProvider, "wizardErrorProvider");
            //
            // PF755_ProfileWizard
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.Icon = null;
            this.Name = "PF755_ProfileWizard";
            this.wizardToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
