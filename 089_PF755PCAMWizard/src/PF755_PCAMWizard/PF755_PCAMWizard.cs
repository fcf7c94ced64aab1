/*
 * Builds a tree-navigated wizard from a fixed sequence of pages, with two cam pages numbered 1 and
 * 2 and a final pending-changes page. Outside design mode, OnLoad creates the shared cam
 * information before the base load runs, then switches the second page into common-settings and
 * PCAM mode. InitializeComponent applies localized resources to the inherited controls.
 */
using ZenmeTro;
using PF755ProfileWizard;
using RADrvWizardControls;

namespace PF755_PCAMWizard
{

[SupportedClientVersion("5.02,-1,-1,2.00")]
[SupportedProtocols(ProtocolFlags.DPI)]
[SupportedClientLevels(ClientLevelFlags.All)]
[WizardType(WizardTypes.Application)]
[WizardDescTip("PF755_PCAMWizard.Properties.Resources", typeof(PF755_PCAMWizard))]
public class PF755_PCAMWizard : TreeWizardForm {
    /// <summary>
    /// Assigned only in OnLoad, so AllCamInformation is null before the form loads and stays null
    /// in design mode.
    /// </summary>
    private AllCamInfo m_AllCamInfo;
    public AllCamInfo AllCamInformation {
        get { return m_AllCamInfo; }
    }

    /// <summary>
    /// OnLoad reads Pages[1] as the home page, so inserting a page before it breaks that lookup and
    /// makes the load fail.
    /// </summary>
    public PF755_PCAMWizard(DeviceAccess DA) : base(DA) {
        Text = My.Resources.Resources.TreeWizardTitle;
        AddPage(new PF755_WelcomePage.PF755_Welcome_Page());
        AddPage(new PF755ProfileWizard.PF755_HomeCommon_Page());
        AddPage(new PF755_ControlSettingsPage.PF755_ControlSettings_Page());
        AddPage(new PF755_XAxisScalingPage.PF755_XAxisScaling_Page());
        AddPage(new PF755_YAxisScalingPage.PF755_YAxisScaling_Page());
        AddPage(new PF755_InfoSummaryPage.PF755_InfoSummary_Page());
        AddPage(new PF755_CamPage.PF755_Cam_Page(1));
        AddPage(new PF755_CamPage.PF755_Cam_Page(2));
        AddPage(new PendingChangesPage());
    }

