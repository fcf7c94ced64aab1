/*
 * Shows the pending changes collected by the wizard pages before this one and, when the device is
 * online, lets the user unlock or lock the device with a password, apply the changes, and start
 * password recovery. OnPageShow picks the offline or online tab, fills that tab's text box, and
 * starts polling parameters 5 and 70 every 250 ms. m_AcqUpdate_ParametersUpdate turns each poll
 * result into the lock image, the enabled buttons and the fault labels. It also keeps m_bLocked
 * current, which ApplyButton_Click checks. OnPageUnshow disposes the poller, so it depends on
 * OnPageShow having run first.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace MSR57SafetyStartupWizard
{
    public class MSR57_Pending_Changes_Page : WizardPage
    {
        /// <summary>
        /// Parameter numbers read and written on the device at portNumber. For lock state, a value
        /// of 0 means unlocked and any other value means locked; Unlock writes 0 and Lock writes 1.
        /// </summary>
        private const int Param_LockState = 5;
        /// <summary>
        /// A value above 0 makes the fault labels visible, showing the parameter's engineering
        /// text.
        /// </summary>
        private const int Param_FaultConfig = 70;
        /// <summary>
        /// The password text is written here before the lock state is changed. The lock-state
        /// write's return code is what decides the wrong-password message.
        /// </summary>
        private const int Param_Password = 1;
        /// <summary>
        /// ApplyButton_Click writes 0 after the program-mode prompt and 1 after the run-mode
        /// prompt.
        /// </summary>
        private const int Param_OperatingMode = 6;

        private IContainer components;
        private Button _UnlockButton;
        private Button _ForgotPasswordButton;
        private Button _LockButton;
        private Button _ApplyButton;
        private AcquisitionUpdate _m_AcqUpdate;
        /// <summary>
        /// Starts as true, so Apply does nothing until a poll reports lock state 0.
        /// </summary>
        private bool m_bLocked;

        public MSR57_Pending_Changes_Page()
        {
            m_bLocked = true;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        internal virtual TabControl PageTabs { get; set; }
        internal virtual TabPage OfflineTabControl { get; set; }
        internal virtual Label Label2 { get; set; }
        internal virtual TabPage OnlineTabControl { get; set; }
        internal virtual TextBox pendingChangesTextBox { get; set; }
        internal virtual Label Label4 { get; set; }
        internal virtual TextBox pendingChangesTextBox2 { get; set; }
        internal virtual Label Label3 { get; set; }
        internal virtual Label passwordLabel { get; set; }
        internal virtual MaskedTextBox passwordTextBox { get; set; }
        internal virtual Label Label1 { get; set; }

        internal virtual Button UnlockButton
        {
            get
            {
                return this._UnlockButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The new delegate equals the one attached earlier because both have the same
                // target and method. That lets -= detach the old button's handler before the new
                // button gets wired.
                EventHandler handler = new EventHandler(this.UnlockButton_Click);
                if (this._UnlockButton != null)
                {
                    this._UnlockButton.Click -= handler;
                }
                this._UnlockButton = value;
                if (this._UnlockButton != null)
                {
                    this._UnlockButton.Click += handler;
                }
            }
        }

        internal virtual Button ForgotPasswordButton
        {
            get
            {
                return this._ForgotPasswordButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.ForgotPasswordButton_Click);
                if (this._ForgotPasswordButton != null)
                {
                    this._ForgotPasswordButton.Click -= handler;
                }
                this._ForgotPasswordButton = value;
                if (this._ForgotPasswordButton != null)
                {
                    this._ForgotPasswordButton.Click += handler;
                }
            }
        }

        internal virtual Button LockButton
        {
            get
            {
                return this._LockButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.LockButton_Click);
                if (this._LockButton != null)
                {
                    this._LockButton.Click -= handler;
                }
                this._LockButton = value;
                if (this._LockButton != null)
                {
                    this._LockButton.Click += handler;
                }
            }
        }

        internal virtual Button ApplyButton
        {
            get
            {
                return this._ApplyButton;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(this.ApplyButton_Click);
                if (this._ApplyButton != null)
                {
                    this._ApplyButton.Click -= handler;
                }
                this._ApplyButton = value;
                if (this._ApplyButton != null)
                {
                    this._ApplyButton.Click += handler;
                }
            }
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MSR57_Pending_Changes_Page));
            this.Label1 = new Label();
            this.PageTabs = new TabControl();
            this.OfflineTabControl = new TabPage();
            this.pendingChangesTextBox = new TextBox();
            this.Label2 = new Label();
            this.OnlineTabControl = new TabPage();
            this.FaultInfo70Label = new Label();
            this.FaultInfoLabel = new Label();
            this.LockPictureBox = new PictureBox();
            this.LockButton = new Button();
            this.ApplyButton = new Button();
            this.ForgotPasswordButton = new Button();
            this.passwordLabel = new Label();
            this.passwordTextBox = new MaskedTextBox();
            this.UnlockButton = new Button();
            this.Label4 = new Label();
            this.pendingChangesTextBox2 = new TextBox();
            this.Label3 = new Label();
            this.PageTabs.SuspendLayout();
            this.OfflineTabControl.SuspendLayout();
            this.OnlineTabControl.SuspendLayout();
            ((ISupportInitialize)(this.LockPictureBox)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            resources.ApplyResources(this.PageTabs, "PageTabs");
            this.PageTabs.BackgroundImage = null;
            this.PageTabs.Controls.Add(this.OfflineTabControl);
            this.PageTabs.Controls.Add(this.OnlineTabControl);
            this.PageTabs.Font = null;
            this.PageTabs.Name = "PageTabs";
            this.PageTabs.SelectedIndex = 0;
            this.PageTabs.SizeMode = TabSizeMode.Fixed;
            resources.ApplyResources(this.OfflineTabControl, "OfflineTabControl");
            this.OfflineTabControl.BackgroundImage = null;
            this.OfflineTabControl.Controls.Add(this.pendingChangesTextBox);
            this.OfflineTabControl.Controls.Add(this.Label2);
            this.OfflineTabControl.Font = null;
            this.OfflineTabControl.Name = "OfflineTabControl";
            this.OfflineTabControl.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.pendingChangesTextBox, "pendingChangesTextBox");
            this.pendingChangesTextBox.BackColor = SystemColors.Control;
            this.pendingChangesTextBox.BackgroundImage = null;
            this.pendingChangesTextBox.Font = null;
            this.pendingChangesTextBox.Name = "pendingChangesTextBox";
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            resources.ApplyResources(this.OnlineTabControl, "OnlineTabControl");
            this.OnlineTabControl.BackgroundImage = null;
            this.OnlineTabControl.Controls.Add(this.FaultInfo70Label);
            this.OnlineTabControl.Controls.Add(this.FaultInfoLabel);
            this.OnlineTabControl.Controls.Add(this.LockPictureBox);
            this.OnlineTabControl.Controls.Add(this.LockButton);
            this.OnlineTabControl.Controls.Add(this.ApplyButton);
            this.OnlineTabControl.Controls.Add(this.ForgotPasswordButton);
            this.OnlineTabControl.Controls.Add(this.passwordLabel);
            this.OnlineTabControl.Controls.Add(this.passwordTextBox);
            this.OnlineTabControl.Controls.Add(this.UnlockButton);
            this.OnlineTabControl.Controls.Add(this.Label4);
            this.OnlineTabControl.Controls.Add(this.pendingChangesTextBox2);
            this.OnlineTabControl.Controls.Add(this.Label3);
            this.OnlineTabControl.Font = null;
            this.OnlineTabControl.Name = "OnlineTabControl";
            this.OnlineTabControl.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.FaultInfo70Label, "FaultInfo70Label");
            this.FaultInfo70Label.Name = "FaultInfo70Label";
            resources.ApplyResources(this.FaultInfoLabel, "FaultInfoLabel");
            this.FaultInfoLabel.Font = null;
            this.FaultInfoLabel.Name = "FaultInfoLabel";
            resources.ApplyResources(this.LockPictureBox, "LockPictureBox");
            this.LockPictureBox.BackgroundImage = null;
            this.LockPictureBox.Font = null;
            this.LockPictureBox.Image = My.Resources.MSR57_Pending_Changes_Page2.Unlocked;
            this.LockPictureBox.ImageLocation = null;
            this.LockPictureBox.Name = "LockPictureBox";
            this.LockPictureBox.TabStop = false;
            resources.ApplyResources(this.LockButton, "LockButton");
            this.LockButton.BackgroundImage = null;
            this.LockButton.Font = null;
            this.LockButton.Name = "LockButton";
            this.LockButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.ApplyButton, "ApplyButton");
            this.ApplyButton.BackgroundImage = null;
            this.ApplyButton.Font = null;
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.ForgotPasswordButton, "ForgotPasswordButton");
            this.ForgotPasswordButton.BackgroundImage = null;
            this.ForgotPasswordButton.Font = null;
            this.ForgotPasswordButton.Name = "ForgotPasswordButton";
            this.ForgotPasswordButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Font = null;
            this.passwordLabel.Name = "passwordLabel";
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.BackgroundImage = null;
            this.passwordTextBox.Font = null;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            resources.ApplyResources(this.UnlockButton, "UnlockButton");
            this.UnlockButton.BackgroundImage = null;
            this.UnlockButton.Font = null;
            this.UnlockButton.Name = "UnlockButton";
            this.UnlockButton.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Font = null;
            this.Label4.Name = "Label4";
            resources.ApplyResources(this.pendingChangesTextBox2, "pendingChangesTextBox2");
            this.pendingChangesTextBox2.BackColor = SystemColors.Control;
            this.pendingChangesTextBox2.BackgroundImage = null;
            this.pendingChangesTextBox2.Font = null;
            this.pendingChangesTextBox2.Name = "pendingChangesTextBox2";
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Font = null;
            this.Label3.Name = "Label3";
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.PageTabs);
            this.Controls.Add(this.Label1);
            this.Font = null;
            this.Name = "MSR57_Pending_Changes_Page";
            this.PageTabs.ResumeLayout(false);
            this.OfflineTabControl.ResumeLayout(false);
            this.OfflineTabControl.PerformLayout();
            this.OnlineTabControl.ResumeLayout(false);
            this.OnlineTabControl.PerformLayout();
            ((ISupportInitialize)(this.LockPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        internal virtual PictureBox LockPictureBox { get; set; }
        internal virtual Label FaultInfoLabel { get; set; }
        internal virtual Label FaultInfo70Label { get; set; }
        /// <summary>
        /// Replacing the poller detaches ParametersUpdate and CommLost from the old instance and
        /// attaches them to the new one. An old poller that is replaced therefore no longer drives
        /// this page.
        /// </summary>
        private AcquisitionUpdate m_AcqUpdate
        {
            get
            {
                return this._m_AcqUpdate;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                Parameters_ValIDEventHandler handler = new Parameters_ValIDEventHandler(this.m_AcqUpdate_ParametersUpdate);
                CommLostEventHandler handler2 = new CommLostEventHandler(this.commLostEventHandler);
                AcquisitionUpdate updateProp = this._m_AcqUpdate;
                if (updateProp != null)
                {
                    updateProp.ParametersUpdate -= handler;
                    updateProp.CommLost -= handler2;
                }
                this._m_AcqUpdate = value;
                updateProp = this._m_AcqUpdate;
                if (updateProp != null)
                {
                    updateProp.ParametersUpdate += handler;
                    updateProp.CommLost += handler2;
                }
            }
        }

        /// <summary>
        /// Assumes OnPageShow has assigned m_AcqUpdate. The field is not cleared after disposal;
        /// the next OnPageShow replaces it.
        /// </summary>
        public override void OnPageUnshow()
        {
            m_AcqUpdate.Dispose();
        }

        public override void OnPageShow()
        {
            base.OnPageShow();
            if (!base.DesignMode)
            {
                // With SizeMode set to Fixed in InitializeComponent, a one-pixel item height hides
                // the tab headers. The user cannot switch tabs; the page selects the tab from the
                // online state.
                this.PageTabs.ItemSize = new Size(0, 1);
            }
            // The online result decides which tab is shown and which text box receives the
            // pending-changes text. The poller below is started either way.
            bool retOnline = false;
            base.DeviceAccessObj.IsDeviceOnline(out retOnline);
            if (retOnline)
            {
                this.PageTabs.SelectTab(this.OnlineTabControl);
                // Called after base.OnPageShow because GetPendingChangesString returns the
                // no-changes text unless this page is already current and visible.
                this.pendingChangesTextBox2.Text = this.GetPendingChangesString();
            }
            else
            {
                this.PageTabs.SelectTab(this.OfflineTabControl);
                this.pendingChangesTextBox.Text = this.GetPendingChangesString();
            }
            this.m_AcqUpdate = (AcquisitionUpdate)base.DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(this.commLostEventHandler));
            List<ParameterID> Parameters = new List<ParameterID>();
            // Both parameters are asked for as real parameters on the port this page is bound to.
            ParameterID LockParameterID = new ParameterID((ushort)portNumber, Param_LockState, ParameterType.RealParameter);
            ParameterID Fault70ParameterID = new ParameterID((ushort)portNumber, Param_FaultConfig, ParameterType.RealParameter);
            Parameters.Add(LockParameterID);
            Parameters.Add(Fault70ParameterID);
            this.m_AcqUpdate.Parameters.AddUpdate(Parameters);
            this.m_AcqUpdate.ParametersUpdate += new Parameters_ValIDEventHandler(this.m_AcqUpdate_ParametersUpdate);
            // Polls every 250 ms. Each round raises ParametersUpdate with the values for the
            // requested parameter IDs.
            this.m_AcqUpdate.Parameters.StartUpdates(250, UpdatePriority.UpdateAllAtRate);
        }

        /// <summary>
        /// Handles each value in the batch by parameter number, so lock state and fault info are
        /// processed independently in whatever order they arrive.
        /// </summary>
        public void m_AcqUpdate_ParametersUpdate(object sender, Parameters_ValIDEventArgs e)
        {
            foreach (ParameterValue_ID Param in e.ParameterInfo)
            {
                int lockVal;
                if (Param.ParameterID.Number == Param_LockState)
                {
                    // The lock value is read again from the device rather than taken from the
                    // event, and any nonzero result counts as locked.
                    base.DeviceAccessObj.GetParameterValue((ushort)portNumber, Param_LockState, out lockVal);

                    if (lockVal == 0)
                        this.m_bLocked = false;
                    else
                        this.m_bLocked = true;

                    // Locked enables only Unlock; unlocked enables Lock and Apply. This button
                    // state and m_bLocked change together on every lock-state update.
                    if (this.m_bLocked)
                    {
                        this.LockPictureBox.Image = My.Resources.MSR57_Pending_Changes_Page2.Locked;
                        this.LockButton.Enabled = false;
                        this.UnlockButton.Enabled = true;
                        this.ApplyButton.Enabled = false;
                    }
                    else
                    {
                        this.LockPictureBox.Image = My.Resources.MSR57_Pending_Changes_Page2.Unlocked;
                        this.LockButton.Enabled = true;
                        this.UnlockButton.Enabled = false;
                        this.ApplyButton.Enabled = true;
                    }
                }

                if (Param.ParameterID.Number == Param_FaultConfig)
                {
                    // InternalValue decides visibility, while the label shows EngineeringValue. A
                    // value of 0 or below hides both labels and clears the text.
                    if (Param.InternalValue > 0)
                    {
                        this.FaultInfoLabel.Visible = true;
                        this.FaultInfo70Label.Visible = true;
                        this.FaultInfo70Label.Text = Param.EngineeringValue;
                    }
                    else
                    {
                        this.FaultInfoLabel.Visible = false;
                        this.FaultInfo70Label.Visible = false;
                        this.FaultInfo70Label.Text = "";
                    }
                }
            }
        }

        public void commLostEventHandler(object sender, CommLostEventArgs e)
        {
        }

        /// <summary>
        /// Returns one line per pending change from the pages before this one, each followed by
        /// Environment.NewLine. For example, changes "A" and "B" give "A", newline, "B", newline.
        /// The NoPendingChanges resource is returned instead when the page is not loaded, not
        /// current or not visible, when the wizard is missing, or when the list is null or empty.
        /// </summary>
        private string GetPendingChangesString()
        {
            ArrayList pendingChanges;
            string retValue;
            if (base.WizardPageLoaded && !Information.IsNothing(base.Wizard) && (base.Wizard.CurrentPage == this) && base.Visible)
            {
                StringBuilder sb = new StringBuilder();
                pendingChanges = base.Wizard.GetPendingChangesPriorToPage(this, false);
                if (!Information.IsNothing(pendingChanges))
                {
                    foreach (object pendingChange in pendingChanges)
                    {
                        string pendingChangeString = Conversions.ToString(pendingChange);
                        // Each item is turned into text with the Visual Basic conversion rules
                        // before it is appended.
                        sb.AppendFormat("{0}" + Environment.NewLine, pendingChangeString);
                    }
                    if (sb.Length > 0)
                    {
                        retValue = sb.ToString();
                    }
                    else
                    {
                        retValue = My.Resources.MSR57_Pending_Changes_Page2.NoPendingChanges;
                    }
                }
                else
                {
                    retValue = My.Resources.MSR57_Pending_Changes_Page2.NoPendingChanges;
                }
            }
            else
            {
                retValue = My.Resources.MSR57_Pending_Changes_Page2.NoPendingChanges;
            }
            return retValue;
        }

        /// <summary>
        /// The password is written only if the wizard accepts it as legal for parameter 1. The
        /// unlock write is attempted either way, so an illegal entry leaves the device checking
        /// whatever password it already holds.
        /// </summary>
        private void UnlockButton_Click(object sender, EventArgs e)
        {
            if (((RADrvAPIForm)base.Wizard).IsParameterStringLegal(passwordTextBox.Text, Param_Password, portNumber))
                base.Wizard.WriteStringValueToParameter(passwordTextBox.Text, Param_Password, portNumber, false);

            // Set lock parameter to unlock the device
            if (base.DeviceAccessObj.SetParameterValue((ushort)portNumber, Param_LockState, 0) != 0)
                MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.WrongPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
        }

        /// <summary>
        /// Unlike Unlock, an illegal password stops here: nothing is written and the
        /// IllegalValuePassword message is shown.
        /// </summary>
        private void LockButton_Click(object sender, EventArgs e)
        {
            // Check for a legal password
            if (((RADrvAPIForm)base.Wizard).IsParameterStringLegal(passwordTextBox.Text, Param_Password, portNumber))
            {
                base.Wizard.WriteStringValueToParameter(passwordTextBox.Text, Param_Password, portNumber, false);

                // Set lock parameter to lock the device
                if (base.DeviceAccessObj.SetParameterValue((ushort)portNumber, Param_LockState, 1) != 0)
                    MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.WrongPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
            }
            else
                MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.IllegalValuePassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
        }

        /// <summary>
        /// Gathers a challenge code and a serial number and hands both to the recovery dialog. When
        /// offline, or when any device request fails, the serial stays as the UnknownSerialNumber
        /// text.
        /// </summary>
        private void ForgotPasswordButton_Click(object sender, EventArgs e)
        {
            const int Param_ID = 18;

            // Parameter 18 is refreshed before its cached value is read. The value is written as
            // uppercase hex behind "000", so 0x1A2B becomes "0001A2B".
            string challengePass = String.Format("000{0:X}", ((RADrvAPIForm)base.Wizard).RefreshAndGetCachedParameter(portNumber, Param_ID).pi.nValue);

            bool online = false;
            base.DeviceAccessObj.IsDeviceOnline(out online);

            string serialnumber = My.Resources.MSR57_Pending_Changes_Page2.UnknownSerialNumber;
            byte[] serialBytes;
            int retBytes;
    
            if (online)
            {
                // The reply buffer holds 129 bytes. The first request's reply fills it, and the
                // second request reuses the same buffer.
                serialBytes = new byte[129];
                retBytes = 0;

                int result = base.DeviceAccessObj.SendGeneric((ushort)portNumber, 0, 1, 0, 14, ref serialBytes, ref retBytes);

                if (result != 0)
                {
                    serialnumber = My.Resources.MSR57_Pending_Changes_Page2.UnknownSerialNumber;
                }
                else
                {
                    // Bytes 0 to 7 of the first reply are read as one UInt64 in the machine's byte
                    // order, whatever retBytes says about the reply length.
                    UInt64 flags = BitConverter.ToUInt64(serialBytes, 0);

                    // The second request runs only when this single flag bit is set. Otherwise the
                    // serial stays as the UnknownSerialNumber text even though the device is
                    // online.
                    if ((flags & 0x200000000000000UL) != 0)
                    {
                        retBytes = 0;
                        result = base.DeviceAccessObj.SendGeneric((ushort)portNumber, 0, 1, 0, 18, ref serialBytes, ref retBytes);

                        if (result != 0)
                        {
                            serialnumber = My.Resources.MSR57_Pending_Changes_Page2.UnknownSerialNumber;
                        }
                        else
                        {
                            // Only the retBytes bytes of the second reply are hex-encoded, so
                            // stale bytes from the first reply stay out of the serial string.
                            serialnumber = BitConverter.ToString(serialBytes, 0, retBytes);
                            // BitConverter joins the bytes with dashes, and removing them gives a
                            // continuous hex string: bytes 0x0A and 0xFF give "0A-FF", then
                            // "0AFF".
                            serialnumber = serialnumber.Replace("-", "");
                        }
                    }
                }
            }

            MSR57_Pending_Changes_Page page = this;
            // The page is passed by reference to the dialog, and ShowDialog blocks until the
            // dialog closes.
            MSR57_Forgot_Password dlg = new MSR57_Forgot_Password(serialnumber, challengePass, ref page);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Takes the vendor password as hex text and stores it on the device in decimal. After that
        /// it sets parameter 17 to 2. Each step runs only if the previous one returned 0, and every
        /// failure shows the same InvalidVendorPassword message.
        /// </summary>
        public void SetVendorPassword(string sVendorPassword)
        {
            const int Param_VendorPassword = 19;
            const int Param_Reset = 17;

            try
            {
                // Parses base 16 into a signed 32-bit value: "1F" becomes "31", and "FFFFFFFF"
                // becomes "-1". Text that is not hex, or longer than eight hex digits, throws and
                // lands in the catch block.
                sVendorPassword = Convert.ToString(Convert.ToInt32(sVendorPassword, 16));

                if (((RADrvAPIForm)base.Wizard).IsParameterStringLegal(sVendorPassword, Param_VendorPassword, portNumber))
                {
                    if (base.DeviceAccessObj.SetParameterEngineerValueString((ushort)portNumber, Param_VendorPassword, sVendorPassword) == 0)
                    {
                        if (base.DeviceAccessObj.SetParameterValue((ushort)portNumber, Param_Reset, 2) == 0)
                        {
                            MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.PasswordReset, My.Resources.MSR57_Pending_Changes_Page2.PasswordResetTitle);
                        }
                        else
                        {
                            MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.InvalidVendorPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
                        }
                    }
                    else
                    {
                        MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.InvalidVendorPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
                    }
                }
                else
                {
                    MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.InvalidVendorPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
                }
            }
            catch (Exception ex)
            {
                // Keeps the Visual Basic error state in step with the caught exception, then
                // clears it once the message has been shown.
                ProjectData.SetProjectError(ex);
                MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.InvalidVendorPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Does nothing while the last poll reported the device as locked. Otherwise it may switch
        /// to operating mode 0, then applies the changes, refreshes the list, and may switch to
        /// mode 1.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            if (!this.m_bLocked)
            {
                int currentOpMode = 1;
                base.DeviceAccessObj.GetParameterValue((ushort)portNumber, Param_OperatingMode, out currentOpMode);

                // check to see if we need to change to program mode
                if (currentOpMode != 0)
                {
                    if (MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.ProgramModePrompt, My.Resources.MSR57_Pending_Changes_Page2.ChangingModesTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                        return;

                    if (base.DeviceAccessObj.SetParameterValue((ushort)portNumber, Param_OperatingMode, 0) != 0)
                        MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.WrongPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
                }
                // download
                if (this.Wizard.ApplyChanges(true).HasMajorErrors)
                    MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.ErrorWhileApplying, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);

                // The list is rebuilt after the apply, so changes that were applied no longer
                // appear.
                pendingChangesTextBox2.Text = GetPendingChangesString();

                // Any answer other than No writes mode 1. A failed write shows the same message as
                // a wrong password.
                if (MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.RunModePrompt, My.Resources.MSR57_Pending_Changes_Page2.ChangingModesTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
                {
                    if (base.DeviceAccessObj.SetParameterValue((ushort)portNumber, Param_OperatingMode, 1) != 0)
                        MessageBox.Show(My.Resources.MSR57_Pending_Changes_Page2.WrongPassword, My.Resources.MSR57_Pending_Changes_Page2.ErrorTitle);
                }
            }
        }
    }
}
