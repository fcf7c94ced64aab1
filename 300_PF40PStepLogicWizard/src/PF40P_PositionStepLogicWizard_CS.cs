/*
 * Builds a tree-navigated wizard for editing a drive's position step logic. The constructor adds a
 * welcome page, two common-settings pages, one StepLogicPage per step and a pending-changes page,
 * in that order, passing the form itself to the settings and step pages. Shared values live on the
 * form: the StepInfo list, the last active tab, MaxFreq and MaxPosition. Once construction is
 * done, setting MaxFreq makes every StepLogicPage recalculate. StepInfo holds one step's values
 * and limits its position to the wizard's MaxPosition. Before finishing, the wizard reads a drive
 * parameter and asks for confirmation when its lowest bit is set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using ZenmeTro;
using RADrvWizardControls;

namespace PF40PStepLogicWizard
{
    [SupportedClientVersion("5.02,-1,-1,1.00")]
    [WizardType(WizardTypes.Application)]
    [SupportedProtocols(ProtocolFlags.DSI_Single_Drive | ProtocolFlags.DSI_Multi_Drive)]
    [SupportedClientLevels(ClientLevelFlags.All)]
    [WizardDescTip("PF40P_PositionStepLogicWizard.Properties.Resources", typeof(PF40PStepLogicWizard))]
    public class PF40PStepLogicWizard : TreeWizardForm
    {
        private System.ComponentModel.IContainer components;

        // Members
        public int m_Port;
        public DeviceAccess m_DeviceAccess;
        /// <summary>
        /// Starts at -2, as set in the constructor.
        /// </summary>
        public int m_CurrentlyActiveStep;

        public GraphControl m_Graph;                                                // Reference to the graph control
        public ArrayList m_StepInfoArray;                                           // array of the "abtract" StepInfo objects

        public int m_LastActiveTab;                                                 // Save last active StepLogic tab (between StepLogic pages)

        // Consts
        public readonly int StepsBeforeFirstStepLogicPage = 3;
        /// <summary>
        /// With StepsBeforeFirstStepLogicPage at 3, the eight step pages sit at navigation tree
        /// indexes 3 through 10.
        /// </summary>
        public readonly int NumOfSteps = 8;

        #region Wizard Description Support (Not Used With Composite Wizards)

        public string WizardDescription
        {
            get
            {
                return My.Resources.Resources.WizardDescription;
            }

        }
        public string WizardToolTips
        {
            get
            {
                return My.Resources.Resources.WizardToolTips;
            }
        }
        #endregion

        public PF40PStepLogicWizard(DeviceAccess da)
            : base(da)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_StepInfoArray = new ArrayList();
            m_CurrentlyActiveStep = -2;

            m_DeviceAccess = da;
            // The port number comes back through an out parameter.
            m_DeviceAccess.GetPortValue(out m_Port);    // Keep the port number passed from the client.

            // Add the wizard pages: must be in the same order as the WizardPageIndex enumeration
            AddPage(new WelcomePage());
            AddPage(new CommonSettingsPage(this));
            AddPage(new CommonSettings2(this));
            // Page i is added at tree position 3 + i, so step 0 is at index 3 and step 7 is at
            // index 10.
            for (int i = 0; i < NumOfSteps; i++)
                AddPage(new StepLogicPage(this, i));

            AddPage(new PendingChangesPage());

            WarnIfStepsNotCompleted = false;
            // This is set last, so a MaxFreq assignment made while the pages are being built skips
            // the recalculation cascade.
            m_bInitDone = true;
        }
        /// <summary>
        /// The field initializer runs before the constructor body, so this stays false for the
        /// whole of construction.
        /// </summary>
        protected bool m_bInitDone = false; // used to know if the window is in the middle of initting. 

        #region Property MaxFreq and Members
        public double MaxFreq
        {
            get { return m_MaxFreq; }
            set
            {
                m_MaxFreq = value;
                // For example, a page that sets MaxFreq inside its own constructor only stores the
                // value; a later assignment calls CalcStepPosTime on every StepLogicPage.
                if (m_bInitDone == true)
                {
                    // Only if initialization is complete do we need to update this since this
                    // can trigger a cascade of events.
                    foreach (WizardPage tmp in this.Pages)
                        if (tmp.GetType() == typeof(StepLogicPage))
                            ((StepLogicPage)tmp).CalcStepPosTime();
                }
            }
        }   //  End MaxFreq
        protected double m_accel1, m_decel1, m_accel2, m_decel2;
        protected double m_MaxFreq;
        #endregion

        #region Property MaxPosition and Members
        public double MaxPosition
        {
            get { return m_MaxPos; }
            set
            {
                // Unlike MaxFreq, setting this triggers no recalculation. StepInfo.StepPosition
                // applies the limit each time it is read.
                m_MaxPos = value;
            }
        }   //  End MaxPos
        protected double m_MaxPos;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF40PStepLogicWizard));
            this.treePagePanel.SuspendLayout();
            this.wizNavTreeViewPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            // 
            // nextButton
            // 
            this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            // 
            // finishButton
            // 
            this.wizardToolTip.SetToolTip(this.finishButton, resources.GetString("finishButton.ToolTip"));
            // 
            // treePagePanel
            // 
            resources.ApplyResources(this.treePagePanel, "treePagePanel");
            // 
            // pagePanel
            // 
            resources.ApplyResources(this.pagePanel, "pagePanel");
            // 
            // wizNavTreeViewPanel
            // 
            resources.ApplyResources(this.wizNavTreeViewPanel, "wizNavTreeViewPanel");
            // 
            // wizNavTreeView
            // 
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
            this.wizNavTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.wizNavTreeView_AfterSelect);
            // 
            // buttonPanel
            // 
            resources.ApplyResources(this.buttonPanel, "buttonPanel");
            // 
            // buttonPanelTopBorderGroupBox
            // 
            resources.ApplyResources(this.buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            // 
            // backButton
            // 
            this.wizardToolTip.SetToolTip(this.backButton, resources.GetString("backButton.ToolTip"));
            // 
            // wizNavTreeViewImageList
            // 
            this.wizNavTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("wizNavTreeViewImageList.ImageStream"))) ?? this.wizNavTreeViewImageList.ImageStream;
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
            // 
            // PF40PStepLogicWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "PF40PStepLogicWizard";
            this.Load += new System.EventHandler(this.PF40PStepLogicWizard_Load);
            this.treePagePanel.ResumeLayout(false);
            this.wizNavTreeViewPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Code

        // Navigation tree indexes of StepLogic pages must reflect the order the pages were added in
        //  the constructor, in this case start at 3 and go to 10
        private void wizNavTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // An empty step list means the step data is not set up yet, so no tab is restored.
            if (m_StepInfoArray.Count == 0) // if not initated then cancel
                return;

            // Only nodes 3 through 10 are step pages; index 11 is the pending-changes page and
            // indexes 0 to 2 are the earlier pages.
            if (e.Node.Index >= StepsBeforeFirstStepLogicPage && (e.Node.Index < (StepsBeforeFirstStepLogicPage + NumOfSteps))
                && CurrentPage.GetType() == typeof(StepLogicPage))
            {
                StepLogicPage tmpPg = (StepLogicPage)CurrentPage;
                // Reapplies the tab saved in m_LastActiveTab, so moving between step pages keeps
                // the same tab open.
                tmpPg.ActiveTab = m_LastActiveTab;
            }
        }

        protected override void OnFinish()
        {
            int val;
            // Reads parameter 6 from the port's drive; if bit 0 is set, the DriveRunning
            // confirmation is shown first.
            deviceAccessObj.GetParameterValue(portNumber, 6, out val);
            if ((val & 1) != 0)
            {
                // Button2 is the default, so pressing Enter answers No.
                DialogResult result = MessageBox.Show(My.Resources.Resources.DriveRunningMessage, 
            My.Resources.Resources.DriveRunningTitle, MessageBoxButtons.YesNo, MessageBoxIcon.None,
            MessageBoxDefaultButton.Button2);

                // Any answer other than Yes returns early, and base.OnFinish is never called.
                if (result != DialogResult.Yes)
                    return;
            }
            base.OnFinish();
        }
        private void PF40PStepLogicWizard_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }

    public class StepInfo
    {
        public StepInfo() { }

        #region Property StepPosion and Members
        public double StepPosition
        {
            get
            {
                // The stored value is always a magnitude, so the limit compares sizes only. For
                // example, with m_Position 120, MaxPosition 100 and a reverse direction, the
                // result is -100.
                if (m_Position > this.Wizard.MaxPosition)
                    return this.Wizard.MaxPosition * m_Direction;
                else
                    return m_Position * m_Direction;
            }
            set
            {
                // The sign is dropped here; direction comes only from StepForward.
                m_Position = Math.Abs(value);
            }
        }   // End StepPosition
        protected double m_Position;
        #endregion

        #region Property Time and Members
        public double StepTime
        {
            get { return m_Time; }
            set
            {
                m_Time = value;
            }
        }
        protected double m_Time;
        #endregion

        #region Property AccDaecTime and Members
        public double StepAccDecTime
        {
            get { return m_AccDec_Time; }
            set
            {
                m_AccDec_Time = value;
            }
        }
        protected double m_AccDec_Time;
        #endregion

        #region Property StepForward and Members
        /// <summary>
        /// If True this step is foward, else it is negative.
        /// </summary>
        public bool StepForward
        {
            get
            {
                // m_Direction starts at 0 until StepForward is assigned. Until then this returns
                // false and StepPosition returns 0.
                if (m_Direction == 1)
                    return true;
                else
                    return false;
            }
            set
            {
                m_Direction = (value == true) ? 1 : (-1);
            }
        }   //  End StepForward
        protected int m_Direction;
        #endregion

        #region Property TimeIndependent and Members
        public bool TimeIndependent
        {
            get { return m_TimeIndependent; }
            set
            {
                m_TimeIndependent = value;
            }
        }   //  End TimeIndependent
        protected bool m_TimeIndependent;
        #endregion

        #region Property Wizard and Members

        /// <summary>
        /// This must be set before StepPosition is read, because that getter reads
        /// Wizard.MaxPosition.
        /// </summary>
        public PF40PStepLogicWizard Wizard { get { return m_Wizard; } set { m_Wizard = value; } }
        protected PF40PStepLogicWizard m_Wizard;

        #endregion


    }   //  End StepInfo Class
}