    protected override void OnLoad(System.EventArgs e) {
        if (DesignMode) {
            base.OnLoad(e);
            return;
        }

        // Any failure here closes the wizard and is passed on to the caller, so the wizard does
        // not stay open without the cam info or PCAM setup.
        try {
            m_AllCamInfo = new AllCamInfo(this);

            base.OnLoad(e);

            // Fixup some stuff.

            PF755ProfileWizard.PF755_HomeCommon_Page homePage = Pages[1] as PF755ProfileWizard.PF755_HomeCommon_Page;

            homePage.ShowCommonSettings(true);
            homePage.SetPCAMControls = true;
        } catch (System.Exception) {
            // The close is posted so that it runs after OnLoad has unwound.
            System.Windows.Forms.Control closer = new System.Windows.Forms.Control();
            // CreateControl gives the helper a window handle, which BeginInvoke needs in order to
            // queue the call.
            closer.CreateControl();
            closer.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.Close));
            throw;
        }
    }

    private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_PCAMWizard));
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
            this.wizardErrorProvider.SetIconAlignment(this.cancelBtn, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cancelBtn.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.cancelBtn, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cancelBtn.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.cancelBtn, ((int)(resources.GetObject("cancelBtn.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.cancelBtn, ((int)(resources.GetObject("cancelBtn.IconPadding1"))));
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
            this.wizardErrorProvider.SetIconAlignment(this.hlpButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("hlpButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.hlpButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("hlpButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.hlpButton, ((int)(resources.GetObject("hlpButton.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.hlpButton, ((int)(resources.GetObject("hlpButton.IconPadding1"))));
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
            this.wizardErrorProvider.SetIconAlignment(this.nextButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nextButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.nextButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("nextButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.nextButton, ((int)(resources.GetObject("nextButton.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.nextButton, ((int)(resources.GetObject("nextButton.IconPadding1"))));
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
            this.wizardErrorProvider.SetIconAlignment(this.finishButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("finishButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.finishButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("finishButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.finishButton, ((int)(resources.GetObject("finishButton.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.finishButton, ((int)(resources.GetObject("finishButton.IconPadding1"))));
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
            this.wizardErrorProvider.SetIconAlignment(this.treePagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("treePagePanel.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.treePagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("treePagePanel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.treePagePanel, ((int)(resources.GetObject("treePagePanel.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.treePagePanel, ((int)(resources.GetObject("treePagePanel.IconPadding1"))));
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
            this.wizardInfoProvider.SetIconAlignment(this.pagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pagePanel.IconAlignment"))));
            this.wizardErrorProvider.SetIconAlignment(this.pagePanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pagePanel.IconAlignment1"))));
            this.wizardErrorProvider.SetIconPadding(this.pagePanel, ((int)(resources.GetObject("pagePanel.IconPadding"))));
            this.wizardInfoProvider.SetIconPadding(this.pagePanel, ((int)(resources.GetObject("pagePanel.IconPadding1"))));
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
            this.wizardInfoProvider.SetIconAlignment(this.wizNavTreeViewPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewPanel.IconAlignment"))));
            this.wizardErrorProvider.SetIconAlignment(this.wizNavTreeViewPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewPanel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.wizNavTreeViewPanel, ((int)(resources.GetObject("wizNavTreeViewPanel.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.wizNavTreeViewPanel, ((int)(resources.GetObject("wizNavTreeViewPanel.IconPadding1"))));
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
            this.wizardErrorProvider.SetIconAlignment(this.wizNavTreeView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeView.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.wizNavTreeView, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeView.IconAlignment1"))));
            this.wizardErrorProvider.SetIconPadding(this.wizNavTreeView, ((int)(resources.GetObject("wizNavTreeView.IconPadding"))));
            this.wizardInfoProvider.SetIconPadding(this.wizNavTreeView, ((int)(resources.GetObject("wizNavTreeView.IconPadding1"))));
            this.wizNavTreeView.LineColor = System.Drawing.Color.Black;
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
            this.wizardInfoProvider.SetIconAlignment(this.wizNavTreeViewLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewLabel.IconAlignment"))));
            this.wizardErrorProvider.SetIconAlignment(this.wizNavTreeViewLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("wizNavTreeViewLabel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.wizNavTreeViewLabel, ((int)(resources.GetObject("wizNavTreeViewLabel.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.wizNavTreeViewLabel, ((int)(resources.GetObject("wizNavTreeViewLabel.IconPadding1"))));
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
            this.wizardInfoProvider.SetIconAlignment(this.buttonPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanel.IconAlignment"))));
            this.wizardErrorProvider.SetIconAlignment(this.buttonPanel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanel.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.buttonPanel, ((int)(resources.GetObject("buttonPanel.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.buttonPanel, ((int)(resources.GetObject("buttonPanel.IconPadding1"))));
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
            this.wizardInfoProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment"))));
            this.wizardErrorProvider.SetIconAlignment(this.buttonPanelTopBorderGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("buttonPanelTopBorderGroupBox.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, ((int)(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.buttonPanelTopBorderGroupBox, ((int)(resources.GetObject("buttonPanelTopBorderGroupBox.IconPadding1"))));
            this.wizardToolTip.SetToolTip(this.buttonPanelTopBorderGroupBox, resources.GetString("buttonPanelTopBorderGroupBox.ToolTip"));
            // 
            // backButton
            // 
            this.backButton.AccessibleDescription = null;
            this.backButton.AccessibleName = null;
            resources.ApplyResources(this.backButton, "backButton");
            this.backButton.BackgroundImage = null;
            this.wizardErrorProvider.SetError(this.backButton, resources.GetString("backButton.Error"));
            this.wizardInfoProvider.SetError(this.backButton, resources.GetString("backButton.Error1"));
            this.backButton.Font = null;
            this.wizardInfoProvider.SetIconAlignment(this.backButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("backButton.IconAlignment"))));
            this.wizardErrorProvider.SetIconAlignment(this.backButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("backButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.backButton, ((int)(resources.GetObject("backButton.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.backButton, ((int)(resources.GetObject("backButton.IconPadding1"))));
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
            this.wizardErrorProvider.SetIconAlignment(this.applyButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("applyButton.IconAlignment"))));
            this.wizardInfoProvider.SetIconAlignment(this.applyButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("applyButton.IconAlignment1"))));
            this.wizardInfoProvider.SetIconPadding(this.applyButton, ((int)(resources.GetObject("applyButton.IconPadding"))));
            this.wizardErrorProvider.SetIconPadding(this.applyButton, ((int)(resources.GetObject("applyButton.IconPadding1"))));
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
            // PF755_PCAMWizard
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Font = null;
            this.Icon = null;
            this.Name = "PF755_PCAMWizard";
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
