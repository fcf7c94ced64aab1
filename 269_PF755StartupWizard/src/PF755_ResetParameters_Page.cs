/*
 * A wizard page that edits two drive parameters, 305 and 306, through drop-down lists and can
 * reset the connected device's parameters. OnLoad fills both lists from the cached parameter
 * ranges, sets tooltips and selects the default reset type. It then calls Setup, which shows the
 * reset panel only when the device is online and writable. The wizard reads and writes the two
 * values through IsPageLegal, ApplyChanges, InitializePageParameters and GetAppliedChanges. The
 * reset button runs its own sequence: confirm, clear faults, write both values, send the reset
 * request, poll for completion, then raise the access level and refresh every wizard page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;

namespace PF755_StartupWizard
{
    /// <summary>
    /// Every member that reads or writes 305 or 306 treats the list's SelectedIndex as the
    /// parameter's internal value. The order in which OnLoad fills the lists must therefore keep
    /// each item's index equal to its value.
    /// </summary>
    public class PF755_ResetParameters_Page : WizardPage
    {
        
        protected Panel resetPanel;
        protected RichTextBox explanationLabel;
        protected RichTextBox descriptionLabel;
        protected Label voltageclassLabel;
        protected Button defaultsButton;
        protected ComboBox voltageclassComboBox;
        protected Panel checkPanel;
        protected Label completedLabel;
        protected PictureBox completedPicture;
        protected Label Label3;
        protected Panel offlinePanel;
        protected RichTextBox offlineLabel;
        protected Label Label2;
        protected Label titleLabel;
        protected TreeWizardForm myparent;
        /// <summary>
        /// Set to true only after a reset request succeeded and the device reported completion.
        /// GetAppliedChanges reads it to add the reset line to the summary.
        /// </summary>
        protected bool m_bResetComplete = false;
        private System.ComponentModel.IContainer components = null;

        protected Label label1;
        protected ComboBox DutyRatingComboBox;
        private RadioButton ResetTypeHostAllRadio;
        private RadioButton ResetTypeHostMostRadio;
        private RadioButton ResetTypeHostAndPortsMostRadio;

        /// <summary>
        /// Reset kind sent as the single request byte. It is -1 until a radio handler sets it to 3,
        /// 4 or 5; OnLoad checks the host-and-ports radio, which makes it 5.
        /// </summary>
        protected int m_nResetType = -1;
        /// <summary>
        /// A copy of m_nResetType taken when a reset succeeds, so choosing another radio afterwards
        /// does not change the summary line.
        /// </summary>
        protected int m_nResetCompletedType = -1;

        public PF755_ResetParameters_Page()
        {
            InitializeComponent();
        }
        /// <summary>
        /// myparent is stored only outside the designer. defaultsButton_Click calls
        /// myparent.RefreshPages, so a page built with the parameterless constructor has no parent
        /// to refresh.
        /// </summary>
        public PF755_ResetParameters_Page(TreeWizardForm mywizard)
        {
            InitializeComponent();
            if (!this.DesignMode)
            {
                myparent = mywizard;
            }
        }

        protected override void OnLoad(EventArgs e) 
        {
            // The designer has no wizard to cast, so return before anything touches Wizard.
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            // Load in static info
            descriptionLabel.Rtf = My.Resources.PF755_ResetParameters_Page2.ResetDescription;
            explanationLabel.Rtf = My.Resources.PF755_ResetParameters_Page2.ResetExplanation;

            // Get Parameters
            CachedParameter cp_VoltageClass
                = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 305);
            CachedParameter cp_DutyRating
                = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 306);

            string strLabel = "";
            // Each internal value from min to max inclusive whose text conversion returns 0 is
            // appended, and the value equal to the current one becomes selected. For example, min
            // 0, max 3 and current 2 give four items with index 2 selected, provided all four
            // convert.
            for (int i = cp_VoltageClass.pi.nMinValue; i <= cp_VoltageClass.pi.nMaxValue; i++)
            {
                if (((RADrvAPIForm)Wizard).DeviceAccessObj.ConvertParameterInternalValueToEngineer(0, 305, i, out strLabel) == 0)
                {
                    voltageclassComboBox.Items.Add(strLabel);
                    
                    if (i == cp_VoltageClass.pi.nValue)
                        voltageclassComboBox.SelectedIndex = voltageclassComboBox.Items.Count - 1;
                }
            }

            for (int i = cp_DutyRating.pi.nMinValue; i <= cp_DutyRating.pi.nMaxValue; i++)
            {
                if (((RADrvAPIForm)Wizard).DeviceAccessObj.ConvertParameterInternalValueToEngineer(0, 306, i, out strLabel) == 0)
                {
                    DutyRatingComboBox.Items.Add(strLabel);

                    if (i == cp_DutyRating.pi.nValue)
                        DutyRatingComboBox.SelectedIndex = DutyRatingComboBox.Items.Count - 1;
                }
            }

            // Tooltips
            string strToolTip;

            // Each tooltip is attached to both the label and its list, so hovering over either one
            // shows the same text.
            strToolTip = GetToolTipText(cp_VoltageClass.ParameterID);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.voltageclassLabel, strToolTip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.voltageclassComboBox, strToolTip);

            strToolTip = GetToolTipText(cp_DutyRating.ParameterID);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.label1, strToolTip);
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.DutyRatingComboBox, strToolTip);

            // Cleared after the lists are filled, because setting SelectedIndex above can raise
            // the change handlers that mark the page dirty.
            Dirty = false;
            base.OnLoad(e);

            // Done after base.OnLoad. Checking this radio raises its CheckedChanged handler, which
            // sets m_nResetType to 5, so a reset type exists before the button can be pressed.
            ResetTypeHostAndPortsMostRadio.Checked = true;

            Setup();
        }

        /// <summary>
        /// Builds text such as "[P305 - name]" from the cached parameter name. If the lookup throws
        /// or the name is empty, the result is only "[P305]".
        /// </summary>
        private string GetToolTipText(ParameterID parameterID)
        {
            string parameterName = string.Empty;
            try { parameterName = ((RADrvAPIForm)Wizard).GetCachedParameter(parameterID.Port, parameterID.Number).pi.strName; }
            catch { }

            return "[P" + parameterID.Number + (parameterName != string.Empty ? " - " + parameterName : "") + "]";
        }

        /// <summary>
        /// Returns false until the page has loaded. Both checks always run, and either one can make
        /// the result false.
        /// </summary>
        public override bool IsPageLegal()
        {
            if (!WizardPageLoaded)
                return false;

            bool returnVal = true;

            // Voltage Class (0)
            if (!((RADrvAPIForm)Wizard).IsParameterInternalValueLegal(voltageclassComboBox.SelectedIndex, 305, portNumber))
                returnVal = false;

            // Duty Rating (1)
            if (!((RADrvAPIForm)Wizard).IsParameterInternalValueLegal(DutyRatingComboBox.SelectedIndex, 306, portNumber))
                returnVal = false;

            return returnVal;
        }

        /// <summary>
        /// An unloaded page returns an empty result. Base changes are written first, and major
        /// errors stop the sequence before either parameter is written. Otherwise both write
        /// results are combined into one.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            if (!WizardPageLoaded)
                return new WriteResult();

            WriteResult retVal = base.ApplyChanges();
            if (retVal.HasMajorErrors)
                return retVal;

            retVal += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(
                (Int32)voltageclassComboBox.SelectedIndex, 305, portNumber, false);

            retVal += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(
                (Int32)DutyRatingComboBox.SelectedIndex, 306, portNumber, false);

            return retVal;
        }

        /// <summary>
        /// The reset line comes first and appears only for a completed reset of type 3, 4 or 5. The
        /// change lines for 305 and then 306 follow.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList alLines = new ArrayList();

            // Show special line if reset
            if (m_bResetComplete)
            {
                if (m_nResetCompletedType == 5)
                    alLines.Add(My.Resources.PF755_ResetParameters_Page2.ParametersResetHostAndPortsPartial);
                else if (m_nResetCompletedType == 4)
                    alLines.Add(My.Resources.PF755_ResetParameters_Page2.ParametersResetHostPartial);
                else if (m_nResetCompletedType == 3)
                    alLines.Add(My.Resources.PF755_ResetParameters_Page2.ParametersResetHostAll);
            }

            // Voltage class (305)
            alLines.AddRange(((RADrvAPIForm)Wizard).GetAppliedChangesForParameter(305, portNumber));

            // Duty Rating (306)
            alLines.AddRange(((RADrvAPIForm)Wizard).GetAppliedChangesForParameter(306, portNumber));

            return alLines;
        }

        /// <summary>
        /// The reverse of ApplyChanges: each cached internal value becomes the list's
        /// SelectedIndex.
        /// </summary>
        public override void InitializePageParameters()
        {
            base.InitializePageParameters();

            // Cache vals into combo boxes
            voltageclassComboBox.SelectedIndex = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 305).InternalValue;
            DutyRatingComboBox.SelectedIndex = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 306).InternalValue;
        }

        /// <summary>
        /// There are three states. Online and writable shows the reset panel. Offline and writable
        /// shows the offline text. Read-only shows the read-only text, whether online or not. Only
        /// the out value of IsDeviceOnline is used, not its return code.
        /// </summary>
        protected void Setup()
        {
            bool isOnline;
            DeviceAccessObj.IsDeviceOnline(out isOnline);
            bool isReadOnly = DeviceAccessObj.ReadOnlyMode;

            if (isOnline && (isReadOnly == false))
            {
                // Online Mode. Show the reset panel and hide the offline panel
                offlinePanel.Visible = false;
                resetPanel.Visible = true;
            }
            else
            {
                if (isReadOnly == false)
                {
                    offlineLabel.Rtf = My.Resources.PF755_ResetParameters_Page2.OfflineLabel;
                    offlinePanel.Visible = true;
                    resetPanel.Visible = false;
                }
                else
                {
                    offlineLabel.Rtf = My.Resources.PF755_ResetParameters_Page2.ReadOnlyLabel;
                    offlinePanel.Visible = true;
                    resetPanel.Visible = false;
                }
            }
        }
        
        /// <summary>
        /// The wait cursor is set before the dialog opens. Answering No returns without changing
        /// the device.
        /// </summary>
        private void defaultsButton_Click(object sender, EventArgs e)
        {
            completedPicture.Visible = false;
            Cursor.Current = Cursors.WaitCursor;

            string strMessage;

            // The question text depends on the checked radio. Three line breaks are passed as the
            // single format argument.
            if (ResetTypeHostMostRadio.Checked)
            {
                strMessage = string.Format(
                    My.Resources.PF755_ResetParameters_Page2.ResetParametersQuestionHostMostParams,
                    "" + Environment.NewLine + Environment.NewLine + Environment.NewLine);
            }
            else if (ResetTypeHostAllRadio.Checked)
            {
                strMessage = string.Format(
                    My.Resources.PF755_ResetParameters_Page2.ResetParametersQuestionHostAllParams,
                    "" + Environment.NewLine + Environment.NewLine + Environment.NewLine);
            }
            else // All ports; most params
            {
                strMessage = string.Format(
                    My.Resources.PF755_ResetParameters_Page2.ResetParametersQuestionAllPortsMostParams,
                    "" + Environment.NewLine + Environment.NewLine + Environment.NewLine);
            }

            if (MessageBox.Show(
                strMessage,
                My.Resources.PF755_ResetParameters_Page2.ResetParametersTitle,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                // Cancel pressed.
                return;
            }

            completedPicture.Visible = false;

            // Clear Faults
            DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);

            Cursor.Current = Cursors.WaitCursor;

            ((RADrvAPIForm)Wizard).WriteInternalValueToParameter((Int32)voltageclassComboBox.SelectedIndex, 305, portNumber, false);
            ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, 305);

            ((RADrvAPIForm)Wizard).WriteInternalValueToParameter((Int32)DutyRatingComboBox.SelectedIndex, 306, portNumber, false);
            ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, 306);

            // Cleared before the request, so a failed attempt leaves no reset line in the summary.
            m_bResetComplete = false;

            // A one-byte payload holding the chosen reset type: 3, 4 or 5.
            byte[] buf = new byte[1];
            buf[0] = (byte)m_nResetType;
            int nSize = 1;

            // A nonzero return is treated as failure: show the error, blank the status and leave
            // m_bResetComplete false.
            if (DeviceAccessObj.SendGeneric(portNumber, 1, 3, 0, 2, ref buf, ref nSize) != 0)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(My.Resources.PF755_ResetParameters_Page2.CannotReset);
                completedLabel.Text = "";

                return;
            }

            // Wait for module to go off
            int nWaitRepeat = 0;
            int nPortFaultReg = 0;
            while (((nPortFaultReg & Convert.ToInt32(0x80)) != Convert.ToInt32(0x80)) && nWaitRepeat < 20)
            {
                System.Threading.Thread.Sleep(500);
                DeviceAccessObj.GetParameterValue(portNumber, 935, out nPortFaultReg);
                nWaitRepeat++;
            }

            if (nWaitRepeat < 20)
            {
                // Clear Faults
                DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);

                // Its return value is ignored; only its side effect on the access level is wanted
                // here.
                SetAccessLevelMax();
                // Other pages re-read their parameters so they show the values after the reset.
                myparent.RefreshPages();
                Cursor.Current = Cursors.Default;
                completedLabel.Text = My.Resources.PF755_ResetParameters_Page2.StatusResetYes;
                completedPicture.Visible = true;

                m_bResetComplete = true;
                m_nResetCompletedType = m_nResetType;
            }
            else
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(My.Resources.PF755_ResetParameters_Page2.CannotReset);
                completedLabel.Text = "";
            }
        }

        /// <summary>
        /// Before the page loads this handler does nothing. Afterwards it marks the page dirty and
        /// stores the index in the cache as the internal value for portNumber.
        /// </summary>
        private void voltageclassComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WizardPageLoaded)
            {
                Dirty = true;
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 305).SetInternalValue(voltageclassComboBox.SelectedIndex);
            }
        }

        private void DutyRatingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (WizardPageLoaded)
            {
                Dirty = true;
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 306).SetInternalValue(DutyRatingComboBox.SelectedIndex);
            }
        }

        /// <summary>
        /// This method will query the DPI portal to determine the access level and then sets it to the highest level.
        /// This method was required because sometimes when faults are cleared, the DPI portal loses access after the 
        /// module is reset.
        /// </summary>
        /// <returns>The original value of the access level if it was overridden.  -1 otherwise.</returns>
        private int SetAccessLevelMax()
        {
            ProtocolFlags protocol;
            bool isMIDevice = DeviceAccessObj.GetAccessMode() == AccessModes.MIModule;
            bool isDpiClient = DeviceAccessObj.ClientAppType == eClientApp.PortalDPI;
            bool isStcpProtocol = (DeviceAccessObj.GetProtocol(out protocol) == 0 && protocol == ProtocolFlags.ENIP);

            byte[] byteData = new byte[256];
            int nSize = 256;
            int nAccessLevelOrig = -1;
            bool isDeviceOnline;
            // The access level is raised only for an MI-module connection, a DPI portal client,
            // the ENIP protocol and an online device. In every other case the method returns -1.
            if (isMIDevice && isDpiClient && isStcpProtocol && DeviceAccessObj.IsDeviceOnline(out isDeviceOnline) == 0 && isDeviceOnline)
            {
                // Get Dynamic BLOB ID
                nSize = 0;
                // nSize is set to 0 before each request and read back as the reply length. This
                // first request must return at least two bytes holding the dynamic blob id.
                if (DeviceAccessObj.SendGeneric((byte)0, false, (byte)0, (byte)2, (Int32)0,
                        (Int32)13, ref byteData, ref nSize) == 0
                    && nSize >= 2)
                {
                    // BitConverter reads the id as an unsigned 16-bit value in the machine's byte
                    // order.
                    int nDynBlobId = Convert.ToInt32(BitConverter.ToUInt16(byteData, 0));

                    // Get Dynamic BLOB
                    nSize = 0;
                    // Member 1 of that blob supplies the number of access-level entries in its
                    // first two bytes.
                    if (DeviceAccessObj.SendGeneric((byte)0, (byte)0, (byte)26, nDynBlobId,
                            (Int32)1, ref byteData, ref nSize) == 0
                        && nSize >= 2)
                    {
                        // Find max access level
                        int nAccessLevelCount = Convert.ToInt32(BitConverter.ToUInt16(byteData, 0));
                        int nAccessLevelMax = 0;

                        // Entry i is read from member i + 2, and its level sits at byte offset 16.
                        // A failed request or a reply shorter than 18 bytes ends the method with
                        // -1, since nothing has been changed yet.
                        for (int i = 0; i < nAccessLevelCount; ++i)
                        {
                            nSize = 0;
                            if (DeviceAccessObj.SendGeneric((byte)0, (byte)0, (byte)26, (Int32)nDynBlobId,
                                    (Int32)(i + 2), ref byteData, ref nSize) != 0
                                || nSize < 18)
                            {
                                return nAccessLevelOrig;
                            }

                            int nAccessLevel = Convert.ToInt32(BitConverter.ToUInt16(byteData, 16));
                            nAccessLevelMax = Math.Max(nAccessLevelMax, nAccessLevel);
                        }

                        // If every entry reported level 0, the highest index is used instead. For
                        // example, a count of 4 gives level 3.
                        if (nAccessLevelMax == 0)
                            nAccessLevelMax = nAccessLevelCount - 1;

                        int iPrevPort = 0;
                        // Only a connected port from 1 through 15 is queried; any other value
                        // skips the rest and returns -1.
                        if (DeviceAccessObj.GetConnectedPortValue(out iPrevPort) == 0
                            && iPrevPort > 0 && iPrevPort <= 15)
                        {
                            // Get the access level from the portal
                            int nAccessLevelCur = 0;
                            nSize = 0;
                            if (DeviceAccessObj.SendGeneric((byte)0, (byte)0, (byte)2, (Int32)iPrevPort,
                                    (Int32)1, ref byteData, ref nSize) == 0
                                && nSize >= 1)
                            {
                                // The portal's current access level is the first byte of the
                                // reply.
                                nAccessLevelCur = byteData[0];

                                // Already at the maximum: only the flag is set and -1 is returned.
                                if (nAccessLevelCur == nAccessLevelMax)
                                {
                                    DeviceAccessObj.AccessLevelSetToHighest = true;
                                }
                                else
                                {
                                    // The lower level is kept as the return value, and the maximum
                                    // is written back as one byte. The write's result is not
                                    // checked, and the flag is set either way.
                                    nAccessLevelOrig = nAccessLevelCur;

                                    byteData[0] = (byte)nAccessLevelMax;
                                    nSize = 1;
                                    DeviceAccessObj.SendGeneric((byte)0, (byte)1, (byte)2, (Int32)iPrevPort,
                                        (Int32)1, ref byteData, ref nSize);

                                    DeviceAccessObj.AccessLevelSetToHighest = true;
                                }
                            }
                        }
                    }
                }
            }

            // Returns -1 unless a lower level was replaced, in which case it returns that original
            // level.
            return nAccessLevelOrig;
        }

        /// <summary>
        /// Each radio handler acts only when its button becomes checked. It then unchecks other
        /// radios and stores its reset type: 5 here, 4 and 3 below.
        /// </summary>
        private void ResetTypeHostAndPortsMostRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (ResetTypeHostAndPortsMostRadio.Checked)
            {
                ResetTypeHostAllRadio.Checked = false;
                ResetTypeHostAllRadio.Checked = false;

                m_nResetType = 5;
            }
        }

        private void ResetTypeHostMostRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (ResetTypeHostMostRadio.Checked)
            {
                ResetTypeHostAndPortsMostRadio.Checked = false;
                ResetTypeHostAllRadio.Checked = false;

                m_nResetType = 4;
            }
        }

        private void ResetTypeHostAllRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (ResetTypeHostAllRadio.Checked)
            {
                ResetTypeHostAndPortsMostRadio.Checked = false;
                ResetTypeHostMostRadio.Checked = false;

                m_nResetType = 3;
            }
        }

        /// <summary>
        /// Only the designer's component container is disposed here. The child controls are left to
        /// the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout, localized resources and all event wiring live here. Renaming a handler means
        /// updating its += line, or the event stops reaching the page.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_ResetParameters_Page));
            this.resetPanel = new Panel();
            this.ResetTypeHostAllRadio = new RadioButton();
            this.ResetTypeHostMostRadio = new RadioButton();
            this.ResetTypeHostAndPortsMostRadio = new RadioButton();
            this.label1 = new Label();
            this.DutyRatingComboBox = new ComboBox();
            this.explanationLabel = new RichTextBox();
            this.descriptionLabel = new RichTextBox();
            this.voltageclassLabel = new Label();
            this.defaultsButton = new Button();
            this.voltageclassComboBox = new ComboBox();
            this.checkPanel = new Panel();
            this.completedLabel = new Label();
            this.completedPicture = new PictureBox();
            this.Label3 = new Label();
            this.offlinePanel = new Panel();
            this.offlineLabel = new RichTextBox();
            this.Label2 = new Label();
            this.titleLabel = new Label();
            this.resetPanel.SuspendLayout();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
            this.offlinePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // resetPanel
            // 
            resources.ApplyResources(this.resetPanel, "resetPanel");
            this.resetPanel.Controls.Add(this.ResetTypeHostAllRadio);
            this.resetPanel.Controls.Add(this.ResetTypeHostMostRadio);
            this.resetPanel.Controls.Add(this.ResetTypeHostAndPortsMostRadio);
            this.resetPanel.Controls.Add(this.label1);
            this.resetPanel.Controls.Add(this.DutyRatingComboBox);
            this.resetPanel.Controls.Add(this.explanationLabel);
            this.resetPanel.Controls.Add(this.descriptionLabel);
            this.resetPanel.Controls.Add(this.voltageclassLabel);
            this.resetPanel.Controls.Add(this.defaultsButton);
            this.resetPanel.Controls.Add(this.voltageclassComboBox);
            this.resetPanel.Controls.Add(this.checkPanel);
            this.resetPanel.Controls.Add(this.Label3);
            this.resetPanel.Name = "resetPanel";
            // 
            // ResetTypeHostAllRadio
            // 
            resources.ApplyResources(this.ResetTypeHostAllRadio, "ResetTypeHostAllRadio");
            this.ResetTypeHostAllRadio.Name = "ResetTypeHostAllRadio";
            this.ResetTypeHostAllRadio.TabStop = true;
            this.ResetTypeHostAllRadio.UseVisualStyleBackColor = true;
            this.ResetTypeHostAllRadio.CheckedChanged += new EventHandler(this.ResetTypeHostAllRadio_CheckedChanged);
            // 
            // ResetTypeHostMostRadio
            // 
            resources.ApplyResources(this.ResetTypeHostMostRadio, "ResetTypeHostMostRadio");
            this.ResetTypeHostMostRadio.Name = "ResetTypeHostMostRadio";
            this.ResetTypeHostMostRadio.TabStop = true;
            this.ResetTypeHostMostRadio.UseVisualStyleBackColor = true;
            this.ResetTypeHostMostRadio.CheckedChanged += new EventHandler(this.ResetTypeHostMostRadio_CheckedChanged);
            // 
            // ResetTypeHostAndPortsMostRadio
            // 
            resources.ApplyResources(this.ResetTypeHostAndPortsMostRadio, "ResetTypeHostAndPortsMostRadio");
            this.ResetTypeHostAndPortsMostRadio.Name = "ResetTypeHostAndPortsMostRadio";
            this.ResetTypeHostAndPortsMostRadio.TabStop = true;
            this.ResetTypeHostAndPortsMostRadio.UseVisualStyleBackColor = true;
            this.ResetTypeHostAndPortsMostRadio.CheckedChanged += new EventHandler(this.ResetTypeHostAndPortsMostRadio_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DutyRatingComboBox
            // 
            this.DutyRatingComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.DutyRatingComboBox, "DutyRatingComboBox");
            this.DutyRatingComboBox.Name = "DutyRatingComboBox";
            this.DutyRatingComboBox.SelectedIndexChanged += new EventHandler(this.DutyRatingComboBox_SelectedIndexChanged);
            // 
            // explanationLabel
            // 
            resources.ApplyResources(this.explanationLabel, "explanationLabel");
            this.explanationLabel.BackColor = SystemColors.Control;
            this.explanationLabel.BorderStyle = BorderStyle.None;
            this.explanationLabel.Name = "explanationLabel";
            this.explanationLabel.ReadOnly = true;
            // 
            // descriptionLabel
            // 
            resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
            this.descriptionLabel.BackColor = SystemColors.Control;
            this.descriptionLabel.BorderStyle = BorderStyle.None;
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.ReadOnly = true;
            // 
            // voltageclassLabel
            // 
            resources.ApplyResources(this.voltageclassLabel, "voltageclassLabel");
            this.voltageclassLabel.Name = "voltageclassLabel";
            // 
            // defaultsButton
            // 
            resources.ApplyResources(this.defaultsButton, "defaultsButton");
            this.defaultsButton.Name = "defaultsButton";
            this.defaultsButton.Click += new EventHandler(this.defaultsButton_Click);
            // 
            // voltageclassComboBox
            // 
            this.voltageclassComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.voltageclassComboBox, "voltageclassComboBox");
            this.voltageclassComboBox.Name = "voltageclassComboBox";
            this.voltageclassComboBox.SelectedIndexChanged += new EventHandler(this.voltageclassComboBox_SelectedIndexChanged);
            // 
            // checkPanel
            // 
            this.checkPanel.Controls.Add(this.completedLabel);
            this.checkPanel.Controls.Add(this.completedPicture);
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.Name = "checkPanel";
            // 
            // completedLabel
            // 
            resources.ApplyResources(this.completedLabel, "completedLabel");
            this.completedLabel.Name = "completedLabel";
            // 
            // completedPicture
            // 
            resources.ApplyResources(this.completedPicture, "completedPicture");
            this.completedPicture.Name = "completedPicture";
            this.completedPicture.TabStop = false;
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // offlinePanel
            // 
            resources.ApplyResources(this.offlinePanel, "offlinePanel");
            this.offlinePanel.Controls.Add(this.offlineLabel);
            this.offlinePanel.Controls.Add(this.Label2);
            this.offlinePanel.Name = "offlinePanel";
            // 
            // offlineLabel
            // 
            this.offlineLabel.BackColor = SystemColors.Control;
            this.offlineLabel.BorderStyle = BorderStyle.None;
            resources.ApplyResources(this.offlineLabel, "offlineLabel");
            this.offlineLabel.Name = "offlineLabel";
            this.offlineLabel.ReadOnly = true;
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // PF755_ResetParameters_Page
            // 
            this.Controls.Add(this.resetPanel);
            this.Controls.Add(this.offlinePanel);
            this.Controls.Add(this.titleLabel);
            this.Name = "PF755_ResetParameters_Page";
            resources.ApplyResources(this, "$this");
            this.resetPanel.ResumeLayout(false);
            this.resetPanel.PerformLayout();
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
            this.offlinePanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        
    }
}
