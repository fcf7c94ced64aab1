/*
 * Asks for the folder that holds downloaded license files and hands it to the action handler when
 * the wizard moves on. Activation starts a license-file search through the action handler. A
 * "FoundIncomingLicenseFiles" notification fills the text box only while it is empty, and a
 * "DeviceChange" notification restarts the search under the same condition. Next is allowed only
 * for an existing folder with at least one .lic or .WibuCmRaU file at its top level. Both
 * notification handlers re-post themselves onto the UI thread before touching controls.
 */
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    public class PageGetDownloadedFilesLocation : PageBaseStepper
    {
        #region Constructor / Dispose
        public PageGetDownloadedFilesLocation(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
            // Starting empty lets the first folder reported by the search be filled in.
            textBoxFileLocation.Text = string.Empty;

            NotificationCenter.AddObserver(OnDeviceChange, "DeviceChange");
            NotificationCenter.AddObserver(OnFoundIncomingLicenseFiles, "FoundIncomingLicenseFiles");
        }

        /// <summary>
        /// Unregisters both observers before the components are disposed, so notifications stop
        /// reaching a disposed page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                NotificationCenter.RemoveObserver(this);

            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Update the textbox with default location if the textbox is empty.
        /// If textbox is not empty, then do nothing.
        /// </summary>
        /// <param name="folder"></param>
        private void UpdateDefaultLocation(string folder)
        {
            // Whitespace-only text counts as empty and is replaced, while any real entry from the
            // user is kept.
            if (textBoxFileLocation.Text.Trim().Length > 0)
                return;

            textBoxFileLocation.Text = folder;
        }

        #region PageBase Specific
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleGetDownloadedFilesLocation;
            }
        }
        public override PageID GetPageID
        {
            get
            {
                return PageID.GetNewActivationGetDownloadedFilesLocation;
            }
        }
        public override void PageDidBecomeActive()
        {
            base.PageDidBecomeActive();
            // Starts the search; a folder it reports reaches the text box through the
            // FoundIncomingLicenseFiles observer.
            actionHandler.StartIncomingLicenseFileSearch();
        }
        public override bool IsNextStepEnabled
        {
            get
            {
                // Any exception from the path checks, such as a malformed path or denied access,
                // yields false instead of escaping the property.
                try
                {
                    if (string.IsNullOrEmpty(textBoxFileLocation.Text))
                        return false;

                    if (!Directory.Exists(textBoxFileLocation.Text))
                        return false;

                    // .WibuCmRaU files are counted only when no .lic file exists. For example, no
                    // .lic and two .WibuCmRaU files give 2, so Next is enabled.
                    int licenseFiles = Directory.GetFiles(textBoxFileLocation.Text, "*.lic", SearchOption.TopDirectoryOnly).Length;

                    if (licenseFiles < 1)
                    {
                        licenseFiles = Directory.GetFiles(textBoxFileLocation.Text, "*.WibuCmRaU", SearchOption.TopDirectoryOnly).Length;
                    }

                    return licenseFiles > 0;
                }
                catch
                {
                    return false;
                }
            }
        }

        public override bool NavigateToNextPageApproved()
        {
            // The trimmed path is passed on; any exception from the handler silently refuses
            // navigation.
            string fileLocation = textBoxFileLocation.Text.Trim();
            try
            {
                actionHandler.OnMoveToDefaultFrom(fileLocation);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
        #endregion

        #region Control Events
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
            // The dialog opens at the current text; on Cancel the text is left as it was.
            folderBrowserDialog.SelectedPath = textBoxFileLocation.Text;
            folderBrowserDialog.Description = Strings.SourceFolderBrowserPrompt;
            DialogResult result = folderBrowserDialog.ShowDialog(this);
            if (System.Windows.Forms.DialogResult.OK == result)
            {
                textBoxFileLocation.Text = folderBrowserDialog.SelectedPath;
            }
        }
        #endregion

        #region UI Changed notification events
        /// <summary>
        /// Fires for every change, including those from the browse dialog and the found-folder
        /// fill, so the Next state is rechecked each time.
        /// </summary>
        private void textBoxFileLocation_TextChanged(object sender, EventArgs e)
        {
            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
        }

        private void textBoxFileLocation_KeyPress(object sender, KeyPressEventArgs e)
        {
            KeyFilter.FilePath(sender, e);
        }

        #endregion

        #region API global event management

        void OnDeviceChange(object sender, NotificationEventArgs args)
        {
            // Notifications may arrive on another thread; BeginInvoke queues the same handler on
            // the UI thread and returns without waiting.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new NotificationHandler(OnDeviceChange), new object[] { sender, args });
                return;
            }
            // A path already entered or found is never replaced, so the search restarts only while
            // the box is empty.
            if (textBoxFileLocation.Text.Trim().Length > 0)
                return;

            actionHandler.StartIncomingLicenseFileSearch();
        }
        void OnFoundIncomingLicenseFiles(object sender, NotificationEventArgs args)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new NotificationHandler(OnFoundIncomingLicenseFiles), new object[] { sender, args });
                return;
            }
            // A missing, empty or non-string "Folder" entry is ignored.
            string foundFolder = args["Folder"] as string;
            if (!string.IsNullOrEmpty(foundFolder))
                UpdateDefaultLocation(foundFolder);
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelPrompt;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxFileLocation;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGetDownloadedFilesLocation));
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxFileLocation = new System.Windows.Forms.TextBox();
            this.tableLayoutPanelOuter.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = false;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.tableLayoutPanelOuter.SetColumnSpan(this.labelPrompt, 3);
            this.labelPrompt.Name = "labelPrompt";
            // 
            // tableLayoutPanelOuter
            // 
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.buttonBrowse, 2, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.textBoxFileLocation, 1, 1);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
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
            this.textBoxFileLocation.TextChanged += new System.EventHandler(this.textBoxFileLocation_TextChanged);
            this.textBoxFileLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFileLocation_KeyPress);
            // 
            // PageGetDownloadedFilesLocation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageGetDownloadedFilesLocation";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
