/*
 * Lets the user reset the drive's parameters to their defaults from inside the wizard. The parent
 * constructor stores the wizard and its port. OnLoad fills the RTF texts and calls Setup, which
 * shows either the reset panel or a message panel depending on whether the device is online and
 * whether it is in read-only mode. The defaults button writes 1 to parameter 41, then polls the
 * logic status for bit 128 for about ten seconds. On success it refreshes the other wizard pages
 * and sets the flag that GetAppliedChanges reports.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Collections;
using global::PF4StartupWizard.My.Resources;

namespace PF4StartupWizard
{
    public class PF4_ResetParameters_Page : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// True only after a confirmed reset; each new attempt clears it first, and
        /// GetAppliedChanges reads it.
        /// </summary>
        private bool m_bResetComplete = false;
        private IContainer components;
        protected RADrvWizardControls.TreeWizardForm myparent;
        private Button _defaultsButton;

        public PF4_ResetParameters_Page()
        {
            InitializeComponent();
        }

        public PF4_ResetParameters_Page(RADrvWizardControls.TreeWizardForm parent)
        {
            // SetParent runs before InitializeComponent, so the wizard and port are known before
            // any control exists.
            SetParent(ref parent);
            // The cast throws InvalidCastException if the parent is a TreeWizardForm of another
            // type.
            portNumber = ((PF4StartupWizard)parent).m_Port;
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected virtual Label titleLabel { get; set; }

        protected virtual Button defaultsButton
        {
            get { return _defaultsButton; }

            // Synchronized locks this instance during the swap. The handler is removed from the
            // old button before it is added to the new one, so a button never gets the click
            // handler twice. Removing works with a new delegate because delegates compare equal by
            // target and method.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var evnt = new EventHandler(defaultsButton_Click);

                var button = _defaultsButton;
                if (button != null) button.Click -= evnt;

                _defaultsButton = value;

                button = _defaultsButton;
                if (button != null) button.Click += evnt;
            }
        }

        protected virtual Label Label3 { get; set; }

        protected virtual Panel checkPanel { get; set; }

        protected virtual Label completedLabel { get; set; }

        protected virtual PictureBox completedPicture { get; set; }

        protected virtual Panel offlinePanel { get; set; }

        protected virtual Panel resetPanel { get; set; }

        protected virtual Label Label2 { get; set; }

        protected virtual RichTextBox descriptionLabel { get; set; }

        protected virtual RichTextBox explanationLabel { get; set; }

        protected virtual RichTextBox offlineLabel { get; set; }
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PF4_ResetParameters_Page));
            titleLabel = new Label();
            defaultsButton = new Button();
            Label3 = new Label();
            checkPanel = new Panel();
            completedLabel = new Label();
            completedPicture = new PictureBox();
            resetPanel = new Panel();
            descriptionLabel = new RichTextBox();
            explanationLabel = new RichTextBox();
            offlinePanel = new Panel();
            offlineLabel = new RichTextBox();
            Label2 = new Label();
            checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)completedPicture).BeginInit();
            resetPanel.SuspendLayout();
            offlinePanel.SuspendLayout();
            SuspendLayout();
            //titleLabel
            titleLabel.AccessibleDescription = null;
            titleLabel.AccessibleName = null;
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            //defaultsButton
            defaultsButton.AccessibleDescription = null;
            defaultsButton.AccessibleName = null;
            resources.ApplyResources(defaultsButton, "defaultsButton");
            defaultsButton.BackgroundImage = null;
            defaultsButton.Font = null;
            defaultsButton.Name = "defaultsButton";
            //Label3
            Label3.AccessibleDescription = null;
            Label3.AccessibleName = null;
            resources.ApplyResources(Label3, "Label3");
            Label3.Font = null;
            Label3.Name = "Label3";
            //checkPanel
            checkPanel.AccessibleDescription = null;
            checkPanel.AccessibleName = null;
            resources.ApplyResources(checkPanel, "checkPanel");
            checkPanel.BackgroundImage = null;
            checkPanel.Controls.Add(completedLabel);
            checkPanel.Controls.Add(completedPicture);
            checkPanel.Font = null;
            checkPanel.Name = "checkPanel";
            //completedLabel
            completedLabel.AccessibleDescription = null;
            completedLabel.AccessibleName = null;
            resources.ApplyResources(completedLabel, "completedLabel");
            completedLabel.Font = null;
            completedLabel.Name = "completedLabel";
            //completedPicture
            completedPicture.AccessibleDescription = null;
            completedPicture.AccessibleName = null;
            resources.ApplyResources(completedPicture, "completedPicture");
            completedPicture.BackgroundImage = null;
            completedPicture.Font = null;
            completedPicture.ImageLocation = null;
            completedPicture.Name = "completedPicture";
            completedPicture.TabStop = false;
            //resetPanel
            resetPanel.AccessibleDescription = null;
            resetPanel.AccessibleName = null;
            resources.ApplyResources(resetPanel, "resetPanel");
            resetPanel.BackgroundImage = null;
            resetPanel.Controls.Add(descriptionLabel);
            resetPanel.Controls.Add(explanationLabel);
            resetPanel.Controls.Add(defaultsButton);
            resetPanel.Controls.Add(checkPanel);
            resetPanel.Controls.Add(Label3);
            resetPanel.Font = null;
            resetPanel.Name = "resetPanel";
            //descriptionLabel
            descriptionLabel.AccessibleDescription = null;
            descriptionLabel.AccessibleName = null;
            resources.ApplyResources(descriptionLabel, "descriptionLabel");
            descriptionLabel.BackColor = SystemColors.Control;
            descriptionLabel.BackgroundImage = null;
            descriptionLabel.BorderStyle = BorderStyle.None;
            descriptionLabel.Font = null;
            descriptionLabel.Name = "descriptionLabel";
            descriptionLabel.ReadOnly = true;
            //explanationLabel
            explanationLabel.AccessibleDescription = null;
            explanationLabel.AccessibleName = null;
            resources.ApplyResources(explanationLabel, "explanationLabel");
            explanationLabel.BackColor = SystemColors.Control;
            explanationLabel.BackgroundImage = null;
            explanationLabel.BorderStyle = BorderStyle.None;
            explanationLabel.Font = null;
            explanationLabel.Name = "explanationLabel";
            explanationLabel.ReadOnly = true;
            //offlinePanel
            offlinePanel.AccessibleDescription = null;
            offlinePanel.AccessibleName = null;
            resources.ApplyResources(offlinePanel, "offlinePanel");
            offlinePanel.BackgroundImage = null;
            offlinePanel.Controls.Add(offlineLabel);
            offlinePanel.Controls.Add(Label2);
            offlinePanel.Font = null;
            offlinePanel.Name = "offlinePanel";
            //offlineLabel
            offlineLabel.AccessibleDescription = null;
            offlineLabel.AccessibleName = null;
            resources.ApplyResources(offlineLabel, "offlineLabel");
            offlineLabel.BackColor = SystemColors.Control;
            offlineLabel.BackgroundImage = null;
            offlineLabel.BorderStyle = BorderStyle.None;
            offlineLabel.Font = null;
            offlineLabel.Name = "offlineLabel";
            offlineLabel.ReadOnly = true;
            //Label2
            Label2.AccessibleDescription = null;
            Label2.AccessibleName = null;
            resources.ApplyResources(Label2, "Label2");
            Label2.Font = null;
            Label2.Name = "Label2";
            //PF4_ResetParameters_Page
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            BackgroundImage = null;
            Controls.Add(titleLabel);
            Controls.Add(resetPanel);
            Controls.Add(offlinePanel);
            Font = null;
            Name = "PF4_ResetParameters_Page";
            checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)completedPicture).EndInit();
            resetPanel.ResumeLayout(false);
            offlinePanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        //Form overrides OnLoad to run page setup
        protected override void OnLoad(EventArgs e)
        {
            // In the designer no device is present, so only the base load runs.
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            OnLoadAddition();
            descriptionLabel.Rtf = PF4_ResetParameters_Page2.ResetDescription;
            explanationLabel.Rtf = PF4_ResetParameters_Page2.ResetExplanation;
            // Cleared after the RTF texts are assigned, so loading itself leaves the page
            // unmodified.
            Dirty = false;
            base.OnLoad(e);
            Setup();
        }
        public override ArrayList GetAppliedChanges()
        {
            ArrayList applied = new ArrayList();
            // With no completed reset the list stays empty.
            if (m_bResetComplete)
                applied.Add(PF4_ResetParameters_Page2.ParametersReset);
            return applied;
        }

        //Ensures access to the containing TreeWizard
        public void SetParent(ref RADrvWizardControls.TreeWizardForm mywizard)
        {
            if (!DesignMode)
            {
                myparent = mywizard;
                portNumber = ((PF4StartupWizard)mywizard).m_Port;
            }
        }

        //Place page-specific initializations in this routine
        public virtual void OnLoadAddition()
        {
        }


        //Defaults button
        protected void defaultsButton_Click(object sender, EventArgs e)
        {
            //Prompt the user to confirm the actual parameter reset
            if (Interaction.MsgBox(PF4_ResetParameters_Page2.ResetParametersQuestion, MsgBoxStyle.YesNo,PF4_ResetParameters_Page2.ResetParametersTitle) == MsgBoxResult.Yes)
            {
                //Request the reset to defaults through parameter 41
                completedPicture.Visible = false;
                m_bResetComplete = false;
                DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                int Value;
                DeviceAccessObj.GetParameterValue(portNumber, 41, out Value);
                // The code treats a return of 0 as an accepted write; any other value shows
                // ErrorOnReset and leaves the status text empty.
                if (DeviceAccessObj.SetParameterValue(portNumber, 41, 1) == 0)
                {
                    //Wait until the drive status reports the reset
                    Cursor.Current = Cursors.WaitCursor;
                    int i = 0;
                    int Status1;
                    int Feedback;
                    // Mask for bit 7 of the status word.
                    const int FeedBack1 = 128;
                    DeviceAccessObj.GetLogicStatusAndFeedBack(portNumber, out Status1, out Feedback);
                    // Each pass reads the status, increments i and sleeps one second. If the bit
                    // shows on the third pass, i is 3 and the loop ends. If it never shows, the
                    // loop exits with i at 11 after about eleven seconds, and the overrun branch
                    // runs. The sleep blocks the UI thread while the wait cursor is shown.
                    while (!((Status1 & FeedBack1) == FeedBack1) & i <= 10)
                    {
                        DeviceAccessObj.GetLogicStatusAndFeedBack(portNumber, out Status1, out Feedback);
                        i += 1;
                        System.Threading.Thread.Sleep(1000);
                    }

                    //Check the i variable for an overrun
                    if (i <= 10)
                    {
                        DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                        // The parameters have changed on the device, so the other pages are
                        // refreshed to show them.
                        myparent.RefreshPages();
                        Cursor.Current = Cursors.Default;
                        completedLabel.Text = PF4_ResetParameters_Page2.StatusResetYes;
                        completedPicture.Visible = true;
                        // Set last, so GetAppliedChanges reports the reset only when this branch
                        // has finished.
                        m_bResetComplete = true;
                    }
                    else
                    {
                        // The wait cursor is restored before the message box opens.
                        Cursor.Current = Cursors.Default;
                        Interaction.MsgBox(PF4_ResetParameters_Page2.CannotReset, MsgBoxStyle.OkOnly, null);
                        completedLabel.Text = "";
                    }
                }
                else
                {
                    // No wait cursor was set on this path, so none is restored.
                    Interaction.MsgBox(PF4_ResetParameters_Page2.ErrorOnReset, MsgBoxStyle.OkOnly);
                    completedLabel.Text = "";
                }
            }
        }

        //Restore the screen after offline and read only actions
        protected void Setup()
        {
            bool Online;
            DeviceAccessObj.IsDeviceOnline(out Online);
            bool ReadOnly = DeviceAccessObj.ReadOnlyMode;

            // An online, writable device gets the reset panel. An offline, writable one gets the
            // offline text. In read-only mode the read-only text is shown whether the device is
            // online or not.
            if (Online & !ReadOnly)
            {
                offlinePanel.Visible = false;
                resetPanel.Visible = true;
            }
            else if (!ReadOnly)
            {
                offlineLabel.Rtf = PF4_ResetParameters_Page2.OfflineLabel;
                offlinePanel.Visible = true;
                resetPanel.Visible = false;
            }
            else
            {
                offlineLabel.Rtf = PF4_ResetParameters_Page2.ReadOnlyLabel;
                offlinePanel.Visible = true;
                resetPanel.Visible = false;
            }
        }
    }
}
