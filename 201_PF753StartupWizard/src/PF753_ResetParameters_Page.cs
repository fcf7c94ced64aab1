/*
 * Builds a wizard page for resetting drive parameters. The user picks values for parameters 305
 * and 306 from lists and chooses one of three reset types. OnLoad fills both lists from the cached
 * parameters' legal ranges, then Setup shows either the reset panel or an offline/read-only
 * notice. Changing a list only updates the cached parameter; ApplyChanges writes both values to
 * the device later. The defaults button instead writes both values at once and sends the chosen
 * reset code. It then polls the device until it reports completion, raises the access level and
 * refreshes every wizard page. GetAppliedChanges reports the finished reset type together with the
 * changes to both parameters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using System.Collections;

namespace PF753_StartupWizard {
	
	public class PF753_ResetParameters_Page : WizardPage {
		
		protected System.Windows.Forms.Panel resetPanel;
		protected System.Windows.Forms.RichTextBox explanationLabel;
		protected System.Windows.Forms.RichTextBox descriptionLabel;
		protected System.Windows.Forms.Label voltageclassLabel;
		protected System.Windows.Forms.Button defaultsButton;
		protected System.Windows.Forms.ComboBox voltageclassComboBox;
		protected System.Windows.Forms.Panel checkPanel;
		protected System.Windows.Forms.Label completedLabel;
		protected System.Windows.Forms.PictureBox completedPicture;
		protected System.Windows.Forms.Label Label3;
		protected System.Windows.Forms.Panel offlinePanel;
		protected System.Windows.Forms.RichTextBox offlineLabel;
		protected System.Windows.Forms.Label Label2;
		protected System.Windows.Forms.Label titleLabel;
		/// <summary>
		/// Owning wizard form, assigned only outside design mode; after a successful reset its
		/// RefreshPages is called, so pages built with the parameterless constructor leave it null.
		/// </summary>
		protected TreeWizardForm myparent;
		/// <summary>
		/// Set true only after the reset command was sent and the device reported completion; it is
		/// cleared before each new attempt, so a failed attempt leaves it false.
		/// </summary>
		protected bool m_bResetComplete;
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.ComboBox DutyRatingComboBox;
		private System.Windows.Forms.RadioButton ResetTypeHostAllRadio;
		private System.Windows.Forms.RadioButton ResetTypeHostMostRadio;
		private System.Windows.Forms.RadioButton ResetTypeHostAndPortsMostRadio;
		/// <summary>
		/// Code byte sent as the reset command: 5, 4 or 3 depending on which radio is checked, and
		/// -1 until a radio handler runs.
		/// </summary>
		protected int m_nResetType = -1;
		/// <summary>
		/// Snapshot of m_nResetType taken when a reset completes; GetAppliedChanges chooses its
		/// summary text from this value rather than from the current radio selection.
		/// </summary>
		protected int m_nResetCompletedType = -1;
		#region Form Overrides
		public PF753_ResetParameters_Page() {
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Outside the designer, stores the wizard so the page can refresh it after a reset.
		/// </summary>
		public PF753_ResetParameters_Page(TreeWizardForm mywizard) {
			//This call is required by the Windows Form Designer.
			InitializeComponent();
			
			if (!DesignMode) {
				myparent=mywizard;
			}

		}
		
		protected override void OnLoad(EventArgs e) {
			
			if (DesignMode) {
				base.OnLoad(e);
				return;
			}

            // Populate labels
            descriptionLabel.Rtf = My.Resources.PF753_ResetParameters_Page2.ResetDescription;
            explanationLabel.Rtf = My.Resources.PF753_ResetParameters_Page2.ResetExplanation;

            // Populate line voltage
            CachedParameter cpVoltageClass = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 305);
            // Parameter 305 drives the first list and 306 the second; both are read from port 0
            // here.
            CachedParameter cpDutyRating = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 306);
            string voltageString;
			// Tries every internal value in the parameter's range and adds only values whose
			// conversion returns 0. The item that matches the current value is selected, e.g.
			// range 0..3 with current value 2 and all converting gives four items with index 2
			// selected. SelectedIndex is later written back as the internal value, so positions
			// match values only while each value from the range start converts.
			for (int i = cpVoltageClass.pi.nMinValue; i <= cpVoltageClass.pi.nMaxValue; i++) {
                if (((RADrvAPIForm)Wizard).DeviceAccessObj.ConvertParameterInternalValueToEngineer(0, 305, i, out voltageString) == 0) {
                    this.voltageclassComboBox.Items.Add((object)voltageString);
					if (i == cpVoltageClass.pi.nValue)
                        this.voltageclassComboBox.SelectedIndex = this.voltageclassComboBox.Items.Count - 1;
				}
			}

            // Same fill for parameter 306; voltageString is reused as the output buffer for the
            // converted text.
            for (int i = cpDutyRating.pi.nMinValue; i <= cpDutyRating.pi.nMaxValue; i++)
            {
                if (((RADrvAPIForm)Wizard).DeviceAccessObj.ConvertParameterInternalValueToEngineer(0, 306, i, out voltageString) == 0)
                {
                    this.DutyRatingComboBox.Items.Add((object)voltageString);
                    if (i == cpDutyRating.pi.nValue)
                        this.DutyRatingComboBox.SelectedIndex = this.DutyRatingComboBox.Items.Count - 1;
                }
            }

            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(voltageclassLabel, "[P305 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 305).pi.strName + "]");
            ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(DutyRatingComboBox, "[P306 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 306).pi.strName + "]");
            // Filling the lists is not a user edit, so the page is marked clean before the base
            // load runs.
            Dirty = false;

            base.OnLoad(e);

            // Checking this radio fires its CheckedChanged handler, which gives m_nResetType the
            // value 5 before the defaults button can be used.
            this.ResetTypeHostAndPortsMostRadio.Checked = true;

			// Must run after the base load, because it chooses which panel is visible from the
			// device's current online and read-only state.
			Setup();
        }

		protected override void Dispose(bool disposing)
		{
			// Releases designer-created components only on an explicit dispose, not from a
			// finalizer.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF753_ResetParameters_Page));
			this.resetPanel = new System.Windows.Forms.Panel();
			this.ResetTypeHostAllRadio = new System.Windows.Forms.RadioButton();
			this.ResetTypeHostMostRadio = new System.Windows.Forms.RadioButton();
			this.ResetTypeHostAndPortsMostRadio = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.DutyRatingComboBox = new System.Windows.Forms.ComboBox();
			this.explanationLabel = new System.Windows.Forms.RichTextBox();
			this.descriptionLabel = new System.Windows.Forms.RichTextBox();
			this.voltageclassLabel = new System.Windows.Forms.Label();
			this.defaultsButton = new System.Windows.Forms.Button();
			this.voltageclassComboBox = new System.Windows.Forms.ComboBox();
			this.checkPanel = new System.Windows.Forms.Panel();
			this.completedLabel = new System.Windows.Forms.Label();
			this.completedPicture = new System.Windows.Forms.PictureBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.offlinePanel = new System.Windows.Forms.Panel();
			this.offlineLabel = new System.Windows.Forms.RichTextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.resetPanel.SuspendLayout();
			this.checkPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.completedPicture)).BeginInit();
			this.offlinePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// resetPanel
			// 
			this.resetPanel.AccessibleDescription = null;
			this.resetPanel.AccessibleName = null;
			resources.ApplyResources(this.resetPanel, "resetPanel");
			this.resetPanel.BackgroundImage = null;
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
			this.resetPanel.Font = null;
			this.resetPanel.Name = "resetPanel";
			// 
			// ResetTypeHostAllRadio
			// 
			this.ResetTypeHostAllRadio.AccessibleDescription = null;
			this.ResetTypeHostAllRadio.AccessibleName = null;
			resources.ApplyResources(this.ResetTypeHostAllRadio, "ResetTypeHostAllRadio");
			this.ResetTypeHostAllRadio.BackgroundImage = null;
			this.ResetTypeHostAllRadio.Font = null;
			this.ResetTypeHostAllRadio.Name = "ResetTypeHostAllRadio";
			this.ResetTypeHostAllRadio.TabStop = true;
			this.ResetTypeHostAllRadio.UseVisualStyleBackColor = true;
			this.ResetTypeHostAllRadio.CheckedChanged += new System.EventHandler(this.ResetTypeHostAllRadio_CheckedChanged);
			// 
			// ResetTypeHostMostRadio
			// 
			this.ResetTypeHostMostRadio.AccessibleDescription = null;
			this.ResetTypeHostMostRadio.AccessibleName = null;
			resources.ApplyResources(this.ResetTypeHostMostRadio, "ResetTypeHostMostRadio");
			this.ResetTypeHostMostRadio.BackgroundImage = null;
			this.ResetTypeHostMostRadio.Font = null;
			this.ResetTypeHostMostRadio.Name = "ResetTypeHostMostRadio";
			this.ResetTypeHostMostRadio.TabStop = true;
			this.ResetTypeHostMostRadio.UseVisualStyleBackColor = true;
			this.ResetTypeHostMostRadio.CheckedChanged += new System.EventHandler(this.ResetTypeHostMostRadio_CheckedChanged);
			// 
			// ResetTypeHostAndPortsMostRadio
			// 
			this.ResetTypeHostAndPortsMostRadio.AccessibleDescription = null;
			this.ResetTypeHostAndPortsMostRadio.AccessibleName = null;
			resources.ApplyResources(this.ResetTypeHostAndPortsMostRadio, "ResetTypeHostAndPortsMostRadio");
			this.ResetTypeHostAndPortsMostRadio.BackgroundImage = null;
			this.ResetTypeHostAndPortsMostRadio.Font = null;
			this.ResetTypeHostAndPortsMostRadio.Name = "ResetTypeHostAndPortsMostRadio";
			this.ResetTypeHostAndPortsMostRadio.TabStop = true;
			this.ResetTypeHostAndPortsMostRadio.UseVisualStyleBackColor = true;
			this.ResetTypeHostAndPortsMostRadio.CheckedChanged += new System.EventHandler(this.ResetTypeHostAndPortsMostRadio_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AccessibleDescription = null;
			this.label1.AccessibleName = null;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Font = null;
			this.label1.Name = "label1";
			// 
			// DutyRatingComboBox
			// 
			this.DutyRatingComboBox.AccessibleDescription = null;
			this.DutyRatingComboBox.AccessibleName = null;
			resources.ApplyResources(this.DutyRatingComboBox, "DutyRatingComboBox");
			this.DutyRatingComboBox.BackgroundImage = null;
			this.DutyRatingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DutyRatingComboBox.Font = null;
			this.DutyRatingComboBox.Name = "DutyRatingComboBox";
			this.DutyRatingComboBox.SelectedIndexChanged += new System.EventHandler(this.DutyRatingComboBox_SelectedIndexChanged);
			// 
			// explanationLabel
			// 
			this.explanationLabel.AccessibleDescription = null;
			this.explanationLabel.AccessibleName = null;
			resources.ApplyResources(this.explanationLabel, "explanationLabel");
			this.explanationLabel.BackColor = System.Drawing.SystemColors.Control;
			this.explanationLabel.BackgroundImage = null;
			this.explanationLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.explanationLabel.Font = null;
			this.explanationLabel.Name = "explanationLabel";
			this.explanationLabel.ReadOnly = true;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.AccessibleDescription = null;
			this.descriptionLabel.AccessibleName = null;
			resources.ApplyResources(this.descriptionLabel, "descriptionLabel");
			this.descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
			this.descriptionLabel.BackgroundImage = null;
			this.descriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionLabel.Font = null;
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.ReadOnly = true;
			// 
			// voltageclassLabel
			// 
			this.voltageclassLabel.AccessibleDescription = null;
			this.voltageclassLabel.AccessibleName = null;
			resources.ApplyResources(this.voltageclassLabel, "voltageclassLabel");
			this.voltageclassLabel.Font = null;
			this.voltageclassLabel.Name = "voltageclassLabel";
			// 
			// defaultsButton
			// 
			this.defaultsButton.AccessibleDescription = null;
			this.defaultsButton.AccessibleName = null;
			resources.ApplyResources(this.defaultsButton, "defaultsButton");
			this.defaultsButton.BackgroundImage = null;
			this.defaultsButton.Font = null;
			this.defaultsButton.Name = "defaultsButton";
			this.defaultsButton.Click += new System.EventHandler(this.defaultsButton_Click);
			// 
			// voltageclassComboBox
			// 
			this.voltageclassComboBox.AccessibleDescription = null;
			this.voltageclassComboBox.AccessibleName = null;
			resources.ApplyResources(this.voltageclassComboBox, "voltageclassComboBox");
			this.voltageclassComboBox.BackgroundImage = null;
			this.voltageclassComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.voltageclassComboBox.Font = null;
			this.voltageclassComboBox.Name = "voltageclassComboBox";
			this.voltageclassComboBox.SelectedIndexChanged += new System.EventHandler(this.voltageclassComboBox_SelectedIndexChanged);
			// 
			// checkPanel
			// 
			this.checkPanel.AccessibleDescription = null;
			this.checkPanel.AccessibleName = null;
			resources.ApplyResources(this.checkPanel, "checkPanel");
			this.checkPanel.BackgroundImage = null;
			this.checkPanel.Controls.Add(this.completedLabel);
			this.checkPanel.Controls.Add(this.completedPicture);
			this.checkPanel.Font = null;
			this.checkPanel.Name = "checkPanel";
			// 
			// completedLabel
			// 
			this.completedLabel.AccessibleDescription = null;
			this.completedLabel.AccessibleName = null;
			resources.ApplyResources(this.completedLabel, "completedLabel");
			this.completedLabel.Font = null;
			this.completedLabel.Name = "completedLabel";
			// 
			// completedPicture
			// 
			this.completedPicture.AccessibleDescription = null;
			this.completedPicture.AccessibleName = null;
			resources.ApplyResources(this.completedPicture, "completedPicture");
			this.completedPicture.BackgroundImage = null;
			this.completedPicture.Font = null;
			this.completedPicture.ImageLocation = null;
			this.completedPicture.Name = "completedPicture";
			this.completedPicture.TabStop = false;
			// 
			// Label3
			// 
			this.Label3.AccessibleDescription = null;
			this.Label3.AccessibleName = null;
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Font = null;
			this.Label3.Name = "Label3";
			// 
			// offlinePanel
			// 
			this.offlinePanel.AccessibleDescription = null;
			this.offlinePanel.AccessibleName = null;
			resources.ApplyResources(this.offlinePanel, "offlinePanel");
			this.offlinePanel.BackgroundImage = null;
			this.offlinePanel.Controls.Add(this.offlineLabel);
			this.offlinePanel.Controls.Add(this.Label2);
			this.offlinePanel.Font = null;
			this.offlinePanel.Name = "offlinePanel";
			// 
			// offlineLabel
			// 
			this.offlineLabel.AccessibleDescription = null;
			this.offlineLabel.AccessibleName = null;
			resources.ApplyResources(this.offlineLabel, "offlineLabel");
			this.offlineLabel.BackColor = System.Drawing.SystemColors.Control;
			this.offlineLabel.BackgroundImage = null;
			this.offlineLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.offlineLabel.Font = null;
			this.offlineLabel.Name = "offlineLabel";
			this.offlineLabel.ReadOnly = true;
			// 
			// Label2
			// 
			this.Label2.AccessibleDescription = null;
			this.Label2.AccessibleName = null;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Font = null;
			this.Label2.Name = "Label2";
			// 
			// titleLabel
			// 
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Width = 300;
			// 
			// PF753_ResetParameters_Page
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.resetPanel);
			this.Controls.Add(this.offlinePanel);
			this.Controls.Add(this.titleLabel);
			this.Font = null;
			this.Name = "PF753_ResetParameters_Page";
			this.resetPanel.ResumeLayout(false);
			this.resetPanel.PerformLayout();
			this.checkPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.completedPicture)).EndInit();
			this.offlinePanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
		
		#region Non-Windows Form Code

		/// <summary>
		/// Returns false until the page has loaded; otherwise both selected indexes must be legal
		/// internal values for 305 and 306 on this port.
		/// </summary>
		public override bool IsPageLegal()
		{

			if (!WizardPageLoaded)
				return false;

			bool status = true;

            if (!((RADrvAPIForm)Wizard).IsParameterInternalValueLegal(this.voltageclassComboBox.SelectedIndex, 305, portNumber))
                status = false;
            if (!((RADrvAPIForm)Wizard).IsParameterInternalValueLegal(this.DutyRatingComboBox.SelectedIndex, 306, portNumber))
                status = false;
            return status;
		}
		/// <summary>
		/// Runs the base apply first and stops on major errors. Otherwise it adds the write results
		/// for 305 and 306 to the same WriteResult, so errors from all three steps are returned
		/// together.
		/// </summary>
		public override WriteResult ApplyChanges() {
            if (!WizardPageLoaded)
                return new WriteResult();

			WriteResult result = base.ApplyChanges();
			if (result.HasMajorErrors)
				return result;

            result += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(this.voltageclassComboBox.SelectedIndex, 305, portNumber, false);
            result += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(this.DutyRatingComboBox.SelectedIndex, 306, portNumber, false);

			return result;

		}
        /// <summary>
        /// The reset summary is added first and only when a reset finished; the summaries of 305
        /// and 306 follow it whether or not a reset took place.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
			ArrayList ret = new ArrayList();

            if (m_bResetComplete)
            {
                if (m_nResetCompletedType == 5)
					ret.Add((object)My.Resources.PF753_ResetParameters_Page2.ParametersResetHostAndPortsPartial);
                else if (m_nResetCompletedType == 4)
					ret.Add((object)My.Resources.PF753_ResetParameters_Page2.ParametersResetHostPartial);
                else if (m_nResetCompletedType == 3)
					ret.Add((object)My.Resources.PF753_ResetParameters_Page2.ParametersResetHostAll);
            }

            ret.AddRange(((RADrvAPIForm)Wizard).GetAppliedChangesForParameter(305, portNumber));
            ret.AddRange(((RADrvAPIForm)Wizard).GetAppliedChangesForParameter(306, portNumber));
			return ret;
        }
        public override void InitializePageParameters() {
			base.InitializePageParameters();
            // Assigning SelectedIndex fires the change handlers, which, once the page has loaded,
            // set Dirty and write the same value back to the cache.
            this.voltageclassComboBox.SelectedIndex = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 305).InternalValue;
            this.DutyRatingComboBox.SelectedIndex = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 306).InternalValue;
        }

		/// <summary>
		/// Online and writable shows the reset controls. Offline but writable shows the offline
		/// text. Read-only mode shows the read-only text whatever the online state.
		/// </summary>
		protected void Setup() {
            bool isDeviceOnline;
            DeviceAccessObj.IsDeviceOnline(out isDeviceOnline);
            bool isReadOnly = DeviceAccessObj.ReadOnlyMode;
			
			if (isDeviceOnline && !isReadOnly) {
				offlinePanel.Visible = false;
				resetPanel.Visible = true;
				return;
			} else if (!isReadOnly) {
                offlineLabel.Rtf = My.Resources.PF753_ResetParameters_Page2.OfflineLabel;
				offlinePanel.Visible = true;
				resetPanel.Visible = false;
				return;
			} else {
                offlineLabel.Rtf = My.Resources.PF753_ResetParameters_Page2.ReadOnlyLabel;
                offlinePanel.Visible = true;
				resetPanel.Visible = false;
				return;
			}
		}

		#endregion
		
		#region Control Event Handlers
		
		/// <summary>
		/// The user confirms the reset, then the handler writes both list values and refreshes the
		/// cache before sending the one-byte reset command. It then polls for completion; on
		/// success it marks the reset done, and on any failure it shows a message and clears the
		/// status text.
		/// </summary>
		private void defaultsButton_Click(System.Object sender, System.EventArgs e)
		{
			
			this.completedPicture.Visible = false;

            Cursor.Current = Cursors.WaitCursor;

            String message;
			
			// The question text follows the checked radio; when neither of the first two is
			// checked, the host-and-ports text is used. Three line breaks are passed as the format
			// argument.
			if (ResetTypeHostMostRadio.Checked)
                message = String.Format(My.Resources.PF753_ResetParameters_Page2.ResetParametersQuestionHostMostParams, Environment.NewLine + Environment.NewLine + Environment.NewLine);
			else if (ResetTypeHostAllRadio.Checked)
                message = String.Format(My.Resources.PF753_ResetParameters_Page2.ResetParametersQuestionHostAllParams, Environment.NewLine + Environment.NewLine + Environment.NewLine);
			else
                message = String.Format(My.Resources.PF753_ResetParameters_Page2.ResetParametersQuestionAllPortsMostParams, Environment.NewLine + Environment.NewLine + Environment.NewLine);

            DialogResult result =
                MessageBox.Show(message,
                        My.Resources.PF753_ResetParameters_Page2.ResetParametersTitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation);

            if (result == DialogResult.Yes)
            {
				this.completedPicture.Visible = false;
                // Any device fault or event is cleared before the writes and again after a
                // successful reset.
                DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);

                Cursor.Current = Cursors.WaitCursor;
                // Write new voltage class and duty rating
                ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(this.voltageclassComboBox.SelectedIndex, 305, portNumber, false);
                ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, 305);
                ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(this.DutyRatingComboBox.SelectedIndex, 306, portNumber, false);
                ((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, 306);

                // Cleared before sending so that an early return on failure leaves no earlier
                // completion recorded.
                m_bResetComplete = false;

                // Write host restore command
                byte[] m_dataIO = new byte[1];
                m_dataIO[0] = (byte)this.m_nResetType;
                int m_dataLength = 1;
                // A nonzero return from the send counts as failure, and the handler returns
                // without polling.
                if (DeviceAccessObj.SendGeneric(portNumber, 1, 3,
                                                                        0, 2, ref m_dataIO, ref m_dataLength) != 0)
                {
					Cursor.Current = Cursors.Default;
                    MessageBox.Show(My.Resources.PF753_ResetParameters_Page2.CannotReset);
                    this.completedLabel.Text = "";
                    return;
                }

                // Wait until controller is done or 10 seconds
                int v = 0;
                int iJ;
                // Waits 500 ms before each read of parameter 935 and stops once bit 0x80 is set,
                // for at most 20 reads (about 10 seconds). If the bit appears on the third read,
                // the loop exits with iJ = 3 and the reset succeeds. If it never appears, iJ
                // reaches 20, and a bit that first appears on the twentieth read is also treated
                // as a failure.
                for (iJ = 0; ((v & 0x80) != 0x80) && (iJ < 20); iJ++)
                {
                    System.Threading.Thread.Sleep(500);
                    DeviceAccessObj.GetParameterValue(portNumber, 935, out v);
                }
                if (iJ < 20)
                {
                    DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
                    // The returned previous access level is ignored here; the method sets
                    // AccessLevelSetToHighest on the device access object when it raises or finds
                    // the highest level.
                    SetAccessLevelMax();
                    myparent.RefreshPages();
					Cursor.Current = Cursors.Default;
                    this.completedLabel.Text = My.Resources.PF753_ResetParameters_Page2.StatusResetYes;
                    this.completedPicture.Visible = true;
                    m_bResetComplete = true;
                    m_nResetCompletedType = m_nResetType;
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(My.Resources.PF753_ResetParameters_Page2.CannotReset);
                    this.completedLabel.Text = "";
                    return;
                }
			}
		}
		
		private void voltageclassComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
            if (WizardPageLoaded)
            {
                Dirty = true;
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 305).SetInternalValue(this.voltageclassComboBox.SelectedIndex);
            }
		}
		private void DutyRatingComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            if (WizardPageLoaded)
            {
				Dirty = true;
                ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 306).SetInternalValue(this.DutyRatingComboBox.SelectedIndex);
            }
		}
		#endregion

        /// <summary>
        /// Acts only for an MIModule connection from PortalDPI over EtherNet/IP while the device is
        /// online. It returns the port's earlier access level when it raised it, and -1 otherwise,
        /// including on any failed request.
        /// </summary>
        private int SetAccessLevelMax()
        {
            ProtocolFlags protocol;
            bool bOnline;

            byte[] m_dataIO = new byte[256];
            int m_dataLength = 256;
            int connectedPortAccessLevel = -1;
            if (DeviceAccessObj.GetAccessMode() == AccessModes.MIModule && DeviceAccessObj.ClientAppType == eClientApp.PortalDPI &&
                 DeviceAccessObj.GetProtocol(out protocol) == 0 && protocol == ProtocolFlags.ENIP &&
                 DeviceAccessObj.IsDeviceOnline(out bOnline) == 0 && bOnline)
            {
                m_dataLength = 0;
                // The first reply must hold at least two bytes; its leading 16-bit value is used
                // as the service number in the level queries below.
                if (DeviceAccessObj.SendGeneric(0, false, 0x00, 0x02, 0x00, 0x0D, ref m_dataIO, ref m_dataLength) == 0 && m_dataLength >= 2)
                {
                    int nService = BitConverter.ToUInt16(m_dataIO, 0);
                    m_dataLength = 0;

                    if (DeviceAccessObj.SendGeneric(0, 0, 0x1A, nService, 0x01, ref m_dataIO, ref m_dataLength) == 0 && m_dataLength >= 2)
                    {
                        int nNumLevels, nLevel;
                        int nMaxLevel = 0;
                        nNumLevels = BitConverter.ToUInt16(m_dataIO, 0);

                        // Each level record must be at least 18 bytes long, with the level number
                        // at byte offset 16. Any failed or short reply returns -1 before the
                        // access level is changed.
                        for (int i = 0; i < nNumLevels; i++)
                        {
                            m_dataLength = 0;
                            if (DeviceAccessObj.SendGeneric(0, 0, 0x1A, nService, 0x02 + i, ref m_dataIO, ref m_dataLength) != 0 || m_dataLength < 18)
                                return connectedPortAccessLevel;

                            nLevel = BitConverter.ToUInt16(m_dataIO, 16);
                            nMaxLevel = Math.Max(nMaxLevel, nLevel);
                        }

                        // When every record reports level 0, the highest index is used instead,
                        // e.g. 4 levels give 3.
                        if (nMaxLevel == 0)
                            nMaxLevel = nNumLevels - 1;

                        int nConnectedPort;
                        // Only connected ports 1 to 15 are handled; any other value leaves the
                        // access level unchanged.
                        if (DeviceAccessObj.GetConnectedPortValue(out nConnectedPort) == 0 && nConnectedPort > 0 && nConnectedPort <= 15)
                        {
                            int nAccessLevel = 0;
                            m_dataLength = 0; //retreive current access level
                            if (DeviceAccessObj.SendGeneric(0, 0, 0x02, nConnectedPort, 0x01, ref m_dataIO, ref m_dataLength) == 0 && m_dataLength >= 1)
                            {
                                nAccessLevel = m_dataIO[0];

                                // When the level is already at the maximum, only the flag is set
                                // and -1 is returned, because no earlier level needs restoring.
                                if (nAccessLevel == nMaxLevel)
                                    DeviceAccessObj.AccessLevelSetToHighest = true; //access level already at maximum, just set the flag so we know to change it back
                                else
                                {
                                    connectedPortAccessLevel = nAccessLevel;
                                    m_dataIO[0] = (byte)nMaxLevel; //set access level to highest
                                    m_dataLength = 1;
                                    DeviceAccessObj.SendGeneric(0, 1, 0x02, nConnectedPort, 0x01, ref m_dataIO, ref m_dataLength);
                                    DeviceAccessObj.AccessLevelSetToHighest = true;
                                }
                            }
                        }
                    }
                }
            }
            return connectedPortAccessLevel;
        }

        /// <summary>
        /// When this radio becomes checked, it unchecks the all-parameters radio and selects reset
        /// code 5.
        /// </summary>
        private void ResetTypeHostAndPortsMostRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ResetTypeHostAndPortsMostRadio.Checked)
            {
                this.ResetTypeHostAllRadio.Checked = false;
                this.ResetTypeHostAllRadio.Checked = false;
                m_nResetType = 5;
            }
        }

        /// <summary>
        /// When this radio becomes checked, it unchecks the other two radios and selects reset code
        /// 4.
        /// </summary>
        private void ResetTypeHostMostRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ResetTypeHostMostRadio.Checked)
            {
                this.ResetTypeHostAndPortsMostRadio.Checked = false;
                this.ResetTypeHostAllRadio.Checked = false;
                m_nResetType = 4;
            }
        }

        /// <summary>
        /// When this radio becomes checked, it unchecks the other two radios and selects reset code
        /// 3.
        /// </summary>
        private void ResetTypeHostAllRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ResetTypeHostAllRadio.Checked)
            {
                this.ResetTypeHostAndPortsMostRadio.Checked = false;
                this.ResetTypeHostMostRadio.Checked = false;
                m_nResetType = 3;
            }
        }
	}
}
