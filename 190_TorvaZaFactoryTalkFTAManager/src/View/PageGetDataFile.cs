/*
 * Collects the folder and the file name for the data file in one wizard step and keeps the
 * presenter in step with both. The constructor seeds the name with the default transport file name
 * and reports it to the presenter. Each activation resets the folder to the presenter's default
 * location and reports that too. Whenever either text box changes, the page posts
 * NextStepEnableUpdated so the wizard re-reads IsNextStepEnabled, which needs both boxes
 * non-empty. On leaving, the values are trimmed, an .xml extension is ensured, the pair is
 * checked, and both are sent to the presenter again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// A Get Data File wizard page
    /// </summary>
    public class PageGetDataFile : PageBaseStepper
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentPage">Parent UI component -- must derive from <see cref="StepControl"/></param>
        /// <param name="actionHandler">The action handler, which is the presenter</param>
        public PageGetDataFile(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
            string file = Strings.DefaultTransportFileName;
            // The name is sent to the presenter before it is put in the box, so the presenter
            // already holds a value even if the user never edits this field. Setting the box text
            // also raises the TextChanged handler wired in InitializeComponent.
            this.actionHandler.OnSetDataFileName(file);
            this.textBoxFileName.Text = file;

            //Insert the default file name in the instruction label
            if (labelPrompt.Text.Contains("{0}"))
            {
                // The resource prompt is formatted only if it contains a {0} placeholder. A prompt
                // without one is left exactly as loaded.
                labelPrompt.Text = string.Format(labelPrompt.Text, Strings.DefaultTransportFileName);
            }
        }

        #region PageBase

        /// <summary>
        /// Page title for navigation
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleGetDataFile;
            }
        }

        /// <summary>
        /// Page ID
        /// </summary>
        public override PageID GetPageID
        {
            get
            {
                return PageID.GetNewActivationStepGetDataFile;
            }
        }

        /// <summary>
        /// Called when this page becomes active
        /// Good idea to override this and set up initial state for the page
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // Every activation overwrites any folder the user picked on an earlier visit with the
            // presenter's default location.
            string path = actionHandler.GetDefaultDataFileLocation();
            this.actionHandler.OnSetDataFilePath(path);
            this.textBoxFileLocation.Text = path;
        }

        /// <summary>
        /// Called to ask a page if we should be able to jump from this page to the next page
        /// </summary>
        /// <remarks>Return false to disable navigation.  Typically, we disable navigation because the user
        /// has not filled in all requisite data on the page.
        /// </remarks>
        public override bool IsNextStepEnabled
        {
            get
            {
                // This checks the raw text, so an entry made only of spaces counts as filled here.
                // Trimming happens only in NavigateToNextPageApproved.
                return !string.IsNullOrEmpty(this.textBoxFileLocation.Text) && !string.IsNullOrEmpty(this.textBoxFileName.Text);
            }
        }

        public override bool NavigateToNextPageApproved()
        {
            string file = this.textBoxFileName.Text.Trim();
            // The check ignores case. For example, "Data.XML" is kept as is, "data" becomes
            // "data.xml", and "data.txt" becomes "data.txt.xml".
            if (!file.ToLower().EndsWith(".xml"))
            {
                file += ".xml";
            }
            string path = this.textBoxFileLocation.Text.Trim();
            try
            {
                // The combined path is not kept; the call serves only as a check. If it throws an
                // ArgumentException, an error box is shown and the user stays on this page.
                Path.Combine(path, file);
            }
            catch (ArgumentException)
            {
                MessageBox.Show(this, Strings.DataFilePathInvalid, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);                
                return false;
            }

            // The trimmed values replace what the constructor and the activation step sent
            // earlier, with the path sent before the name.
            actionHandler.OnSetDataFilePath(path);
            actionHandler.OnSetDataFileName(file);
            return true;
        }

        #endregion

        #region Methods

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the folder currently in the text box, under a Desktop root. On
            // any result other than OK the box is left unchanged. Setting the text raises
            // TextChanged, which refreshes the Next button state.
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;
            folderBrowserDialog.SelectedPath = textBoxFileLocation.Text;
            folderBrowserDialog.Description = Strings.DataFolderBrowserPrompt;
            DialogResult result = folderBrowserDialog.ShowDialog(this);
            if (DialogResult.OK == result)
            {
                this.textBoxFileLocation.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void textBoxes_TextChanged(object sender, EventArgs e)
        {
            // This handler is shared by both text boxes, so each keystroke in either box asks the
            // wizard to re-evaluate IsNextStepEnabled.
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        private void textBoxFilePath_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The folder box uses the FilePath key filter, while the name box below uses the
            // separate FileName filter.
            KeyFilter.FilePath(sender, e);
        }

        private void textBoxFileName_KeyPress(object sender, KeyPressEventArgs e)
        {
            KeyFilter.FileName(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Form Designer Generated Code

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelOuter;
        private Label labelPrompt;
        private Label label2;
        private TextBox textBoxFileLocation;
        private Button buttonBrowse;
        private Label label3;
        private TextBox textBoxFileName;

        /// <summary>
        /// Builds a three-column table. The prompt spans all three columns in row 0, the folder
        /// label, box and Browse button fill row 1, and the name label and box fill row 2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGetDataFile));
            this.tableLayoutPanelOuter = new TableLayoutPanel();
            this.buttonBrowse = new Button();
            this.labelPrompt = new Label();
            this.label2 = new Label();
            this.textBoxFileLocation = new TextBox();
            this.label3 = new Label();
            this.textBoxFileName = new TextBox();
            this.tableLayoutPanelOuter.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelOuter
            // 
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.buttonBrowse, 2, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.textBoxFileLocation, 1, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanelOuter.Controls.Add(this.textBoxFileName, 1, 2);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.BackColor = SystemColors.ButtonFace;
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = false;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.tableLayoutPanelOuter.SetColumnSpan(this.labelPrompt, 3);
            this.labelPrompt.Name = "labelPrompt";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxFileLocation
            // 
            resources.ApplyResources(this.textBoxFileLocation, "textBoxFileLocation");
            this.textBoxFileLocation.Name = "textBoxFileLocation";
            this.textBoxFileLocation.TextChanged += new EventHandler(this.textBoxes_TextChanged);
            this.textBoxFileLocation.KeyPress += new KeyPressEventHandler(this.textBoxFilePath_KeyPress);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxFileName
            // 
            resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.TextChanged += new EventHandler(this.textBoxes_TextChanged);
            this.textBoxFileName.KeyPress += new KeyPressEventHandler(this.textBoxFileName_KeyPress);
            // 
            // PageGetDataFile
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageGetDataFile";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
