/*
 * Runs a drive's static and rotate autotune tests from a wizard page and reports what they
 * changed. On show, the cached value of parameter 35 decides which tests are offered. The same
 * step also gathers into parametersToWrite the parameters whose cached values differ from the
 * drive, sets a bit for the connected port in parameter 324, and starts drive control. A test
 * click sets TuneStep to 1, and each status message from driveControl then advances one step: stop
 * the drive, write the snapshot values, write the test type to parameter 70, start, watch
 * parameters 70 and 935 for the outcome, stop and summarise. STOREDVALUES, m_ChangedParamValues
 * and the APPLIEDCHANGES strings carry results to GetAppliedChanges, and OnPageUnshow writes back
 * StoredMaxFwdSpeed and P_LogicMask.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;


using System.Globalization;

using RADrvWizardControls;

using PF755_StartupWizard;
using PF755_StartupWizard.PF755_AutoTuneResources;
#endregion

namespace PF755_StartupWizard
{
	/// <summary>
	/// Most methods cast Wizard to RADrvAPIForm for cached parameter reads and writes, so the
	/// hosting wizard must be of that type.
	/// </summary>
	public class PF755_AutoTune : RADrvWizardControls.WizardPage
	{
		#region Constructor - Destructor

		/// <summary>
		/// Leaves myparent null; OnPageShow reads myparent only when parameter 125's internal value
		/// exceeds 10000.
		/// </summary>
		public PF755_AutoTune()
		{

			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

        /// <summary>
        /// Keeps the wizard form as myparent outside design mode; OnPageShow uses it to look up an
        /// existing encoder page.
        /// </summary>
        public PF755_AutoTune(TreeWizardForm mywizard)
		{
            if (!this.DesignMode)
            {
			    myparent = mywizard;
            }
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}
		#endregion


		#region variables
		private TreeWizardForm myparent;
        /// <summary>
        /// The test the step machine is running, or Ready when idle; its integer value is written
        /// to parameter 70 to request the test and compared against it while waiting.
        /// </summary>
        protected Tune_Type TuneType;
        /// <summary>
        /// Current step of the machine in driveControl_ReceivedStatusMessage: 0 idle, 1 wait for
        /// stop, 2 write and start, 3 wait for test end, 4 judge result, 5 wait for stop, 6
        /// summarise.
        /// </summary>
        protected int TuneStep;
        /// <summary>
        /// Counts status messages in steps 1, 3 and 5, so the limits are in messages rather than
        /// time: over 200 in steps 1 and 5, over 1000 in step 3.
        /// </summary>
        protected int Counter;
        /// <summary>
        /// Set by the first test click; while it is false, a click clears that test's not-run text
        /// before the run starts. Nothing in this class resets it.
        /// </summary>
        protected bool m_EverTuned;

		/// <summary>
		/// Outcome text per test for GetAppliedChanges, which leaves out empty strings; OnLoad
		/// seeds them with the not-run text when online.
		/// </summary>
		protected string APPLIEDCHANGESTESTS_STATIC = "";
        protected string APPLIEDCHANGESTESTS_ROTATE = "";
        /// <summary>
        /// Change summary built by CreatePendingChanges when called with first false.
        /// </summary>
        protected string APPLIEDCHANGESCHANGES = "";


		/// <summary>
		/// Snapshot of each parameter in parametersToWrite, taken once per show by
		/// CreatePendingChanges(true, ...) before the first stop command and cleared by OnPageShow.
		/// </summary>
		protected List<StoredValue> STOREDVALUES = new List<StoredValue>();
        /// <summary>
        /// Parameter IDs whose cached wizard value differs from the drive's, collected on show
        /// without duplicates.
        /// </summary>
        protected List<ParameterID> parametersToWrite = new List<ParameterID>();
        /// <summary>
        /// Each snapshot parameter written to the drive in step 2, keyed by ID so repeated tests
        /// add no duplicate; GetAppliedChanges reads it.
        /// </summary>
        protected Dictionary<ParameterID, StoredValue> m_ChangedParamValues = new Dictionary<ParameterID, StoredValue>(64);

        /// <summary>
        /// Cell styles used by AddTable; each call sets the same values on them again.
        /// </summary>
        private DataGridViewCellStyle m_dataGridViewCellStyle1 = new DataGridViewCellStyle();
        private DataGridViewCellStyle m_dataGridViewCellStyle2 = new DataGridViewCellStyle();
        private DataGridViewCellStyle m_dataGridViewCellStyle3 = new DataGridViewCellStyle();
 
        protected bool aborted = false;

		/// <summary>
		/// Parameter 520 value to restore on unshow. NeedToWrite is set once CheckMaxFwdSpdSet
		/// writes a new value, and Value then holds the internal value from before that write.
		/// </summary>
		protected ParamIDDValNeedwrite StoredMaxFwdSpeed = new ParamIDDValNeedwrite(new ParameterID(0, 520, ParameterType.RealParameter), 0, false);
        /// <summary>
        /// Parameter 324 as read on show; NeedToWrite marks that the port bit was added, and Value
        /// keeps the original so unshow can write it back.
        /// </summary>
        protected ParamIDValNeedwrite P_LogicMask = new ParamIDValNeedwrite(new ParameterID(0, 324, ParameterType.RealParameter), 0, false);

        /// <summary>
        /// Filled by EnableDriveControl and passed to driveControl before control starts.
        /// </summary>
        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo;
        #endregion

        #region OnLoad and OnPageShow, OnPageUnshow
        /// <summary>
        /// Read once in OnLoad; later methods branch on it without asking the device again.
        /// </summary>
        protected bool m_IsOnline;

        /// <summary>
        /// Seeds the test outcome texts and shows or hides the before/after tables according to
        /// whether the device is online.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.DeviceAccessObj.IsDeviceOnline(out m_IsOnline);
            // Check eNet or Utility
            if (m_IsOnline)
            {
                APPLIEDCHANGESTESTS_STATIC = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticNotRun;
                APPLIEDCHANGESTESTS_ROTATE = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateNotRun;
            }
            else
            {
                // Offline the texts are empty, so GetAppliedChanges lists no test lines.
                APPLIEDCHANGESTESTS_STATIC = String.Empty;
                APPLIEDCHANGESTESTS_ROTATE = String.Empty;
            }

            if (m_IsOnline)
            {
                this.tablePanel.Visible = true;
                this.tableLayoutPanel1.Visible = true;
                this.tableLayoutPanel2.Visible = true;
            }
            else
            {
                this.tablePanel.Visible = false;
                this.tableLayoutPanel1.Visible = false;
                this.tableLayoutPanel2.Visible = false;
            }
            base.OnLoad(e);
        }

		/// <summary>
		/// Resets the run state and uses the cached value of parameter 35 to decide which tests are
		/// allowed. It then gathers the parameters to snapshot, sets the port bit in parameter 324,
		/// hooks the status and error events and starts drive control.
		/// </summary>
		public override void OnPageShow()
		{
			base.OnPageShow();
			
			// Each show starts idle with no snapshot, so values captured on an earlier show are
			// never written.
			TuneStep = 0;
            parametersToWrite.Clear();
			STOREDVALUES.Clear();

			// Replaced rather than reused, so a restore pending from an earlier show is dropped
			// and CheckMaxFwdSpdSet starts with alreadyStored false.
			StoredMaxFwdSpeed = new ParamIDDValNeedwrite(new ParameterID(0, 520, ParameterType.RealParameter), 0, false);

			infoLabel.Visible = false;
			// The cached value of parameter 35 picks the branch below; cp is reused later for
			// parameter 125.
			CachedParameter cp = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 35, ParameterType.RealParameter));

            bool ReadOnly = false;

            abortTuneButton.Enabled = false;

			ReadOnly = DeviceAccessObj.ReadOnlyMode;

			// Offline returns before the events are hooked and drive control starts; OnPageUnshow
			// only unhooks when online, which matches.
			if (!m_IsOnline)
			{
				testPanel.Enabled = false;
				infoLabel.Visible = true;
                TorquePanel.Visible = false;
                TorquePanel.Enabled = false;
				infoLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.DriveOffline;
				return;
			}
			else if (ReadOnly)
			{
				// Read-only mode shows its message but, unlike offline, falls through to hook the
				// events and start drive control with the test panel disabled.
				testPanel.Enabled = false;
				infoLabel.Visible = true;
                TorquePanel.Visible = false;
                TorquePanel.Enabled = false;
				infoLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.ReadOnlyMode;
			}
			else
			{
                bool calulatePanelValues = false;
				// Values 0, 4 and 7 leave no test enabled; 5 and 6 allow only the rotate test; 10
				// keeps the static test off; 3 and any other value enable both. Only 0, 4, 7 and
				// 10 skip the parameter gathering below.
				if (cp.pi.nValue == 0 || cp.pi.nValue == 4 || cp.pi.nValue == 7)
				{
                    calulatePanelValues = false;

					testPanel.Enabled = false;
					
					TorquePanel.Visible = false;
					TorquePanel.Enabled = false;

                    staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.MotorControlModeNotSensitiveStatic;
                    rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.MotorControlModeNotSensitiveRotate;
                    
				}
				else if (cp.pi.nValue == 5 || cp.pi.nValue == 6)
				{
                    calulatePanelValues = true;

					testPanel.Enabled = true;

					RotateTuneButton.Enabled = true;
					StaticTuneButton.Enabled = false;
				
					TorquePanel.Visible = true;
					TorquePanel.Enabled = true;
				
                    staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.MotorControlModeNotSensitiveStatic;
					rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteUnknown;
				}
                else if (cp.pi.nValue == 10)
                {
                    calulatePanelValues = false;

                    testPanel.Enabled = true;
                    StaticTuneButton.Enabled = false;

                    TorquePanel.Visible = true;
                    TorquePanel.Enabled = true;

                    staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.MotorControlModeNotSensitiveStatic;

                    // For value 10, the value 10 is written to parameter 35 directly on the
                    // device, not through the wizard cache.
                    ParamIDValNeedwrite temppi = new ParamIDValNeedwrite(new ParameterID(0, 35, ParameterType.RealParameter), 0, false);
                    DeviceAccessObj.SetParameterValue(temppi.PID, 10);
                }
                else if (cp.pi.nValue == 3)
				{
                    calulatePanelValues = true;

					testPanel.Enabled = true;
					TorquePanel.Enabled = true;
                    TorquePanel.Visible = true;
					RotateTuneButton.Enabled = true;
					StaticTuneButton.Enabled = true;
					staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteUnknown;
					rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteUnknown;
				
				}
				else
				{
                    calulatePanelValues = true;

				    testPanel.Enabled = true;
                    TorquePanel.Enabled = true;
                    TorquePanel.Visible = true;
					RotateTuneButton.Enabled = true;
					StaticTuneButton.Enabled = true;
				}

                // (int)Tune_Type.Inertia is 4, so the before/after table shows for 4, 5, 6 and 10,
                // and the torque label wording switches on the same test.
                if (cp.pi.nValue == (int)Tune_Type.Inertia || cp.pi.nValue == 5
                    || cp.pi.nValue == 6 || cp.pi.nValue == 10)
                {
                    this.tablePanel.Visible = true;
                    this.tablePanel.Enabled = true;
                    TorqueDescLabel.Text = PF755_InertiaAutoTuneResources.PF755_InertiaAutoTune_page2.DecreaseAutotuneTorque;
                }
                else
                {
                    this.tablePanel.Visible = false;
                    TorqueDescLabel.Text = PF755_InertiaAutoTuneResources.PF755_InertiaAutoTune_page2.IncreaseAutotuneTorque;
                }


                // Each ID below is kept only when the wizard's cached value differs from the
                // drive's.
                if (calulatePanelValues)
                {
                    AddToParametersToWriteIfChanged(new ParameterID(0, 35, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 309, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 60, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 61, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 62, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 63, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 36, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 125, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 135, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 80, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 30, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 29, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 26, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 25, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 27, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 28, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 413, ParameterType.RealParameter));
                    AddToParametersToWriteIfChanged(new ParameterID(0, 31, ParameterType.RealParameter));

                    // Parameter 125's internal value packs a port and a parameter: 50123, for
                    // example, gives port 5 and parameter 123. Above 10000 the matching encoder
                    // page's parameter controls add their own changed IDs.
                    cp = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 125, false, false));
                    if (cp.InternalValue > 10000)
                    {
                        ParameterID pid = new ParameterID(cp.InternalValue / 10000, cp.InternalValue % 10000, false, true);
                        WizardPage encoderpage = (myparent as iPF750_encoderAddRemovable).GetExistingEncoderPage(pid);
                        AddToParametersToWriteIfChanged(encoderpage);
                    }

                    // P_LogicMask
                    {
                        // Sets the bit numbered by the connected port in parameter 324 if it is
                        // clear. With port 5 and value 1, the mask is 32 and the bit is clear, so
                        // 33 is written to the device and NeedToWrite stays true so that unshow
                        // writes 1 back.
                        DeviceAccessObj.GetParameterValue(P_LogicMask.PID, out P_LogicMask.Value);
                        int temp = 0;
                        DeviceAccessObj.GetConnectedPortValue(out temp);

                        P_LogicMask.NeedToWrite = !((P_LogicMask.Value & (1 << temp)) == (1 << temp));

                        if (P_LogicMask.NeedToWrite)
                        {
                            DeviceAccessObj.SetParameterValue(P_LogicMask.PID, P_LogicMask.Value | (1 << temp));
                        }
                    }
                }

			}

			this.StaticTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticTune;
			this.RotateTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateTune;
			// Both handlers are added on each online show and removed in OnPageUnshow, so a
			// show/unshow pair leaves no extra subscription.
			this.driveControl.ReceivedErrorMessage += new ZenmeTro.LostControlEventHandler(this.driveControl_ReceivedErrorMessage);
			this.driveControl.ReceivedStatusMessage += new ZenmeTro.StatusFeedbackEventHandler(this.driveControl_ReceivedStatusMessage);
			
			// Starting drive control makes the status messages arrive, and they drive the test
			// steps.
			EnableDriveControl();

            // Tooltips on the row name labels of the before/after grid give the parameter number
            // of each row.
            ToolTip LqA = new ToolTip();
            ToolTip LqB = new ToolTip();
            ToolTip LqC = new ToolTip();
            ToolTip LqD = new ToolTip();
            ToolTip LqE = new ToolTip();
            ToolTip LdF = new ToolTip();
            ToolTip LdG = new ToolTip();
            LqA.SetToolTip(this.label10, "[P1630 - Lq at 25% current]");
            LqB.SetToolTip(this.label19, "[P1631 - Lq at 50% current]");
            LqC.SetToolTip(this.label18, "[P1632 - Lq at 75% current]");
            LqD.SetToolTip(this.label20, "[P1633 - Lq at 100% current]");
            LqE.SetToolTip(this.label22, "[P1634 - Lq at 125% current]");
            LdF.SetToolTip(this.label21, "[P1635 - Ld for 0% current]");
            LdG.SetToolTip(this.label23, "[P1636 - Ld for 100% current]");
		}

        /// <summary>
        /// Compares the drive's value with the wizard's cached value for one ID; equal values or an
        /// ID already listed add nothing.
        /// </summary>
        private void AddToParametersToWriteIfChanged(ParameterID pid)
        {
            CachedParameter cp = ((RADrvAPIForm)Wizard).GetCachedParameter(pid);
            if (cp.DriveInternalValue != cp.InternalValue && !parametersToWrite.Contains(pid))
            {
                parametersToWrite.Add(pid);
            }        
        }

        /// <summary>
        /// Walks every parameter control on the given page and applies the single-ID check to each
        /// ID it uses; a null page adds nothing.
        /// </summary>
        private void AddToParametersToWriteIfChanged(WizardPage page)
        {
            if (page == null)
            {
                return;
            }
            List<IParameterControl> addControls;
            RADrvAPIForm.GetParameterControlsInControl(page, out addControls);

            foreach (IParameterControl control in addControls)
            {
                foreach (ParameterID itempid in control.GetUsedParameterIDs())
                {
                    AddToParametersToWriteIfChanged(itempid);
                }
            }
        }

		/// <summary>
		/// Stops drive control if it is running and, when writes are allowed, puts parameters 520
		/// and 324 back to the values they had before this page changed them. It then unhooks the
		/// drive events, and the buttons are re-enabled for the next show.
		/// </summary>
		public override void OnPageUnshow()
		{
            this.StaticTuneButton.Enabled = true;
            this.RotateTuneButton.Enabled = true;
            if (m_IsOnline)
            {
                if (this.driveControl.ControlThreadIsRunning)
                {
                    DisableDriveControl();
                }

                // Both restores go through the wizard's write path and are skipped entirely in
                // read-only mode.
                if (!DeviceAccessObj.ReadOnlyMode)
                {
                    if (StoredMaxFwdSpeed.NeedToWrite)
                    {
                        ((RADrvAPIForm)Wizard).WriteInternalValueToParameter((int)StoredMaxFwdSpeed.Value, StoredMaxFwdSpeed.PID, false);
                    }

                    if (P_LogicMask.NeedToWrite)
                    {
                        ((RADrvAPIForm)Wizard).WriteInternalValueToParameter((int)P_LogicMask.Value, P_LogicMask.PID, false);
                    }
                }
                driveControl.ReceivedErrorMessage -= new ZenmeTro.LostControlEventHandler(this.driveControl_ReceivedErrorMessage);
                driveControl.ReceivedStatusMessage -= new ZenmeTro.StatusFeedbackEventHandler(this.driveControl_ReceivedStatusMessage);
            }
			base.OnPageUnshow();				
		}
		#endregion

        #region Table

        /// <summary>
        /// Builds a read-only four-column grid (name, before, after, units) with one empty row,
        /// styled from the three shared cell styles. Its width is bounded by PanelChangeTables: a
        /// panel 600 wide gives a minimum of 550 and a maximum of 600 by the panel's height.
        /// </summary>
        private void AddTable()
        {
            DataGridView table = new DataGridView();
            table.AllowUserToAddRows = false;
            table.AllowUserToDeleteRows = false;
            table.AllowUserToResizeColumns = false;
            table.AllowUserToResizeRows = false;
            m_dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            m_dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            m_dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            m_dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            table.AlternatingRowsDefaultCellStyle = m_dataGridViewCellStyle1;

            table.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            table.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            table.BackgroundColor = System.Drawing.SystemColors.Window;
            table.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            table.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Single;
            table.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            m_dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            m_dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            m_dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            m_dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            m_dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            m_dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            table.ColumnHeadersDefaultCellStyle = m_dataGridViewCellStyle2;
            table.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            m_dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            m_dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            m_dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            m_dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            m_dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            m_dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            table.DefaultCellStyle = m_dataGridViewCellStyle3;
            table.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            table.EnableHeadersVisualStyles = false;
            table.MultiSelect = false;
            table.Name = "table";
            table.ReadOnly = true;
            table.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            table.RowHeadersVisible = false;
            table.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;

            table.MinimumSize = new System.Drawing.Size(PanelChangeTables.Width - 50, 0);
            table.MaximumSize = new System.Drawing.Size(PanelChangeTables.Width , PanelChangeTables.Height);

            table.Columns.Add("name", "Name");
            table.Columns.Add("beforeTune", "Before Tune");
            table.Columns.Add("afterTune", "After Tune");
            table.Columns.Add("units", "Units");
            table.Rows.Add();
        }
        #endregion

        #region Drive Control
		
		/// <summary>
		/// Reads the reference and feedback setup from the device and hands it to driveControl. It
		/// then starts control with reference text "5" and value 5 and checks parameter 933 for
		/// start inhibits.
		/// </summary>
		protected void EnableDriveControl()
		{
            DeviceAccessObj.GetReferenceOrFeedBackInfo(out referenceAndFeedbackInfo);
            driveControl.SetReferenceAndFeedbackInfo(referenceAndFeedbackInfo);

			driveControl.SetDriveReferenceText("5");
            driveControl.StartDriveControl(this.DeviceAccessObj, 5);
            
			CheckStartInhibit();
		}

		/// <summary>
		/// Leaves DriveLogicCommand at 1 and the reference at 0 before the control thread stops;
		/// the wait cursor covers the stop.
		/// </summary>
		protected void DisableDriveControl()
		{
			Cursor.Current = Cursors.WaitCursor;
			driveControl.DriveLogicCommand = 1;
			driveControl.DriveReference = 0;
						
			driveControl.StopDriveControl();
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Writes 18 and then 0 to DriveLogicCommand, leaving 0 as the standing command, and allows
		/// abort while the test runs.
		/// </summary>
		protected void StartDrive()
		{
            	driveControl.DriveLogicCommand = 18;
				driveControl.DriveLogicCommand = 0;
            

            abortTuneButton.Enabled = true;
		}
		
		/// <summary>
		/// Takes the first snapshot, if none exists, before anything is written, then writes 9 and
		/// then 0 to DriveLogicCommand and disables abort again.
		/// </summary>
		protected void StopDrive()
		{
			CreatePendingChanges(true, false); 

			driveControl.DriveLogicCommand = 9;
			driveControl.DriveLogicCommand = 0;

            abortTuneButton.Enabled = false;
		}

        /// <summary>
        /// Disables the static test for parameter 35 values 0, 4, 5, 6, 7 and 10, the same set
        /// OnPageShow leaves without it; every other value enables it.
        /// </summary>
        public void UpdateStaticTuneButton()
        {
            CachedParameter cp = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 35, ParameterType.RealParameter));

            if (cp.pi.nValue == 0 || cp.pi.nValue == 4 || cp.pi.nValue == 5 || cp.pi.nValue == 6 
                || cp.pi.nValue == 7 || cp.pi.nValue == 10)
            {
                this.StaticTuneButton.Enabled = false;
            }
            else
            {
                this.StaticTuneButton.Enabled = true;
            }
        }

		/// <summary>
		/// On loss of control both test buttons are disabled and drive control is stopped.
		/// </summary>
		private void driveControl_ReceivedErrorMessage(object sender, LostControlEventArgs e)
		{
			MessageBox.Show(PF755_AutoTuneResources.PF755_AutoTune_Page2.ControlErrorMessage,PF755_AutoTuneResources.PF755_AutoTune_Page2.ControlError,   
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
			this.StaticTuneButton.Enabled = false;
            this.RotateTuneButton.Enabled = false;
			DisableDriveControl();
		}
		
		/// <summary>
		/// Runs once per status message from driveControl and advances the test by at most one step
		/// each time, so the drive is polled at the message rate. Step 0 does nothing; when the
		/// abort flag is set, the run ends on the next message instead.
		/// </summary>
		protected void driveControl_ReceivedStatusMessage(object sender, StatusFeedbackEventArgs e)
		{
            int temp = 0;
            int temp2 = 0;
			int temp3;
			// On every message the rotate button follows bit 512 of parameter 936: clear enables
			// it, set disables it, whatever the click handlers set.
			DeviceAccessObj.GetParameterValue(new ParameterID(0, 936, ParameterType.RealParameter), out temp3);
			if ((temp3 & 512) == 0)
			{
                this.RotateTuneButton.Enabled = true;
			}
			else
			{
                this.RotateTuneButton.Enabled = false;
			}


			if (!aborted)
			{
				switch (TuneStep)
				{
					case 0:
						break;
					case 1:
                        // Waits for bit 2 of parameter 935 to clear after the stop command; after
                        // more than 200 messages the run is dropped with the UnableToStop message
                        // and the page goes idle.
                        DeviceAccessObj.GetParameterValue(new ParameterID(0, 935
                            , ParameterType.RealParameter), out temp);
						if ((temp & 2) == 0)
						{
							TuneStep = 2;
						}
						else if (Counter > 200)
						{
                    if (TuneType == Tune_Type.Static)
						    {
							    this.StaticTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticTune;
                                this.RotateTuneButton.Enabled = true;
						    }
                    else if (TuneType == Tune_Type.Rotate)
						    {
							    this.RotateTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateTune;
                                UpdateStaticTuneButton();
						    }
							TuneStep = 0;
							TuneType = Tune_Type.Ready;
							Counter = 0;
							Cursor.Current = Cursors.Default;
							MessageBox.Show(PF755_AutoTuneResources.PF755_AutoTune_Page2.UnableToStop);
						}
						Counter++;
						break;
					case 2:
                        // For a rotate test, parameter 520 may be raised without asking, before
                        // the snapshot values are written.
                        if (TuneType == Tune_Type.Rotate)
                        {
                            CheckMaxFwdSpdSet(false);
                        }
                        // Writes the wizard's cached values of the snapshot parameters to the
                        // drive so the test runs with the edited settings. Any failure shows the
                        // error and puts the page back to idle, and the test is not started.
                        try
                        {
                            foreach (StoredValue stv in STOREDVALUES)
                            {
                                ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(((RADrvAPIForm)Wizard).GetCachedParameter(stv.savedParameter).pi.nValue, stv.savedParameter);
                                // The dictionary keeps the first StoredValue for each ID, so
                                // repeated runs add no duplicate entries.
                                if (!m_ChangedParamValues.ContainsKey(stv.savedParameter))
                                {
                                    m_ChangedParamValues.Add(stv.savedParameter, stv);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (TuneType == Tune_Type.Static)
                            {
                                this.StaticTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticTune;
                                this.RotateTuneButton.Enabled = true;
                            }
                            else if (TuneType == Tune_Type.Rotate)
                            {
                                this.RotateTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateTune;
                                UpdateStaticTuneButton();
                            }
                            TuneStep = 0;
                            TuneType = Tune_Type.Ready;
                            Counter = 0;
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show(ex.Message);
                            break;
                        }
                        // Writing the test type to parameter 70 requests the test; steps 3 and 4
                        // watch the same parameter to see it end.
                        DeviceAccessObj.SetParameterValue(this.portNumber, 70, (int)TuneType);
						// The snapshot writes go in before ApplyChanges and the start command, and
						// Counter resets so step 3 gets its full 1000-message window.
						ApplyChanges();
						Counter = 0;
						TuneStep = 3;
                        
						StartDrive();
						break;
					case 3:
                        // Waits while parameter 70 still holds the test type, bit 128 of parameter
                        // 935 is clear and no more than 1000 messages have passed; once any of
                        // these stops holding, step 4 follows.
                        temp2 = (int)TuneType;
                        DeviceAccessObj.GetParameterValue(this.portNumber, 70, out temp2);
                        DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out temp);
                        if (temp2 == (int)TuneType && Counter <= 1000 && (temp & 128) != 128 )
						{
							Counter++;
							break;
						}
						TuneStep = 4;
						break;
					case 4:
                        DeviceAccessObj.GetParameterValue(this.portNumber, 70, out temp2);
                        DeviceAccessObj.GetParameterValue(new ParameterID(0, 935, ParameterType.RealParameter), out temp);
                        // Success needs 0 in parameter 70 with bit 128 clear. A value of 1 means
                        // failure; any other value means a fault if bit 128 is set and otherwise a
                        // timeout. After a 1000-message wait, parameter 70 still holds 2 or 3, so
                        // with no fault bit the timeout texts are used.
                        if (temp2 == 0 && (temp & 128) != 128 )
						{
                            if (TuneType == Tune_Type.Static)
                            {
                                staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteYes;
                                staticcompletedPicture.Visible = true;

                                APPLIEDCHANGESTESTS_STATIC = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticSuccess;

                            }
                            else if (TuneType == Tune_Type.Rotate)
                            {
                                rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteYes;
                                rotatecompletedPicture.Visible = true;

                                APPLIEDCHANGESTESTS_ROTATE = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateSuccess;

                                UpdateStaticTuneButton();
                            }
							
						}
                        else if (temp2 == 1)
						{
							if (TuneType == Tune_Type.Static)
							{
								staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteNo;
								APPLIEDCHANGESTESTS_STATIC = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticFailed;
							}
							else if (TuneType == Tune_Type.Rotate)
							{
								rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteNo;
								APPLIEDCHANGESTESTS_ROTATE = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateFailed;

                                UpdateStaticTuneButton();
							}

							// Bit 128 of parameter 935 decides between clearing the device fault
							// with the fault panel shown, and showing the result panel.
							int testBit = 128;
							if ((temp & testBit) == testBit)
							{

								DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);
								faultPanel.Visible = true;
								calculatePanel.Visible = false;
								calculatePanel.Enabled = false;
							}
							else
							{
								faultPanel.Visible = false;
								calculatePanel.Visible = true;
								calculatePanel.Enabled = true;
							}
						}
						else 
						{
							int testBit = 128;
							if ( (temp & testBit) == testBit)
							{

								DeviceAccessObj.ClearDeviceFaultOrEvent(portNumber);

								if (TuneType == Tune_Type.Static)
								{
									staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteFault;
									APPLIEDCHANGESTESTS_STATIC = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticFaulted;
								}
								else if (TuneType == Tune_Type.Rotate)
								{
									rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteFault;
									APPLIEDCHANGESTESTS_ROTATE = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateFaulted;

                                    UpdateStaticTuneButton();
								}
							}
							else 
							{
								if (TuneType == Tune_Type.Static)
								{
									staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteTimeout;
									APPLIEDCHANGESTESTS_STATIC = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticTimeout;
								}
								else if (TuneType == Tune_Type.Rotate)
								{
									rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteTimeout;
									APPLIEDCHANGESTESTS_ROTATE = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateTimeout;

                                    UpdateStaticTuneButton();
								}
							}
						}
						// Every outcome goes on to step 5 through a stop command.
						TuneStep = 5;
						Counter = 0;
       
						StopDrive();
						break;
					case 5:
                        // Same stop wait as step 1, but reads parameter 935 on this page's port
                        // number rather than port 0.
                        DeviceAccessObj.GetParameterValue(this.portNumber, 935, out temp);
						if ((temp & 2) == 0)
						{
							TuneStep = 6;
						}
						else if (Counter > 200)
						{
                            if (TuneType == Tune_Type.Static)
                            {
                                this.StaticTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticTune;
                                this.RotateTuneButton.Enabled = true;
                            }
                            else if (TuneType == Tune_Type.Rotate)
                            {
                                this.RotateTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateTune;
                                UpdateStaticTuneButton();
                            }
							TuneStep = 0;
							TuneType = Tune_Type.Ready;
							Counter = 0;
							Cursor.Current = Cursors.Default;
							MessageBox.Show(PF755_AutoTuneResources.PF755_AutoTune_Page2.UnableToStop);
						}
						Counter++;
						break;
					case 6:
                        // Builds the change summary from the snapshot, then refreshes the result
                        // boxes for parameters 73, 75 and, when its box is enabled, 74 from the
                        // wizard cache.
                        if (TuneType == Tune_Type.Static)
                        {
                            CreatePendingChanges(false, false); 
                        }
                        else if (TuneType == Tune_Type.Rotate)
                        {
                            CreatePendingChanges(false, true); 
                        }
						this.irvoltagedropTextBox.Text = (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 73)).Value.ToString();
						this.fluxcurrentrefTextBox.Text = (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 75)).Value.ToString();
						if (this.ixovoltagedropTextBox.Enabled)
						{
							this.ixovoltagedropTextBox.Text = (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 74)).Value.ToString();
						}
                        if (TuneType == Tune_Type.Static)
                        {
                            this.StaticTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.StaticTune;
                            this.RotateTuneButton.Enabled = true;
                        }
                        else if (TuneType == Tune_Type.Rotate)
                        {
                            this.RotateTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateTune;
                            UpdateStaticTuneButton();
                        }
                            // The after column is read from the drive after each finished run, so
                            // the next rotate click can move it into the before column.
                            recordTableAfterValues();
						TuneStep = 0;
						TuneType = Tune_Type.Ready;
						Counter = 0;
						this.RotateTuneButton.Enabled = true;
						Cursor.Current = Cursors.Default;
						break;
				}
			}
			else
			{
                
                // The flag set by the abort button is consumed here: the running test's label
                // shows the abort text and the page returns to idle with fresh after values.
                if (TuneType == Tune_Type.Rotate)
                {
                    this.rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteAbort;
                }
                if (TuneType == Tune_Type.Static)
                {
                    this.staticcompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteAbort;
                }
				aborted = false;
                    recordTableAfterValues();
				TuneStep = 0;
				TuneType = Tune_Type.Ready;
				Counter = 0;
				this.RotateTuneButton.Enabled = true;
                UpdateStaticTuneButton();
				Cursor.Current = Cursors.Default;
			}
		}
        /// <summary>
        /// Makes parameter 520 at least 70% of parameter 27 when parameter 300's original value is
        /// 0, and of parameter 28 otherwise. With parameter 28 at 1750 the floor is 1225, so 1000
        /// is raised to 1225. A failed parse leaves 0, so an unreadable parameter 520 counts as too
        /// low against any positive floor. With showUI false the change is made without asking.
        /// </summary>
        protected void CheckMaxFwdSpdSet(bool showUI)
        {
            bool needChange = false;
            // A write made by an earlier call on this show stays marked, so the value from
            // before the first write is restored on unshow.
            bool alreadyStored = StoredMaxFwdSpeed.NeedToWrite;
            int originalInternalVal = (int)StoredMaxFwdSpeed.Value;

            bool lowRPM = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 300, ParameterType.RealParameter)).OriginalInternalValue == 0;
            double newMaxFwdEngineeringValue = 0.0;
            double maxfwdspeedV;
                Double.TryParse(((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 520, ParameterType.RealParameter)).DriveEngineeringValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out maxfwdspeedV);
            if (lowRPM)
            {
                double basefreq;
                Double.TryParse(((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 27, ParameterType.RealParameter)).DriveEngineeringValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out basefreq);
                if (maxfwdspeedV < 0.7 * basefreq)
                {
                    needChange = true;
                    newMaxFwdEngineeringValue = 0.7 * basefreq;
                }
            }
            else
            {
                double ratedspeed;
                    Double.TryParse(((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 28, ParameterType.RealParameter)).DriveEngineeringValue, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out ratedspeed);
                if (maxfwdspeedV < 0.7 * ratedspeed)
                {
                    needChange = true;
                    newMaxFwdEngineeringValue = 0.7 * ratedspeed;
                }
            }

            if (needChange)
            {
                DialogResult msgResulyt = DialogResult.Yes;
                if (showUI)
                {
                    msgResulyt = MessageBox.Show(PF755_AutoTuneResources.PF755_AutoTune_Page2.MotorSpeed70percent,PF755_AutoTuneResources.PF755_AutoTune_Page2.MaxForwardSpeed,MessageBoxButtons.YesNo);
                }

                if (msgResulyt == DialogResult.Yes)
                {
                    StoredMaxFwdSpeed.Value = newMaxFwdEngineeringValue;
 
                    StoredMaxFwdSpeed.NeedToWrite = true;
                    // Value briefly holds the new engineering value for the write, then takes the
                    // internal value from before the first write on this show, which OnPageUnshow
                    // restores.
                    int temp = alreadyStored ? originalInternalVal : ((RADrvAPIForm)Wizard).GetCachedParameter(StoredMaxFwdSpeed.PID).InternalValue;
                    ( (RADrvAPIForm)Wizard ).WriteStringValueToParameter(StoredMaxFwdSpeed.Value.ToString(), StoredMaxFwdSpeed.PID);
                    StoredMaxFwdSpeed.Value= temp;
                }
            }
        }

		/// <summary>
		/// Hides the fault panel, then shows the test panels only when parameter 933 reads 0; any
		/// other value disables testing and shows the start-inhibit message.
		/// </summary>
		protected void CheckStartInhibit()
		{
			faultPanel.Visible = false;

			int temp;
			DeviceAccessObj.GetParameterValue(new ParameterID(0, 933, ParameterType.RealParameter), out temp);
			if (temp == 0)
			{
				testPanel.Visible = true;
				checkPanel.Visible = true;
			}
			else
			{
				testPanel.Enabled = false;
				infoLabel.Visible = true;
				infoLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.StartInhibits;
			}
		}
        #endregion

        #region Event Handlers
		/// <summary>
		/// Starts a static run only from idle: it takes the snapshot, sets step 1 and sends the
		/// stop command that step 1 waits on. Clicks during a run do nothing.
		/// </summary>
		private void StaticTuneButton_Click(System.Object sender, System.EventArgs e)
		{
			staticcompletedPicture.Visible = false;
			if (TuneStep == 0)
			{
				TuneType = Tune_Type.Static;
				this.StaticTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.PleaseWait;
				this.StaticTuneButton.Refresh();
				this.RotateTuneButton.Enabled = false;
				Cursor.Current = Cursors.WaitCursor;
				CreatePendingChanges(true, false ); 
				Counter = 0;
                if (!m_EverTuned)
                {
                    APPLIEDCHANGESTESTS_STATIC = string.Empty;
                }
                m_EverTuned = true;
				TuneStep = 1;
				StopDrive();
			}
		}

        /// <summary>
        /// Starts a rotate run the same way as the static one, but first prepares the before/after
        /// grid.
        /// </summary>
        private void RotateTuneButton_Click(System.Object sender, System.EventArgs e)
		{
			rotatecompletedPicture.Visible = false;
            if (TuneStep == 0)
            {
                TuneType = Tune_Type.Rotate;
                this.RotateTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.PleaseWait;
                this.RotateTuneButton.Refresh();
                this.rotatecompletedLabel.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.TestCompleteUnknown;
                this.StaticTuneButton.Enabled = false;
                // A one-space after column means no result yet, so the before column is read from
                // the drive. Otherwise the previous after values become the new before values and
                // the after column is blanked, so each run compares against the one before it.
                if (this.after25.Text == " ")
                {
                    this.recordTableBeforeValues();
                }
                else
                {
                    this.before25.Text = this.after25.Text;
                    this.after25.Text = " ";
                    this.before50.Text = this.after50.Text;
                    this.after50.Text = " ";
                    this.before75.Text = this.after75.Text;
                    this.after75.Text = " ";
                    this.beforeLq100.Text = this.afterLq100.Text;
                    this.afterLq100.Text = " ";
                    this.before125.Text = this.after125.Text;
                    this.after125.Text = " ";
                    this.before0.Text = this.after0.Text;
                    this.after0.Text = " ";
                    this.beforeLd100.Text = this.afterLd100.Text;
                    this.afterLd100.Text = " ";
                }
                Cursor.Current = Cursors.WaitCursor;
                CreatePendingChanges(true, false);
                Counter = 0;
                if (!m_EverTuned)
                {
                    APPLIEDCHANGESTESTS_ROTATE = string.Empty;
                }
                m_EverTuned = true;
                TuneStep = 1;
                StopDrive();
            }
		}


        /// <summary>
        /// With first true, it snapshots every parameter in parametersToWrite once; later calls
        /// with first true do nothing while STOREDVALUES has entries. With first false, it joins
        /// each non-empty update string, indented three spaces, one per line, and sets Dirty by
        /// whether any exists; two snapshots with one change give the ChangesMade heading and one
        /// line.
        /// </summary>
        protected void CreatePendingChanges(bool first, bool rotate)
		{                                               
			if (first && STOREDVALUES.Count == 0)
			{
                foreach (ParameterID pid in parametersToWrite)
                {
                    STOREDVALUES.Add(new StoredValue(pid, base.Wizard, base.DeviceAccessObj));
                }
			}
            else if(!first)
			{
				APPLIEDCHANGESCHANGES = string.Empty;

                foreach (StoredValue stv in STOREDVALUES)
				{
                    if (stv.CreateUpdatedString().Length > 0)
					{
                        APPLIEDCHANGESCHANGES = APPLIEDCHANGESCHANGES + "   " + stv.CreateUpdatedString() + System.Environment.NewLine;
					}
				}
				if (APPLIEDCHANGESCHANGES == string.Empty)
				{
                    base.Dirty = false;
                    APPLIEDCHANGESCHANGES = PF755_AutoTuneResources.PF755_AutoTune_Page2.NoChanges + System.Environment.NewLine;
				}
				else
				{
                    base.Dirty = true;
                    APPLIEDCHANGESCHANGES = PF755_AutoTuneResources.PF755_AutoTune_Page2.ChangesMade + System.Environment.NewLine + APPLIEDCHANGESCHANGES;
				}
			}
		}

        /// <summary>
        /// Lists, in order, the static and rotate outcome texts when not empty, an update string
        /// for each parameter written in step 2 whose cached value still differs from its original,
        /// and the base page's changes.
        /// </summary>
        public override ArrayList GetAppliedChanges()
        {
            ArrayList alChanges = new ArrayList();

            if (APPLIEDCHANGESTESTS_STATIC != string.Empty)
            {
                alChanges.Add(APPLIEDCHANGESTESTS_STATIC);
            }
            if (APPLIEDCHANGESTESTS_ROTATE != string.Empty)
            {
                alChanges.Add(APPLIEDCHANGESTESTS_ROTATE);
            }
            foreach (StoredValue stv in this.m_ChangedParamValues.Values)
            {
                CachedParameter cp = ((RADrvAPIForm)base.Wizard).GetCachedParameter(stv.savedParameter);
                if (cp != null && cp.OriginalInternalValue != cp.InternalValue)
                {
                    alChanges.Add(stv.CreateUpdatedString());
                }
            }
            alChanges.AddRange(base.GetAppliedChanges());

            return alChanges;
        }
        #endregion

        #region Tables
        /// <summary>
        /// Reads parameters 1630 to 1636 from the drive as engineering strings into the before
        /// column, top row first.
        /// </summary>
        private void recordTableBeforeValues()
        {
            string tempstring;

            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1630, ParameterType.RealParameter), out tempstring);
                    this.before25.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1631, ParameterType.RealParameter), out tempstring);
                    this.before50.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1632, ParameterType.RealParameter), out tempstring);
                    this.before75.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1633, ParameterType.RealParameter), out tempstring);
                    this.beforeLq100.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1634, ParameterType.RealParameter), out tempstring);
                    this.before125.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1635, ParameterType.RealParameter), out tempstring);
                    this.before0.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1636, ParameterType.RealParameter), out tempstring);
                    this.beforeLd100.Text = tempstring;
        }
        /// <summary>
        /// Same reads as the before column, into the after column.
        /// </summary>
        private void recordTableAfterValues()
        {
            string tempstring;

            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1630, ParameterType.RealParameter), out tempstring);
                    this.after25.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1631, ParameterType.RealParameter), out tempstring);
                    this.after50.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1632, ParameterType.RealParameter), out tempstring);
                    this.after75.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1633, ParameterType.RealParameter), out tempstring);
                    this.afterLq100.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1634, ParameterType.RealParameter), out tempstring);
                    this.after125.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1635, ParameterType.RealParameter), out tempstring);
                    this.after0.Text = tempstring;
            base.DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(0, 1636, ParameterType.RealParameter), out tempstring);
                    this.afterLd100.Text = tempstring;
        }
        #endregion

		/// <summary>
		/// Sends the stop and sets aborted; the next status message resets the step machine, so
		/// TuneStep stays non-zero until then and new test clicks do nothing.
		/// </summary>
		private void abortTuneButton_Click(object sender, EventArgs e)
		{
			StopDrive();
			aborted = true;
			recordTableAfterValues();

			abortTuneButton.Enabled = false;
			RotateTuneButton.Enabled = true;
            RotateTuneButton.Text = PF755_AutoTuneResources.PF755_AutoTune_Page2.RotateTune;
		}

	
        #region Windows Form Designer generated code
		protected System.Windows.Forms.Label Label2;
        protected System.Windows.Forms.Label Label6;
        protected System.Windows.Forms.RichTextBox RichTextBox1;
        protected System.Windows.Forms.RichTextBox CautionText;
        /// <summary>
        /// Source of the status and error events that drive the step machine.
        /// </summary>
        protected RADrvWizardControls.DriveControl driveControl;
        protected System.Windows.Forms.Label titleLabel;
        protected System.Windows.Forms.Panel testPanel;
        internal System.Windows.Forms.Label infoLabel;
        protected System.Windows.Forms.Panel Panel1;
        protected System.Windows.Forms.PictureBox rotatecompletedPicture;
        protected System.Windows.Forms.Label rotatecompletedLabel;
        protected System.Windows.Forms.Label Label1;
        protected System.Windows.Forms.Panel checkPanel;
        protected System.Windows.Forms.PictureBox staticcompletedPicture;
        protected System.Windows.Forms.Label staticcompletedLabel;
        protected System.Windows.Forms.Button StaticTuneButton;
        protected System.Windows.Forms.Button RotateTuneButton;
        protected System.Windows.Forms.Panel calculatePanel;
        protected RADrvWizardControls.ParameterTextBox ixovoltagedropTextBox;
        protected RADrvWizardControls.ParameterTextBox irvoltagedropTextBox;
        protected System.Windows.Forms.Label Label4;
        protected RADrvWizardControls.ParameterTextBox fluxcurrentrefTextBox;
        private RADrvWizardControls.ParameterDescUnits parameterDescUnits2;
        private RADrvWizardControls.ParameterDescUnits parameterDescUnits3;
        private RADrvWizardControls.ParameterDescUnits parameterDescUnits1;
        protected System.Windows.Forms.Panel faultPanel;
        protected System.Windows.Forms.Label Label8;
        protected System.Windows.Forms.Panel TorquePanel;
        private RADrvWizardControls.ParameterDescUnits parameterDescUnits4;
        protected RADrvWizardControls.ParameterTextBox torqueTextBox;
        protected System.Windows.Forms.Label TorqueDescLabel;
		protected Button abortTuneButton;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Ready marks idle; Static and Rotate are written to parameter 70 to request a test, and
		/// Inertia is compared against parameter 35 in OnPageShow.
		/// </summary>
		public enum Tune_Type
		{
			Ready = 0,
			Calculate = 1,		
			Static = 2,
			Rotate = 3,
            Inertia = 4,
		}


        private Panel PanelChangeTables;
        private Label noChangesLabel;
        private Panel tablePanel;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label3;
        private Label label7;
        private Label label5;
        private Label label9;
        private Label label23;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private Label label17;
        private Label label10;
        private Label label20;
        private Label label19;
        private Label label18;
        private Label label22;
        private Label label21;
        private Label beforeLd100;
        private Label before0;
        private Label before125;
        private Label before75;
        private Label before50;
        private Label label11;
        private Label before25;
        private TableLayoutPanel tableLayoutPanel2;
        private Label afterLq100;
        private Label after0;
        private Label after125;
        private Label beforeLq100;
        private Label after75;
        private Label after50;
        private Label after25;
        private Label afterLd100;
		

		/// <summary>
		/// Disposes the designer components when disposing, then the base page.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// The four parameter text boxes bind to parameters 73, 74, 75 and 71 on port 0.
		/// tableLayoutPanel2 places name labels in column 0, before values in column 1, after
		/// values in column 2 and units in column 3, across rows 0 to 6.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_AutoTune));
            this.Label2 = new System.Windows.Forms.Label();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.Label6 = new System.Windows.Forms.Label();
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.testPanel = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.StaticTuneButton = new System.Windows.Forms.Button();
            this.RotateTuneButton = new System.Windows.Forms.Button();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.rotatecompletedPicture = new System.Windows.Forms.PictureBox();
            this.rotatecompletedLabel = new System.Windows.Forms.Label();
            this.checkPanel = new System.Windows.Forms.Panel();
            this.abortTuneButton = new System.Windows.Forms.Button();
            this.staticcompletedPicture = new System.Windows.Forms.PictureBox();
            this.staticcompletedLabel = new System.Windows.Forms.Label();
            this.calculatePanel = new System.Windows.Forms.Panel();
            this.faultPanel = new System.Windows.Forms.Panel();
            this.Label4 = new System.Windows.Forms.Label();
            this.PanelChangeTables = new System.Windows.Forms.Panel();
            this.noChangesLabel = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.parameterDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
            this.ixovoltagedropTextBox = new RADrvWizardControls.ParameterTextBox();
            this.parameterDescUnits3 = new RADrvWizardControls.ParameterDescUnits();
            this.fluxcurrentrefTextBox = new RADrvWizardControls.ParameterTextBox();
            this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
            this.irvoltagedropTextBox = new RADrvWizardControls.ParameterTextBox();
            this.TorquePanel = new System.Windows.Forms.Panel();
            this.parameterDescUnits4 = new RADrvWizardControls.ParameterDescUnits();
            this.torqueTextBox = new RADrvWizardControls.ParameterTextBox();
            this.TorqueDescLabel = new System.Windows.Forms.Label();
            this.tablePanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.after0 = new System.Windows.Forms.Label();
            this.after125 = new System.Windows.Forms.Label();
            this.afterLq100 = new System.Windows.Forms.Label();
            this.beforeLq100 = new System.Windows.Forms.Label();
            this.after75 = new System.Windows.Forms.Label();
            this.after50 = new System.Windows.Forms.Label();
            this.after25 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.before0 = new System.Windows.Forms.Label();
            this.before125 = new System.Windows.Forms.Label();
            this.before75 = new System.Windows.Forms.Label();
            this.before50 = new System.Windows.Forms.Label();
            this.afterLd100 = new System.Windows.Forms.Label();
            this.before25 = new System.Windows.Forms.Label();
            this.beforeLd100 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.testPanel.SuspendLayout();
            this.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotatecompletedPicture)).BeginInit();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).BeginInit();
            this.calculatePanel.SuspendLayout();
            this.faultPanel.SuspendLayout();
            this.PanelChangeTables.SuspendLayout();
            this.parameterDescUnits2.SuspendLayout();
            this.parameterDescUnits3.SuspendLayout();
            this.parameterDescUnits1.SuspendLayout();
            this.TorquePanel.SuspendLayout();
            this.parameterDescUnits4.SuspendLayout();
            this.tablePanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // driveControl
            // 
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.DriveLogicCommand = 0;
            this.driveControl.Name = "driveControl";
            // 
            // Label6
            // 
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Name = "Label6";
            // 
            // RichTextBox1
            // 
            resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
            this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBox1.Name = "RichTextBox1";
            this.RichTextBox1.ReadOnly = true;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // CautionText
            // 
            resources.ApplyResources(this.CautionText, "CautionText");
            this.CautionText.BackColor = System.Drawing.SystemColors.Control;
            this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CautionText.Name = "CautionText";
            this.CautionText.ReadOnly = true;
            // 
            // testPanel
            // 
            resources.ApplyResources(this.testPanel, "testPanel");
            this.testPanel.Controls.Add(this.infoLabel);
            this.testPanel.Controls.Add(this.Label1);
            this.testPanel.Controls.Add(this.StaticTuneButton);
            this.testPanel.Controls.Add(this.RotateTuneButton);
            this.testPanel.Controls.Add(this.Panel1);
            this.testPanel.Controls.Add(this.checkPanel);
            this.testPanel.Name = "testPanel";
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // StaticTuneButton
            // 
            resources.ApplyResources(this.StaticTuneButton, "StaticTuneButton");
            this.StaticTuneButton.Name = "StaticTuneButton";
            this.StaticTuneButton.Click += new System.EventHandler(this.StaticTuneButton_Click);
            // 
            // RotateTuneButton
            // 
            resources.ApplyResources(this.RotateTuneButton, "RotateTuneButton");
            this.RotateTuneButton.Name = "RotateTuneButton";
            this.RotateTuneButton.Click += new System.EventHandler(this.RotateTuneButton_Click);
            // 
            // Panel1
            // 
            resources.ApplyResources(this.Panel1, "Panel1");
            this.Panel1.Controls.Add(this.rotatecompletedPicture);
            this.Panel1.Controls.Add(this.rotatecompletedLabel);
            this.Panel1.Name = "Panel1";
            // 
            // rotatecompletedPicture
            // 
            resources.ApplyResources(this.rotatecompletedPicture, "rotatecompletedPicture");
            this.rotatecompletedPicture.Name = "rotatecompletedPicture";
            this.rotatecompletedPicture.TabStop = false;
            // 
            // rotatecompletedLabel
            // 
            resources.ApplyResources(this.rotatecompletedLabel, "rotatecompletedLabel");
            this.rotatecompletedLabel.Name = "rotatecompletedLabel";
            // 
            // checkPanel
            // 
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.Controls.Add(this.abortTuneButton);
            this.checkPanel.Controls.Add(this.staticcompletedPicture);
            this.checkPanel.Controls.Add(this.staticcompletedLabel);
            this.checkPanel.Name = "checkPanel";
            // 
            // abortTuneButton
            // 
            resources.ApplyResources(this.abortTuneButton, "abortTuneButton");
            this.abortTuneButton.Name = "abortTuneButton";
            this.abortTuneButton.Click += new System.EventHandler(this.abortTuneButton_Click);
            // 
            // staticcompletedPicture
            // 
            resources.ApplyResources(this.staticcompletedPicture, "staticcompletedPicture");
            this.staticcompletedPicture.Name = "staticcompletedPicture";
            this.staticcompletedPicture.TabStop = false;
            // 
            // staticcompletedLabel
            // 
            resources.ApplyResources(this.staticcompletedLabel, "staticcompletedLabel");
            this.staticcompletedLabel.Name = "staticcompletedLabel";
            // 
            // calculatePanel
            // 
            resources.ApplyResources(this.calculatePanel, "calculatePanel");
            this.calculatePanel.Controls.Add(this.faultPanel);
            this.calculatePanel.Controls.Add(this.parameterDescUnits2);
            this.calculatePanel.Controls.Add(this.parameterDescUnits3);
            this.calculatePanel.Controls.Add(this.parameterDescUnits1);
            this.calculatePanel.Name = "calculatePanel";
            // 
            // faultPanel
            // 
            resources.ApplyResources(this.faultPanel, "faultPanel");
            this.faultPanel.Controls.Add(this.Label4);
            this.faultPanel.Controls.Add(this.PanelChangeTables);
            this.faultPanel.Controls.Add(this.Label8);
            this.faultPanel.Name = "faultPanel";
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // PanelChangeTables
            // 
            resources.ApplyResources(this.PanelChangeTables, "PanelChangeTables");
            this.PanelChangeTables.Controls.Add(this.noChangesLabel);
            this.PanelChangeTables.Name = "PanelChangeTables";
            // 
            // noChangesLabel
            // 
            resources.ApplyResources(this.noChangesLabel, "noChangesLabel");
            this.noChangesLabel.Name = "noChangesLabel";
            // 
            // Label8
            // 
            resources.ApplyResources(this.Label8, "Label8");
            this.Label8.Name = "Label8";
            // 
            // parameterDescUnits2
            // 
            this.parameterDescUnits2.Controls.Add(this.ixovoltagedropTextBox);
            resources.ApplyResources(this.parameterDescUnits2, "parameterDescUnits2");
            this.parameterDescUnits2.Name = "parameterDescUnits2";
            this.parameterDescUnits2.ParameterID = new ZenmeTro.ParameterID(0, 74, ZenmeTro.ParameterType.RealParameter);
            // 
            // ixovoltagedropTextBox
            // 
            this.ixovoltagedropTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.ixovoltagedropTextBox, "ixovoltagedropTextBox");
            this.ixovoltagedropTextBox.Name = "ixovoltagedropTextBox";
            this.ixovoltagedropTextBox.OverrideParameterBounds = false;
            this.ixovoltagedropTextBox.ParameterID = new ZenmeTro.ParameterID(0, 74, ZenmeTro.ParameterType.RealParameter);
            this.ixovoltagedropTextBox.ParameterNumber = 74;
            this.ixovoltagedropTextBox.PortNumber = 0;
            this.ixovoltagedropTextBox.UserEngMaxValue = "0";
            this.ixovoltagedropTextBox.UserEngMinValue = "0";
            this.ixovoltagedropTextBox.UserInternalMaxValue = 0;
            this.ixovoltagedropTextBox.UserInternalMinValue = 0;
            // 
            // parameterDescUnits3
            // 
            this.parameterDescUnits3.Controls.Add(this.fluxcurrentrefTextBox);
            resources.ApplyResources(this.parameterDescUnits3, "parameterDescUnits3");
            this.parameterDescUnits3.Name = "parameterDescUnits3";
            this.parameterDescUnits3.ParameterID = new ZenmeTro.ParameterID(0, 75, ZenmeTro.ParameterType.RealParameter);
            // 
            // fluxcurrentrefTextBox
            // 
            this.fluxcurrentrefTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.fluxcurrentrefTextBox, "fluxcurrentrefTextBox");
            this.fluxcurrentrefTextBox.Name = "fluxcurrentrefTextBox";
            this.fluxcurrentrefTextBox.OverrideParameterBounds = false;
            this.fluxcurrentrefTextBox.ParameterID = new ZenmeTro.ParameterID(0, 75, ZenmeTro.ParameterType.RealParameter);
            this.fluxcurrentrefTextBox.ParameterNumber = 75;
            this.fluxcurrentrefTextBox.PortNumber = 0;
            this.fluxcurrentrefTextBox.UserEngMaxValue = "0";
            this.fluxcurrentrefTextBox.UserEngMinValue = "0";
            this.fluxcurrentrefTextBox.UserInternalMaxValue = 0;
            this.fluxcurrentrefTextBox.UserInternalMinValue = 0;
            // 
            // parameterDescUnits1
            // 
            this.parameterDescUnits1.Controls.Add(this.irvoltagedropTextBox);
            resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
            this.parameterDescUnits1.Name = "parameterDescUnits1";
            this.parameterDescUnits1.ParameterID = new ZenmeTro.ParameterID(0, 73, ZenmeTro.ParameterType.RealParameter);
            this.parameterDescUnits1.Tag = "";
            // 
            // irvoltagedropTextBox
            // 
            this.irvoltagedropTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.irvoltagedropTextBox, "irvoltagedropTextBox");
            this.irvoltagedropTextBox.Name = "irvoltagedropTextBox";
            this.irvoltagedropTextBox.OverrideParameterBounds = false;
            this.irvoltagedropTextBox.ParameterID = new ZenmeTro.ParameterID(0, 73, ZenmeTro.ParameterType.RealParameter);
            this.irvoltagedropTextBox.ParameterNumber = 73;
            this.irvoltagedropTextBox.PortNumber = 0;
            this.irvoltagedropTextBox.UserEngMaxValue = "0";
            this.irvoltagedropTextBox.UserEngMinValue = "0";
            this.irvoltagedropTextBox.UserInternalMaxValue = 0;
            this.irvoltagedropTextBox.UserInternalMinValue = 0;
            // 
            // TorquePanel
            // 
            resources.ApplyResources(this.TorquePanel, "TorquePanel");
            this.TorquePanel.Controls.Add(this.parameterDescUnits4);
            this.TorquePanel.Controls.Add(this.TorqueDescLabel);
            this.TorquePanel.Name = "TorquePanel";
            // 
            // parameterDescUnits4
            // 
            this.parameterDescUnits4.Controls.Add(this.torqueTextBox);
            resources.ApplyResources(this.parameterDescUnits4, "parameterDescUnits4");
            this.parameterDescUnits4.Name = "parameterDescUnits4";
            this.parameterDescUnits4.ParameterID = new ZenmeTro.ParameterID(0, 71, ZenmeTro.ParameterType.RealParameter);
            // 
            // torqueTextBox
            // 
            this.torqueTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.torqueTextBox, "torqueTextBox");
            this.torqueTextBox.Name = "torqueTextBox";
            this.torqueTextBox.OverrideParameterBounds = false;
            this.torqueTextBox.ParameterID = new ZenmeTro.ParameterID(0, 71, ZenmeTro.ParameterType.RealParameter);
            this.torqueTextBox.ParameterNumber = 71;
            this.torqueTextBox.PortNumber = 0;
            this.torqueTextBox.UserEngMaxValue = "0";
            this.torqueTextBox.UserEngMinValue = "0";
            this.torqueTextBox.UserInternalMaxValue = 0;
            this.torqueTextBox.UserInternalMinValue = 0;
            // 
            // TorqueDescLabel
            // 
            resources.ApplyResources(this.TorqueDescLabel, "TorqueDescLabel");
            this.TorqueDescLabel.Name = "TorqueDescLabel";
            // 
            // tablePanel
            // 
            this.tablePanel.Controls.Add(this.tableLayoutPanel1);
            this.tablePanel.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.tablePanel, "tablePanel");
            this.tablePanel.Name = "tablePanel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.Controls.Add(this.label3, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label7, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.after0, 2, 5);
            this.tableLayoutPanel2.Controls.Add(this.after125, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.afterLq100, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.beforeLq100, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.after75, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.after50, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.after25, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.label10, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label11, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.label12, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.label13, 3, 2);
            this.tableLayoutPanel2.Controls.Add(this.label14, 3, 3);
            this.tableLayoutPanel2.Controls.Add(this.label15, 3, 4);
            this.tableLayoutPanel2.Controls.Add(this.label16, 3, 5);
            this.tableLayoutPanel2.Controls.Add(this.label17, 3, 6);
            this.tableLayoutPanel2.Controls.Add(this.label19, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label18, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label20, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.label22, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.label21, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.before0, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.before125, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.before75, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.before50, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.afterLd100, 2, 6);
            this.tableLayoutPanel2.Controls.Add(this.before25, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.beforeLd100, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.label23, 0, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // after0
            // 
            resources.ApplyResources(this.after0, "after0");
            this.after0.Name = "after0";
            // 
            // after125
            // 
            resources.ApplyResources(this.after125, "after125");
            this.after125.Name = "after125";
            // 
            // afterLq100
            // 
            resources.ApplyResources(this.afterLq100, "afterLq100");
            this.afterLq100.Name = "afterLq100";
            // 
            // beforeLq100
            // 
            resources.ApplyResources(this.beforeLq100, "beforeLq100");
            this.beforeLq100.Name = "beforeLq100";
            // 
            // after75
            // 
            resources.ApplyResources(this.after75, "after75");
            this.after75.Name = "after75";
            // 
            // after50
            // 
            resources.ApplyResources(this.after50, "after50");
            this.after50.Name = "after50";
            // 
            // after25
            // 
            resources.ApplyResources(this.after25, "after25");
            this.after25.Name = "after25";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // before0
            // 
            resources.ApplyResources(this.before0, "before0");
            this.before0.Name = "before0";
            // 
            // before125
            // 
            resources.ApplyResources(this.before125, "before125");
            this.before125.Name = "before125";
            // 
            // before75
            // 
            resources.ApplyResources(this.before75, "before75");
            this.before75.Name = "before75";
            // 
            // before50
            // 
            resources.ApplyResources(this.before50, "before50");
            this.before50.Name = "before50";
            // 
            // afterLd100
            // 
            resources.ApplyResources(this.afterLd100, "afterLd100");
            this.afterLd100.Name = "afterLd100";
            // 
            // before25
            // 
            resources.ApplyResources(this.before25, "before25");
            this.before25.Name = "before25";
            // 
            // beforeLd100
            // 
            resources.ApplyResources(this.beforeLd100, "beforeLd100");
            this.beforeLd100.Name = "beforeLd100";
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // PF755_AutoTune
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tablePanel);
            this.Controls.Add(this.TorquePanel);
            this.Controls.Add(this.calculatePanel);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.RichTextBox1);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.testPanel);
            this.Name = "PF755_AutoTune";
            this.testPanel.ResumeLayout(false);
            this.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rotatecompletedPicture)).EndInit();
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).EndInit();
            this.calculatePanel.ResumeLayout(false);
            this.faultPanel.ResumeLayout(false);
            this.PanelChangeTables.ResumeLayout(false);
            this.PanelChangeTables.PerformLayout();
            this.parameterDescUnits2.ResumeLayout(false);
            this.parameterDescUnits2.PerformLayout();
            this.parameterDescUnits3.ResumeLayout(false);
            this.parameterDescUnits3.PerformLayout();
            this.parameterDescUnits1.ResumeLayout(false);
            this.parameterDescUnits1.PerformLayout();
            this.TorquePanel.ResumeLayout(false);
            this.parameterDescUnits4.ResumeLayout(false);
            this.parameterDescUnits4.PerformLayout();
            this.tablePanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

		}


		#endregion
	}
}
