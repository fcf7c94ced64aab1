/*
 * Builds the startup wizard for a drive as a tree of pages. The constructor adds a fixed sequence
 * of pages for the host (port 0). It then scans the ports in use: for each device with family code
 * 160 it adds digital and analog output pages, chosen by that device's config code. A
 * pending-changes page is added last. Through the encoder add/remove interface, callers register
 * (source parameter, linked parameter) pairs. The wizard keeps one list of these registrations, so
 * several sources can share one encoder page, and a page leaves the tree only when its last
 * registration is removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using PF755_StartupWizard;

namespace PF753_StartupWizard
{
    [
        WizardType(WizardTypes.Startup),
        WizardDescTip("PF753_StartupWizard.Properties.Resources", typeof(PF753_StartupWizard)),
    SupportedClientVersion("6.00,5.01,2.01,2.00"),
    SupportedProtocols(ProtocolFlags.DPI),
    SupportedClientLevels(ClientLevelFlags.All)
    ]

    public class PF753_StartupWizard : TreeWizardForm, iPF750_encoderAddRemovable
    { 
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// One registration: the parameter that asked for an encoder page, the linked parameter it
        /// points at, and the page serving that link.
        /// </summary>
        private struct SrcPIDLinkedPIDPage
        {
            public ParameterID srcPID;
            public ParameterID linkedPID;
            public WizardPage page;
            public SrcPIDLinkedPIDPage(ParameterID srcPID, ParameterID linkedPID, WizardPage page)
            {
                this.srcPID = srcPID;
                this.linkedPID = linkedPID;
                this.page = page;
            }
        
        }
        /// <summary>
        /// Registrations in the order they were added. Duplicates are allowed, and several entries
        /// may reference the same page. The 10 is only the initial capacity.
        /// </summary>
        List<SrcPIDLinkedPIDPage> m_srcPIDLinkedPIDPage = new List<SrcPIDLinkedPIDPage>(10);
        #region Constructors

        /// <summary>
        /// Builds the designer layout only and adds no pages.
        /// </summary>
        public PF753_StartupWizard()
        {
            InitializeComponent();
        }
        
        public PF753_StartupWizard(DeviceAccess da) : base(da)
        {
            InitializeComponent();

            // An exception from any page constructor stops the remaining AddPage calls. Pages
            // already added stay in place, and the error is shown in a message box instead of
            // escaping the constructor.
            try
            {
                AddPage(new PF753_WelcomePage());
                AddPage(new PF753_ResetParameters_Page(this));
                AddPage(new PF755_DateTime(this));
                AddPage(new PF753_MotorControl(this));
                AddPage(new PF753_MotorData(this));
                AddPage(new PF753_StopMode(this));
                AddPage(new PF753_DirectionTest(this));
                AddPage(new PF753_AutoTune(this));
                AddPage(new PF753_InertiaAutoTune(this));
                AddPage(new PF755_RampSpeedLimits(this));

                AddPage(new PF753_Reference(this));
                AddPage(new PF753_TorqueReference(this));
                AddPage(new PF755_PtPtPositionReference(this));
                AddPage(new PF755_StartStop(this));

                AddPage(new PF755_DIOther(this));
                // Host output pages use fixed parameter numbers on port 0. The flag and index
                // arguments are passed through to the page unchanged.
                AddPage(new PF755_DigitalOutputs(this, new ParameterID(0, 230, false, false), true, 0));
                AddPage(new PF755_DigitalOutputs(this, new ParameterID(0, 240, false, false), false, 0));
                AddPage(new PF755_AnalogOutputs(this, new ParameterID(0, 270, false, false), new ParameterID(0, 271, false, false), 
                                                new ParameterID(0, 275, false, false), 0));

                // Option-module output pages come after the host pages and before
                // PendingChangesPage, so the pending-changes page stays at the end of the sequence
                // built here.
                AddDigitalOutputsPages();
                AddAnalogOutputsPages();
                AddPage(new PendingChangesPage());
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        /// <summary>
        /// Asks the device for its ports in use and reads each port's device info. Ports whose
        /// family code is not 160 are skipped. For family 160, the config code decides which
        /// digital output pages are added, keyed by parameters 10, 20 and 30 on that port. For
        /// example, config 3 adds three pages: parameter 10 with (true, 0), 20 with (false, 0) and
        /// 30 with (false, 1). Config 4 and any unlisted code add nothing.
        /// </summary>
        protected void AddDigitalOutputsPages()
        {
            int[] portsArr;
            DeviceAccessObj.GetPortsInUse(out portsArr);
            int nodeID;
            int familyCode;
            int configCode;
            bool familyBusy;
            string codeString;
            string name;

            foreach (int port in portsArr)
            {
                // Only familyCode and configCode from this call are used.
                DeviceAccessObj.GetPortDeviceInfo(port, out nodeID, out familyCode, out configCode, out familyBusy, out codeString, out name);
                if (familyCode == 160)
                    switch (configCode)
                    {
                        case 1:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 10, ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 20, ParameterType.RealParameter), true, 1));
                            break;
                        case 2:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 10, ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 20, ParameterType.RealParameter), true, 1));
                            break;
                        case 3:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 10, ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 20, ParameterType.RealParameter), false, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 30, ParameterType.RealParameter), false, 1));
                            break;
                        case 4:
                            break;
                        case 5:
                        case 37:
                        case 41:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 10, ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 20, ParameterType.RealParameter), true, 1));
                            break;
                        case 6:
                        case 38:
                        case 42:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 10, ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 20, ParameterType.RealParameter), true, 1));
                            break;
                        case 7:
                        case 39:
                        case 43:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 10, ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 20, ParameterType.RealParameter), false, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(port, 30, ParameterType.RealParameter), false, 1));
                            break;
                        default:
                            break;
                    }
            }
        }


    /// <summary>
    /// Works like AddDigitalOutputsPages but for analog outputs. Every page on one port shares the
    /// same parameter 70 and 71 objects, and only the third parameter differs. Configs 1 to 3 add
    /// two pages (75 with index 0, 85 with index 1). Configs 5 to 7, 37 to 39 and 41 to 43 add one
    /// page with 75. Config 4 and unlisted codes add none.
    /// </summary>
    protected void AddAnalogOutputsPages()
    {
            int[] portsArr;
            DeviceAccessObj.GetPortsInUse(out portsArr);
            int nodeID;
            int familyCode;
            int configCode;
            bool familyBusy;
            string codeString;
            string name;
            foreach (int port in portsArr)
            {
                DeviceAccessObj.GetPortDeviceInfo(port, out nodeID, out familyCode, out configCode, out familyBusy, out codeString, out name);
                if (familyCode == 160)
                {
                    ParameterID commandedValue = new ParameterID(port, 70, ParameterType.RealParameter);
                    ParameterID auxSpeed = new ParameterID(port, 71, ParameterType.RealParameter);
                    switch (configCode)
                    {
                        case 1:
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 75, ParameterType.RealParameter), 0));
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 85, ParameterType.RealParameter), 1));
                            break;
                        case 2:
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 75, ParameterType.RealParameter), 0));
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 85, ParameterType.RealParameter), 1));
                            break;
                        case 3:
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 75, ParameterType.RealParameter), 0));
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 85, ParameterType.RealParameter), 1));
                            break;
                        case 4:
                            break;
                        case 5:
                        case 37:
                        case 41:
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 75, ParameterType.RealParameter), 0));
                            break;
                        case 6:
                        case 38:
                        case 42:
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 75, ParameterType.RealParameter), 0));
                            break;
                        case 7:
                        case 39:
                        case 43:
                            AddPage(new PF755_AnalogOutputs(this, commandedValue, auxSpeed, new ParameterID(port, 75, ParameterType.RealParameter), 0));
                            break;
                        default:
                            break;
                    }


                }
            }
    }

    /// <summary>
    /// Linear scan for the first registration matching both the source and linked parameter.
    /// Returns its index, or -1 if there is none.
    /// </summary>
    private int PIDPIDPageContainsPIDsIndex(ParameterID srcPID, ParameterID linkedPID)
        {
            for (int i = 0; i < m_srcPIDLinkedPIDPage.Count; i++)
            {
                if ((m_srcPIDLinkedPIDPage[i].srcPID == srcPID) && (m_srcPIDLinkedPIDPage[i].linkedPID == linkedPID))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the page of the first registration with this linked parameter, or null if no
        /// registration uses it.
        /// </summary>
        private WizardPage PIDPIDPageGetPage(ParameterID linkedPID)
        {
            for (int i = 0; i < m_srcPIDLinkedPIDPage.Count; i++)
            {
                if (m_srcPIDLinkedPIDPage[i].linkedPID == linkedPID)
                {
                    return m_srcPIDLinkedPIDPage[i].page;
                }
            }
            return null;
        }

        /// <summary>
        /// True if any registration uses this linked parameter, whichever source registered it.
        /// </summary>
        private bool PIDPIDPageContainsLinked(ParameterID linkedPID)
        {
            for (int i = 0; i < m_srcPIDLinkedPIDPage.Count; i++)
            {
                if (m_srcPIDLinkedPIDPage[i].linkedPID == linkedPID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True if any remaining registration still references this page. RemoveEncoderPage uses it
        /// to decide whether the page may leave the tree.
        /// </summary>
        private bool PIDPIDPageContainsPage(WizardPage page)
        {
            for (int i = 0; i < m_srcPIDLinkedPIDPage.Count; i++)
            {
                if (m_srcPIDLinkedPIDPage[i].page == page)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region ADD/REMOVE ENCODER PAGE

        /// <summary>
        /// Returns true only when a new page was inserted into the tree. On every path that does
        /// not return false, a registration is appended, including when an existing page is reused.
        /// Adding the same pair twice therefore needs two RemoveEncoderPage calls before the page
        /// is removed.
        /// </summary>
        public bool AddEncoderPage(ParameterID sourcePID, ParameterID linkedPID, WizardPage afterPage)
        {
            WizardPage page = null;
            bool isInserted = false;
            bool isExisted = false;
            bool linkedPIDExists = false;
            // Only valid parameters on an option port are accepted. A linked parameter on port 0
            // is rejected before the device is queried.
            if ((linkedPID == null) || (sourcePID == null) || !sourcePID.IsValid ||
                !linkedPID.IsValid || (linkedPID.Port == 0))
            {
                return false;
            }
            this.DeviceAccessObj.GetDoesParameterExists(linkedPID, out linkedPIDExists);
            
            if (!linkedPIDExists)
            {
                return false;
            }

            // The first registration for this linked parameter decides which page type serves it,
            // from the family and config code of the linked port.
            if (!PIDPIDPageContainsLinked(linkedPID))// if linked PID is not registered yet
            {
                int familyCode;
                int configCode;
                DeviceAccessObj.GetFamilyCode(linkedPID.Port, out familyCode);
                if (familyCode != 160)
                    return false;
                DeviceAccessObj.GetConfigCode(linkedPID.Port, out configCode);
                // Config 32 gets an encoder page for this parameter, and config 33 a universal
                // feedback page. Config 36 gets one page per port. Any other code returns false
                // without registering anything.
                switch (configCode)
                {
                    case 32:
                        page = new PF755_Encoder(linkedPID, false);
                        break;
                    case 33:
                        page = new PF755_UniversalFeedback(linkedPID);
                        break;
                    case 36:
                        // For config 36, any existing registration on the same port supplies the
                        // page. Two different linked parameters on one port then share a single
                        // page, and isExisted stops it from being inserted twice.
                        foreach (SrcPIDLinkedPIDPage refSrcPIDLinkedPIDPage in m_srcPIDLinkedPIDPage)
                        {
                            if (refSrcPIDLinkedPIDPage.linkedPID.Port == linkedPID.Port)
                            {
                                isExisted = true;
                                page = refSrcPIDLinkedPIDPage.page;
                                break;

                            }
                        }
                        if (page == null) // not found
                        {
                            page = new PF755_Encoder(linkedPID.Port, true);
                        }
                        break;
                    default:
                        return false;
                }

                if (page != null)
                {
                    if (!isExisted)
                    {
                        // The new page goes into the tree after afterPage, not at the end of the
                        // page sequence.
                        base.InsertPage(page, afterPage, false);
                        isInserted = true; // new page is inserted to page tree
                    }
                }
                else
                {
                    return false;
                }
            }
            else // linked PID is allready used in other page
            {
                // The page is reused, so isInserted stays false and the call returns false even
                // though a registration is still added below.
                page = PIDPIDPageGetPage(linkedPID);
            }
            // Trace: source A links X (config 32), so page P is inserted and the call returns
            // true. Source B links X, so P is reused and the call returns false. Removing (A, X)
            // leaves P in the tree because B still references it, and returns false. Removing (B,
            // X) then removes P and returns true.
            m_srcPIDLinkedPIDPage.Add(new SrcPIDLinkedPIDPage(sourcePID, linkedPID, page));

                return isInserted;
        }

        /// <summary>
        /// Removes the first registration matching both parameters. Returns true only if that was
        /// the page's last reference and the page was removed from the tree. A pair that was never
        /// registered returns false and changes nothing.
        /// </summary>
        public bool RemoveEncoderPage(ParameterID sourcePID, ParameterID linkedPID)
        {
            bool pageWasRemoved = false;
            // There is no port-0 check here. Such a pair is never registered, so it finds no
            // index.
            if ((linkedPID == null) || (sourcePID == null) || !sourcePID.IsValid || !linkedPID.IsValid)
            {
                return false;
            }
            int index = PIDPIDPageContainsPIDsIndex(sourcePID, linkedPID);
            if (index >= 0)
            {
                WizardPage page = m_srcPIDLinkedPIDPage[index].page;
                m_srcPIDLinkedPIDPage.RemoveAt(index);
                // The entry is removed first, so this check sees only the other registrations.
                // Shared pages stay until their last user is gone.
                if (!PIDPIDPageContainsPage(page))
                {
                    pageWasRemoved = true; 
                    base.RemovePage(page);
                }
            }
            return pageWasRemoved;
        }

        /// <summary>
        /// Looks up by linked parameter only. A config-36 page shared by port is found only through
        /// a linked parameter that was itself registered.
        /// </summary>
        public WizardPage GetExistingEncoderPage(ParameterID linkedPID)
        {
            return PIDPIDPageGetPage(linkedPID);
        }

        #endregion
        #region properties
        /// <summary>
        /// Text comes from the assembly's resources, not from the device.
        /// </summary>
        public string WizardDescription
        {
            get
            {
                return Properties.Resources.WizardDescription;
            }
        }

        public string WizardToolTips
        {
            get
            {
                return Properties.Resources.WizardToolTips;
            }
        }

        #endregion

        #region Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(PF753_StartupWizard));
            this.treePagePanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.WizardsplitContainer.Panel1.SuspendLayout();
            this.WizardsplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.wizardToolTip.SetToolTip(this.cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            resources.ApplyResources(this.hlpButton, "hlpButton");
            this.wizardToolTip.SetToolTip(this.hlpButton, resources.GetString("hlpButton.ToolTip"));
            // 
            // nextButton
            // 
            resources.ApplyResources(this.nextButton, "nextButton");
            this.wizardToolTip.SetToolTip(this.nextButton, resources.GetString("nextButton.ToolTip"));
            // 
            // finishButton
            // 
            resources.ApplyResources(this.finishButton, "finishButton");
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
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.wizNavTreeView, "wizNavTreeView");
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
            resources.ApplyResources(this.backButton, "backButton");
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
            // WizardsplitContainer
            // 
            resources.ApplyResources(this.WizardsplitContainer, "WizardsplitContainer");
            // 
            // applyButton
            // 
            resources.ApplyResources(this.applyButton, "applyButton");
            this.wizardToolTip.SetToolTip(this.applyButton, resources.GetString("applyButton.ToolTip"));
            // 
            // PF753_StartupWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "PF753_StartupWizard";
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.WizardsplitContainer.Panel1.ResumeLayout(false);
            this.WizardsplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
