/*
 * Builds a tree-style startup wizard for a drive and keeps its encoder pages in step with
 * parameter links chosen at run time. The constructor adds a fixed run of pages, then pages that
 * depend on what each occupied port reports (an Ethernet page, digital output pages and analog
 * output pages), then optional data-link pages, and ends with a pending-changes page.
 * AddEncoderPage and RemoveEncoderPage insert and remove encoder pages while the wizard runs. They
 * record every source/linked parameter pair in m_srcPIDLinkedPIDPage, so several links can share
 * one page and the page leaves the tree only when its last record goes. The private PIDPIDPage
 * helpers are linear scans over that list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;

namespace PF755_StartupWizard
{

    [SupportedClientVersionAttribute("6.00,5.01,2.01,2.00")]
    [SupportedProtocolsAttribute(ProtocolFlags.DPI)]// Возможна работа с источниками, поддерживающими протокол Flash Rom.
    [SupportedClientLevelsAttribute(ClientLevelFlags.All)]
    [WizardType(WizardTypes.Startup)]
  	[ZenmeTro.WizardDescTipAttribute("PF755_StartupWizard.Properties.Resources", typeof(PF755_StartupWizard))]
    public class PF755_StartupWizard : TreeWizardForm, iPF750_encoderAddRemovable
    {
        /// <summary>
        /// One record per link: the source parameter, the linked parameter it points to, and the
        /// encoder page serving that link. Several records may name the same page.
        /// </summary>
        struct SrcPIDLinkedPIDPage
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
        /// Gets one entry for each AddEncoderPage call that reaches the end, including calls that
        /// reuse an existing page. The same source/linked pair can be recorded more than once, and
        /// RemoveEncoderPage drops only one entry per call.
        /// </summary>
        List<SrcPIDLinkedPIDPage> m_srcPIDLinkedPIDPage = new List<SrcPIDLinkedPIDPage>(10);


        /// <summary>
        /// Запускается при освобождении всех ресурсов, используемых текущим элементом страницы
        /// </summary>
        /// <param name="disposing">
        ///             Значение равно true если метод Dispose вызван непосредственно клиентом или другим методом. 
        ///             Значение равно false, если метод Dispose вызван сборщиком мусора при завершении выполнения 
        ///             программы; в этом случае не следует обращаться к управляемым объектам, так как они могут
        ///             быть уже удалены из памяти.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, never from the finalizer
            // path, where managed objects may already be gone.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_StartupWizard));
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
            // 
            // wizNavTreeView
            // 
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
            // PF755_StartupWizard
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "PF755_StartupWizard";
            this.treePagePanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.WizardsplitContainer.Panel1.ResumeLayout(false);
            this.WizardsplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.wizardInfoProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wizardErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Перегруженный конструктор для моделирования работы визарда при разработке, без наличия привода или связи с приводом
        /// </summary>
        public PF755_StartupWizard()
        {
            // Only the designer layout is built here; no pages are added and no device is queried.
            InitializeComponent();
        }

        /// <param name="da"> Объект доступа к параметрам текущего привода</param>
        public PF755_StartupWizard(DeviceAccess da)
            : base(da)
        {
            InitializeComponent();

            // Any exception from page construction or a device query is shown in a message box,
            // and the constructor still returns. The wizard then opens with only the pages added
            // before the failure.
            try
            {
                WizardPage page;
                // Pages go into the tree in the order of these AddPage calls, so moving a call
                // reorders the wizard.
                AddPage(new PF755_WelcomePage());
                AddPage(new PF755_ResetParameters_Page(this));
                AddPage(new PF755_DateTime(this));
                // Adds at most one page, and only if a matching port is found.
                AddEthernetPage();
                AddPage(new PF755_MotorControl(this));
                AddPage(new PF755_MotorData(this));
                AddPage(new PF755_StopMode(this));
                AddPage(new PF755_DirectionTest(this));
                AddPage(new PF755_AutoTune(this));
                AddPage(new PF755_InertiaAutoTune(this));
                AddPage(new PF755_RampSpeedLimits(this));
                AddPage(new PF755_Reference(this));
                AddPage(new PF755_TorqueReference(this));
                AddPage(new PF755_PtPtPositionReference(this));
                AddPage(new PF755_StartStop(this));
                AddPage(new PF755_DIOther(this));
                // The per-port output pages go after the digital-input page. Their count depends
                // on the config code of each port.
                AddDigitalOutputsPages();
                AddAnalogOutputsPages();
                // The two data-link pages are left out when the client application type is
                // sWizards.
                if (da.ClientAppType != eClientApp.sWizards)
                {
                    AddPage(new PF755_ENetDataLinksIn(this));
                    AddPage(new PF755_ENetDataLinksOut(this));
                }

                // Added last, so the pending-changes page always ends the sequence.
                page = new PendingChangesPage();
                AddPage(page);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Both properties return resource strings and touch no device or page state.
        /// </summary>
        public string WizardDescription
        {
            get
            {
                return global::PF755_StartupWizard.Properties.Resources.WizardDescription;
            }
        }

        public string WizardToolTips
        {
            get
            {
                return global::PF755_StartupWizard.Properties.Resources.WizardToolTips;
            }
        }

        /// <summary>
        /// Walks the occupied ports in the order the device reports them. The first port with
        /// family code 160 and config code 128 adds one Ethernet page, and the method then returns,
        /// so further matching ports add nothing. An empty port list adds no page.
        /// </summary>
        public void AddEthernetPage()
        {
            int[] slotOccupied;
            base.DeviceAccessObj.GetPortsInUse(out slotOccupied);
            int family;
            int config;
            Int32 devSN;
            Boolean safe;
            string description;
            string userPN;
            foreach (int i in slotOccupied)
            {
                base.DeviceAccessObj.GetPortDeviceInfo(i, out devSN, out family, out config, out safe, out description, out userPN);
                if (family == 160 && config == 128)
                {
                    AddPage(new PF755_EthernetPort(this));
                    return;
                }
            }
        }

        /// <summary>
        /// Only ports with family code 160 are used, and the config code decides the pages. Configs
        /// 1, 2, 5, 6, 37, 38, 41 and 42 give two pages: parameter 10 (flag true, index 0) and
        /// parameter 20 (flag true, index 1). Configs 3, 7, 39 and 43 give three pages: 10 (true,
        /// 0), 20 (false, 0) and 30 (false, 1). Any other config adds nothing. Example: port 4 with
        /// config 39 gives pages built on ParameterID(4,10), (4,20) and (4,30).
        /// </summary>
        public void AddDigitalOutputsPages()
        {
            int[] slotOccupied;
            base.DeviceAccessObj.GetPortsInUse(out slotOccupied);
            int family;
            int config;
            Int32 devSN;
            Boolean safe;
            string description;
            string userPN;
            foreach (int i in slotOccupied)
            {
                base.DeviceAccessObj.GetPortDeviceInfo(i, out devSN, out family, out config, out safe, out description, out userPN);
                if (family == 160)
                {
                    switch (config)
                    {
                        case 1:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 10, ZenmeTro.ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 20, ZenmeTro.ParameterType.RealParameter), true, 1));
                            break;
                        case 2:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 10, ZenmeTro.ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 20, ZenmeTro.ParameterType.RealParameter), true, 1));
                            break;
                        case 3:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 10, ZenmeTro.ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 20, ZenmeTro.ParameterType.RealParameter), false, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 30, ZenmeTro.ParameterType.RealParameter), false, 1));
                            break;
                        case 5:
                        case 37:
                        case 41:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 10, ZenmeTro.ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 20, ZenmeTro.ParameterType.RealParameter), true, 1));
                            break;
                        case 6:
                        case 38:
                        case 42:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 10, ZenmeTro.ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 20, ZenmeTro.ParameterType.RealParameter), true, 1));
                            break;
                        case 7:
                        case 39:
                        case 43:
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 10, ZenmeTro.ParameterType.RealParameter), true, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 20, ZenmeTro.ParameterType.RealParameter), false, 0));
                            AddPage(new PF755_DigitalOutputs(this, new ParameterID(i, 30, ZenmeTro.ParameterType.RealParameter), false, 1));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// For each port with family code 160, every page built for that port shares parameters 70
        /// and 71 of the port, and each page has its own third parameter. Configs 1, 2 and 3 give
        /// two pages: parameter 75 with index 0 and parameter 85 with index 1. Configs 5, 6, 7, 37,
        /// 38, 39, 41, 42 and 43 give one page on parameter 75. Other configs add nothing.
        /// </summary>
        public void AddAnalogOutputsPages()
        {
            int[] slotOccupied;
            base.DeviceAccessObj.GetPortsInUse(out slotOccupied);
            int family;
            int config;
            Int32 devSN;
            Boolean safe;
            string description;
            string userPN;
            foreach (int i in slotOccupied)
            {
                base.DeviceAccessObj.GetPortDeviceInfo(i, out devSN, out family, out config, out safe, out description, out userPN);
                if (family == 160)
                {
                    // Both IDs are built once per matching port, before the switch, and the same
                    // objects are passed to each page for that port.
                    ParameterID Selected_Parameter_ = new ParameterID(i, 70, ZenmeTro.ParameterType.RealParameter);
                    ParameterID Output__Port__Analog_Output__ = new ParameterID(i, 71, ZenmeTro.ParameterType.RealParameter);

                    switch (config)
                    {
                        case 1:
                            AddPage(new PF755_AnalogOutputs(this,
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 75, ZenmeTro.ParameterType.RealParameter), 0));
                            AddPage(new PF755_AnalogOutputs(this,
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 85, ZenmeTro.ParameterType.RealParameter), 1));
                            break;
                        case 2:
                            AddPage(new PF755_AnalogOutputs(this,
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 75, ZenmeTro.ParameterType.RealParameter), 0));
                            AddPage(new PF755_AnalogOutputs(this, 
                                Selected_Parameter_,
                                Output__Port__Analog_Output__, 
                                new ParameterID(i, 85, ZenmeTro.ParameterType.RealParameter), 1));
                            break;
                        case 3:
                            AddPage(new PF755_AnalogOutputs(this,
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 75, ZenmeTro.ParameterType.RealParameter), 0));
                            AddPage(new PF755_AnalogOutputs(this,
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 85, ZenmeTro.ParameterType.RealParameter), 1));
                            break;
                        case 5:
                        case 37:
                        case 41:
                            AddPage(new PF755_AnalogOutputs(this,
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 75, ZenmeTro.ParameterType.RealParameter), 0));
                            break;
                        case 6:
                        case 38:
                        case 42:
                            AddPage(new PF755_AnalogOutputs(this, 
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 75, ZenmeTro.ParameterType.RealParameter), 0));
                            break;
                        case 7:
                        case 39:
                        case 43:
                            AddPage(new PF755_AnalogOutputs(this, 
                                Selected_Parameter_,
                                Output__Port__Analog_Output__,
                                new ParameterID(i, 75, ZenmeTro.ParameterType.RealParameter), 0));
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the position of the first record that matches both parameters, or -1 when there
        /// is none. RemoveEncoderPage relies on the -1 to do nothing.
        /// </summary>
        private int PIDPIDPageContainsPIDsIndex(ParameterID srcPID, ParameterID linkedPID)
        {
            for (int count = 0; count < m_srcPIDLinkedPIDPage.Count; count++)
            {
                if (m_srcPIDLinkedPIDPage[count].srcPID == srcPID && m_srcPIDLinkedPIDPage[count].linkedPID == linkedPID)
                    return count;
            }
            return -1;
        }
        /// <summary>
        /// Returns the page of the first record whose linked parameter matches, or null when none
        /// does.
        /// </summary>
        private WizardPage PIDPIDPageGetPage(ParameterID linkedPID)
        {
            for (int count = 0; count < m_srcPIDLinkedPIDPage.Count; count++)
            {
                if (m_srcPIDLinkedPIDPage[count].linkedPID == linkedPID)
                    return m_srcPIDLinkedPIDPage[count].page;
            }
            return null;
        }
        /// <summary>
        /// True as soon as any record has this linked parameter.
        /// </summary>
        private bool PIDPIDPageContainsLinked(ParameterID linkedPID)
        {
            for (int count = 0; count < m_srcPIDLinkedPIDPage.Count; count++)
            {
                if (m_srcPIDLinkedPIDPage[count].linkedPID == linkedPID)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Tells RemoveEncoderPage whether any remaining record still refers to the page.
        /// </summary>
        private bool PIDPIDPageContainsPage(WizardPage page)
        {
            for (int count = 0; count < m_srcPIDLinkedPIDPage.Count; count++)
            {
                if (m_srcPIDLinkedPIDPage[count].page == page)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Добавляет страницу кодера для связанного параметра
        /// </summary>
        /// <param name="sourcePID">Идентификатор источника</param>
        /// <param name="linkedPID">Идентификатор связанного приемника</param>
        /// <param name="afterPage">Указатель на страницу, которая будет предшествовать добавляемой странице кодера.</param>
        /// <returns>Увеличен ли размер дерева страниц.</returns>
        public bool AddEncoderPage(ParameterID sourcePID, ParameterID linkedPID, WizardPage afterPage)
        {
            // Returns true only when a new page is inserted into the tree. Reusing a page, or any
            // rejection, returns false.
            WizardPage page = null;
            bool dirty = false;
            bool existed = false;
            bool connectoExists = false;
            // A null or invalid parameter, or a linked parameter on port 0, is rejected before the
            // device is queried, and nothing is recorded.
            if (linkedPID == null || sourcePID == null || !sourcePID.IsValid || !linkedPID.IsValid || linkedPID.Port == 0)
                return false;

            // The linked parameter must exist on the device; otherwise the call ends with no
            // record added.
            base.DeviceAccessObj.GetDoesParameterExists(linkedPID, out connectoExists);
            if (!connectoExists)
                return false;

            // If this linked parameter is already recorded, its page is reused and no page is
            // inserted. A new record is still appended below.
            if (!PIDPIDPageContainsLinked(linkedPID))
            {
                int fcode;
                // The port of the linked parameter must report family code 160.
                base.DeviceAccessObj.GetFamilyCode(linkedPID.Port, out fcode);
                if (fcode != 160)
                    return false;

                int ccode;
                base.DeviceAccessObj.GetConfigCode(linkedPID.Port, out ccode);
                // The config code of the port picks the page type. 32 builds an encoder page for
                // the parameter, and 33 builds a universal feedback page. 36 keeps one page per
                // port: a page already recorded for any parameter on that port is reused, and a
                // new page is built from the port number only if none exists. Any other code
                // returns false without recording.
                switch (ccode)
                {
                    case 32:
                        page = new PF755_Encoder(linkedPID, false);
                        break;
                    case 33:
                        page = new PF755_UniversalFeedback(linkedPID);
                        break;
                    case 36:
                        foreach (SrcPIDLinkedPIDPage referredPIDPageIndex in m_srcPIDLinkedPIDPage)
                        {
                            // The match is on port alone, so a second parameter on the same
                            // config-36 port shares the page found first.
                            if (referredPIDPageIndex.linkedPID.Port == linkedPID.Port)
                            {
                                existed = true;
                                page = referredPIDPageIndex.page;
                                break;
                            }
                        }
                        if (page == null)
                            page = new PF755_Encoder(linkedPID.Port, true);
                        break;
                    default:
                        return false;
                }
                if (page != null)
                {
                    if (!existed)
                    {
                        // The new page goes into the tree after afterPage. The dirty flag tells
                        // the caller the tree has grown.
                        InsertPage(page, afterPage, false);
                        dirty = true;
                    }
                }
                else
                    return false;
            }
            else
                page = PIDPIDPageGetPage(linkedPID);

            // Every path that reaches here records the link, including reuse. Each record needs
            // its own RemoveEncoderPage call before the shared page can leave the tree.
            m_srcPIDLinkedPIDPage.Add(new SrcPIDLinkedPIDPage(sourcePID, linkedPID, page));
            return dirty;
        }

        /// <summary>
        /// Удаляет страницу кодера для связанного параметра
        /// </summary>
        /// <param name="sourcePID">Идентификатор источника</param>
        /// <param name="linkedPID">Идентификатор связанного приемника</param>
        /// <returns>Изменён ли размер дерева страниц.</returns>
        public bool RemoveEncoderPage(ParameterID sourcePID, ParameterID linkedPID)
        {
            bool dirty = false;

            // The same null and validity checks as AddEncoderPage, but with no port-0 test and no
            // device query.
            if (linkedPID == null || sourcePID == null || !sourcePID.IsValid || !linkedPID.IsValid)
                return false;

            // Only an exact source/linked pair is removed, one record per call. An unknown pair
            // leaves everything unchanged and returns false.
            int index = PIDPIDPageContainsPIDsIndex(sourcePID, linkedPID);
            if (index >= 0)
            {
                WizardPage page = m_srcPIDLinkedPIDPage[index].page;
                m_srcPIDLinkedPIDPage.RemoveAt(index);
                // The page leaves the tree only when no record still points to it. Example: two
                // sources linked to parameters on the same config-36 port share one page. The
                // first removal returns false and the second removes the page and returns true.
                if (!PIDPIDPageContainsPage(page))
                {
                    dirty = true;
                    RemovePage(page);
                }
            }

            return dirty;
        }

        /// <summary>
        /// Возвращает существующую страницу кодера для указанного параметра
        /// </summary>
        /// <param name="linkedPID">Идентификатор приемника</param>
        public WizardPage GetExistingEncoderPage(ParameterID linkedPID)
        {
            // Looks only at the recorded links, not the device, and returns null for a linked
            // parameter that was never added.
            return PIDPIDPageGetPage(linkedPID);
        }
    }
}
