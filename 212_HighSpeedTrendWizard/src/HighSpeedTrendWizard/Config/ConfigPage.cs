/*
 * Drives the trend configuration page. It reads the device's trend modes, trigger setup and buffer
 * selections once in OnLoad, lets the user edit them, and then writes them back, starts or stops a
 * trend, or uploads a captured trace to a CSV file. Trigger edits go through UpdateForDataEntered,
 * which copies the changed control into m_currentConfig and then refreshes every later control in
 * a fixed cascade. Mode edits go through UpdateTrendModeInfoForSelections, and grid edits go
 * through the grid handlers into m_bufferConfigs. A background thread polls trend status on a
 * cloned connection into m_status, which gates the action buttons and is cleared after each
 * command until the next poll. Settings can also be saved to and loaded from an XML file, and a
 * file is accepted only for a matching device.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using ZenmeTro;
using RADrvWizardControls;
using System.Collections;
using System.Drawing;
using System.Xml;
using HighSpeedTrendWizard.My.Resources;
using Resources = HighSpeedTrendWizard.My.Resources;
using HighSpeedTrendWizard.TrendForm;

namespace HighSpeedTrendWizard.Config
{
    [ToolboxItem(false)]
    partial class ConfigPage : WizardPage
    {
        /// <summary>
        /// One entry of a bit drop-down or grid bit cell. BitNumber is the zero-based bit position
        /// bound as the value, and BitName is the shown text, built as "&lt;number&gt; -
        /// &lt;name&gt;" by GetBitValues. Lists of these are cached per parameter and reused, and
        /// the class does not override Equals, so comparisons between lists come down to reference
        /// identity.
        /// </summary>
        private class BitItem
        {
            public int BitNumber { get; set; }
            public string BitName { get; set; }
        }

        /// <summary>
        /// Pairs a trigger the device offers with the text chosen for it.
        /// UpdateTriggerCondition_Control builds a fresh list of these on every refresh and binds
        /// it to triggerConditionComboBox, with Trigger as the value member.
        /// </summary>
        private class TriggerCondition
        {
            public TrendTrigger Trigger { get; set; }
            public string DisplayName { get; set; }
        }

        /// <summary>
        /// Shared between uploadButton_Click on the UI thread and UploadData on the worker thread.
        /// The worker writes rows through SyncWriter, reports progress and reads cancellation
        /// through ProgressDialog, and leaves a message in ErrorString. The UI thread reads
        /// ErrorString only after the modal dialog has closed.
        /// </summary>
        private class UploadResultData
        {
            public UploadBufferDialog ProgressDialog;
            public TextWriter SyncWriter;
            /// <summary>
            /// Stays empty on success; uploadButton_Click treats any non-empty text as a failure
            /// and shows it to the user.
            /// </summary>
            public string ErrorString = string.Empty;
        }

        /// <summary>
        /// One buffer chosen for upload: the parameter it recorded and its one-based buffer number,
        /// as passed to GetTrendData.
        /// </summary>
        private class ToUpload
        {
            public IndirectValue_3 Parameter;
            public int Buffer;
        }

        // UI state.
        private volatile bool m_isDisposed;
        /// <summary>
        /// One entry per device trend mode, added in mode-number order, so a trendModeComboBox
        /// index maps straight to an entry here.
        /// </summary>
        private List<TrendMode> m_trendModes = new List<TrendMode>();
        /// <summary>
        /// Mode picked in trendModeComboBox, or null when nothing is selected. Most interval and
        /// time calculations do nothing while it is null, and GetCurrentConfig and
        /// downloadButton_Click need it to be set.
        /// </summary>
        private TrendMode m_activeMode;
        /// <summary>
        /// Message helper on the UI thread's device connection. The status thread and the upload
        /// thread each build their own helper on a cloned connection.
        /// </summary>
        private AdvTrendMsg m_message;
        /// <summary>
        /// Trigger configuration being edited. It starts as the device's configuration and is
        /// changed in place by the update methods; downloadButton_Click sends a copy of it.
        /// </summary>
        private TrendConfig m_currentConfig;
        /// <summary>
        /// Input selection per buffer: index i holds device buffer i + 1. It is sized for the mode
        /// with the most buffers, so every mode's grid rows have an entry. Unchecked rows keep
        /// their entry but are sent as empty.
        /// </summary>
        private List<IndirectValue_3> m_bufferConfigs = new List<IndirectValue_3>();
        /// <summary>
        /// Last trend status from the poll thread. It is null when the last poll failed, when
        /// communication was lost, or just after a command was sent, and null disables every action
        /// button.
        /// </summary>
        private TrendStatus? m_status;
        /// <summary>
        /// Triggers the device reports as supported; the condition list shows only the ones that
        /// fit the type of parameter A.
        /// </summary>
        private List<TrendTrigger> m_triggers;
        /// <summary>
        /// Bit lists already built by GetBitValues, keyed by parameter. Repeated refreshes
        /// therefore neither rebuild the lists nor query the names again, and they get back the
        /// same list instance.
        /// </summary>
        private Dictionary<ParameterID, List<BitItem>> m_cachedParInfo = new Dictionary<ParameterID, List<BitItem>>();
        /// <summary>
        /// Drive status source created in OnLoad. Its feedback fills driveStatusTextBox, and its
        /// updates for port 0 are started and stopped as the page is shown, hidden or uploading.
        /// </summary>
        private IRAAcquisitionUpdate m_updates;
        /// <summary>
        /// Host codes read at the end of Initialize. They are written into saved files and compared
        /// against loaded ones.
        /// </summary>
        private int m_hostFamilyCode;
        private int m_hostConfigCode;
        /// <summary>
        /// Re-entrancy guard for UpdateForDataEntered. Setting control values raises their change
        /// events, which would otherwise start a new cascade in the middle of the current one.
        /// </summary>
        private bool m_bUpdatingControls = false;
        /// <summary>
        /// Re-entrancy guard for UpdateTrendModeInfoForSelections. Its own changes to the up-down
        /// controls raise events that would call it again.
        /// </summary>
        private bool updatingTrendMode;

        #region Setup/Tear down

        public ConfigPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Checks the device's trend interface, loads the current configuration, and then starts
        /// drive status updates and the trend status poll thread. The early returns skip the
        /// updates and the thread, and m_ForceClose asks the wizard form to close.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Check class revision.
            m_message = new AdvTrendMsg(DeviceAccessObj as DeviceAccess);
            ushort nClassRev;
            // Only class revision 1 is accepted; a failed read is treated the same as a wrong
            // revision.
            if (!m_message.GetClassRev(out nClassRev) || nClassRev != 1)
            {
                MessageBox.Show(this,
                                ConfigResource.WrongClassRev,
                                ConfigResource.UnableToLoad,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);

                ((HighSpeedTrendForm)Wizard).m_ForceClose = true;
                return;
            }

            // The trend buffer group carries the "need one buffer" error set by
            // UpdateTrendBuffersError; this places that icon at the group's top right corner.
            WizardErrorProvider.SetIconAlignment(trendBufferGroupBox, ErrorIconAlignment.TopRight);

            // Set up tool tips.
            WizardToolTip.SetToolTip(downloadButton, ConfigResource.DownloadConfig);
            WizardToolTip.SetToolTip(uploadButton, ConfigResource.UploadResults);
            WizardToolTip.SetToolTip(startButton, ConfigResource.StartTrend);
            WizardToolTip.SetToolTip(stopButton, ConfigResource.StopTrend);

            // Get initial values.
            Initialize();
            // A cancel during loading returns here, before any status updates or the poll thread
            // are started.
            if (((RADrvAPIForm)Wizard).CancelRequested)
            {
                return;
            }

            UpdateButtonsEnable();

            // Start status update.
            m_updates = DeviceAccessObj.GetNewAcquisitionUpdate(new CommLostEventHandler(CommLostHandler));
            m_updates.StatusFeedbackUpdate += new StatusFeedbackEventHandler(m_Updates_StatusFeedbackUpdate);

            // The poll thread is a background thread, so it does not keep the process alive. Its
            // loop ends when the Dispose override sets m_isDisposed.
            Thread th = new Thread(RunStatusLoop);
            th.SetApartmentState(ApartmentState.STA);
            th.Name = "Trend status thread";
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// Polls trend status about every 500 ms until the page is disposed. It uses its own cloned
        /// DeviceAccess, so polling does not share the UI thread's connection. It maps the status
        /// to display text and stores the raw status in m_status for the UI thread. A failed read
        /// clears m_status, and the next UpdateButtonsEnable then disables every button.
        /// </summary>
        private void RunStatusLoop()
        {
            try
            {
            // The clone is disposed when the loop ends, whether through disposal of the page or
            // through an exception.
            using (DeviceAccess accessCopy = DeviceAccessObj.Clone() as DeviceAccess)
            {
                AdvTrendMsg message = new AdvTrendMsg(accessCopy);
                while (!m_isDisposed)
                {
                    TrendStatus outStatus;
                    string statusText;
                    if (message.GetTrendStatus(out outStatus))
                    {
                        m_status = outStatus;

                        switch (m_status.Value.Status)
                        {
                            case TrendStatusEnum.NotConfigured:
                                statusText = ConfigResource.TrendStatus_NotConfigured;
                                break;
                            case TrendStatusEnum.Disabled:
                                statusText = ConfigResource.TrendStatus_Disabled;
                                break;
                            case TrendStatusEnum.Enabled:
                                statusText = ConfigResource.TrendStatus_Enabled;
                                break;
                            case TrendStatusEnum.Triggered:
                                statusText = ConfigResource.TrendStatus_Triggered;
                                break;
                            case TrendStatusEnum.Complete:
                                statusText = ConfigResource.TrendStatus_Complete;
                                break;
                            // An unknown status value shows blank text but still leaves m_status
                            // set. UpdateButtonsEnable then turns off every button except
                            // download, which stays on when the page has no errors.
                            default:
                                statusText = string.Empty;
                                break;
                        }
                    }
                    else
                    {
                        statusText = string.Empty;
                        m_status = null;
                    }

                    // Button state depends on m_status and the error provider, so it is refreshed
                    // on the UI thread after each poll.
                    // The status box belongs to the UI thread, as the buttons do.
                    BeginInvoke((ThreadStart)(() => trendStatusTextBox.Text = statusText));
                    BeginInvoke((ThreadStart)UpdateButtonsEnable);

                    Thread.Sleep(500);
                }
            }
            }
            // Don't care about any exceptions on this thread.
            catch { }
        }

        /// <summary>
        /// Showing the page splits the stored ComparisonValue back into the two bit drop-downs and
        /// then resumes drive status updates.
        /// </summary>
        public override void OnPageShow()
        {
            CalculateCBValuesFromComparison();
            m_updates.Status[0].StartUpdates();
            base.OnPageShow();
        }

        /// <summary>
        /// Packs the two bit selections into ComparisonValue before updates stop, so a two-bit
        /// comparison chosen in BitComboBoxA and BitComboBoxB is not lost when the user leaves the
        /// page.
        /// </summary>
        public override void OnPageUnshow()
        {
            CalculateComparisonValueFromBits();
            m_updates.Status[0].StopUpdates();
            base.OnPageUnshow();
        }

        /// <summary>
        /// Only port 0 feeds the drive status box. Other ports are ignored, and so are events that
        /// arrive after the wizard is disposed.
        /// </summary>
        private void m_Updates_StatusFeedbackUpdate(object sender, StatusFeedbackEventArgs e)
        {
            if ( e.PortNumber != (uint)0 )
                return;

            if (Wizard.IsDisposed)
                return;

            driveStatusTextBox.Text = e.DriveLogicStatusText;
        }

        /// <summary>
        /// Blanks the drive status on every loss. m_status is cleared only for a full CommLost, so
        /// other loss types keep the last status until the poll thread replaces it.
        /// </summary>
        private void CommLostHandler(object sender, CommLostEventArgs e)
        {
            driveStatusTextBox.Text = string.Empty;
            if (e.CommLossType == CommLostTypes.CommLost)
            {
                // Clear out status so that buttons are disabled.
                m_status = null;
            }
            UpdateButtonsEnable();
        }

        /// <summary>
        /// Function is not used in this wizard.
        /// </summary>
        /// <returns></returns>
        public override ArrayList GetPendingChanges()
        {
            return new ArrayList();
        }

        /// <summary>
        /// OnFinish does not have any prompt, so this is not used in this wizard
        /// </summary>
        /// <returns>Default WriteResult</returns>
        public override RADrvWizardControls.WriteResult ApplyChanges()
        {
            return new WriteResult();
        }

        /// <summary>
        /// Function is not used in this wizard.
        /// </summary>
        /// <returns></returns>
        public override ArrayList GetAppliedChanges()
        {
            return new ArrayList();
        }

        /// <summary>
        /// Performs all the necessary initialization from the Ethernet card for the controls on this form.
        /// </summary>
        /// <returns>True if the information was successfully initialized; otherwise false.</returns>
        private bool Initialize()
        {
            // Get supported option bits for handling Persistent Triggers
            UInt64 nOptionSupportBits;
            // Device queries run in a fixed order: option bits, highest mode number, active mode,
            // trigger options, trigger configuration, then per-mode buffer data and per-buffer
            // input selections. A failed query shows the load error and asks the form to close. A
            // cancel between queries returns false without a message.
            if (m_message.GetOptionSupportBits(out nOptionSupportBits))
            {
                // See if Persistent Triggers is supported (indicated by bit #0)
                if ((nOptionSupportBits & 0x1UL) == 0x1UL)
                {
                    this.PersistentTriggerCheckbox.Visible = true;

                    // If Persistent Triggers is supported, then retrieve the setting
                    // for enabling/disabling them.
                    bool bIsEnabled;
                    if (m_message.GetPersistentTriggerEnable(out bIsEnabled))
                    {
                        this.PersistentTriggerCheckbox.Checked = bIsEnabled;
                    }
                    else
                    {
                        // If it's not possible to retrieve the setting, then
                        // hide the checkbox.
                        this.PersistentTriggerCheckbox.Visible = false;
                    }
                }
                else
                {
                    // If Persistent Triggers is not supported, uncheck the box and hide it.
                    this.PersistentTriggerCheckbox.Checked = false;
                    this.PersistentTriggerCheckbox.Visible = false;
                }
            }
            else
            {
                // If GetOptionSupportBits command fails, then assume that Persistent
                // Triggers is not supported anyway, and uncheck and hide the checkbox.
                this.PersistentTriggerCheckbox.Checked = false;
                this.PersistentTriggerCheckbox.Visible = false;
            }

            // The loop below runs from 0 through this value inclusive, so it is treated as the
            // highest mode number: a value of 2 gives three modes.
            ushort maxNumModes;

            if (!m_message.GetMaxModeNum(out maxNumModes))
            {
                ErrorLoad_ShutDown();
                return false;
            }

            if (((RADrvAPIForm)Wizard).CancelRequested)
            {
                return false;
            }

            ushort activeMode;
            if (!m_message.GetActiveModeNum(out activeMode))
            {
                ErrorLoad_ShutDown();
                return false;
            }

            if (((RADrvAPIForm)Wizard).CancelRequested)
            {
                return false;
            }

            if (!m_message.GetTriggerOptions(out m_triggers))
            {
                ErrorLoad_ShutDown();
                return false;
            }

            if (((RADrvAPIForm)Wizard).CancelRequested)
            {
                return false;
            }

            TrendConfig triggerConfig;
            if (!m_message.GetTriggerConfiguration(out triggerConfig))
            {
                ErrorLoad_ShutDown();
                return false;
            }

            if (((RADrvAPIForm)Wizard).CancelRequested)
            {
                return false;
            }

            // maxBuffers tracks the largest buffer count across all modes. m_bufferConfigs below
            // is read for that many buffers, so any mode the user picks later has entries without
            // another device read.
            ushort maxBuffers = 0;
            for (ushort modeNum = 0; modeNum <= maxNumModes; modeNum++)
            {
                ushort numBuffers;
                if (!m_message.GetNumTrendBuffers(modeNum, out numBuffers))
                {
                    ErrorLoad_ShutDown();
                    return false;
                }
                if (((RADrvAPIForm)Wizard).CancelRequested)
                {
                    return false;
                }

                uint numSamples;
                if (!m_message.GetTrendBufferSamples(modeNum, out numSamples))
                {
                    ErrorLoad_ShutDown();
                    return false;
                }
                if (((RADrvAPIForm)Wizard).CancelRequested)
                {
                    return false;
                }

                uint timePerSample;
                if (!m_message.GetTimePerTick(modeNum, out timePerSample))
                {
                    ErrorLoad_ShutDown();
                    return false;
                }
                if (((RADrvAPIForm)Wizard).CancelRequested)
                {
                    return false;
                }

                // Each mode's combo text combines buffer count, samples per buffer, minimum
                // interval and units. Because modes are added from 0 upward, the combo index
                // equals the mode number.
                TrendMode toInsert = new TrendMode(modeNum, numBuffers, numSamples, timePerSample);
                maxBuffers = Math.Max(maxBuffers, numBuffers);
                m_trendModes.Add(toInsert);
                trendModeComboBox.Items.Add(string.Format(ConfigResource.TrendModeDesc,
                    toInsert.NumTrendBuffers,
                    toInsert.TrendBufferSamples,
                    toInsert.MinInterval,
                    toInsert.Units));
            }

            // Device buffer numbers start at 1 while m_bufferConfigs is zero-based, so buffer i is
            // stored at index i - 1.
            for (int i = 1; i <= maxBuffers; i++)
            {
                IndirectValue_3 toInsert;
                if (!m_message.GetInputParSelect(i, out toInsert))
                {
                    ErrorLoad_ShutDown();
                    return false;
                }
                if (((RADrvAPIForm)Wizard).CancelRequested)
                {
                    return false;
                }

                m_bufferConfigs.Add(toInsert);
            }

            // The bit lists and trigger conditions are bound by property name, so renaming the
            // BitItem or TriggerCondition properties would break these bindings.
            triggerBitDropDown.ValueMember = "BitNumber";
            triggerBitDropDown.DisplayMember = "BitName";
            BitComboBoxA.ValueMember = "BitNumber";
            BitComboBoxA.DisplayMember = "BitName";
            BitComboBoxB.ValueMember = "BitNumber";
            BitComboBoxB.DisplayMember = "BitName";

            triggerConditionComboBox.ValueMember = "Trigger";
            triggerConditionComboBox.DisplayMember = "DisplayName";

            // Maximum is set before Value so the device's pre-trigger count can be shown even when
            // it is larger than the selected mode's buffer. UpdateTrendModeInfoForSelections then
            // flags that case as an error instead of clamping it.
            preTriggerUpDown.Maximum = triggerConfig.PreTriggerSamples;
            preTriggerUpDown.Value = triggerConfig.PreTriggerSamples;

            // activeMode is unsigned, so only the upper bound matters. A mode number beyond the
            // loaded modes leaves nothing selected, and UpdateTrendModeInfoForSelections marks
            // that as an error.
            if (activeMode >= 0 && activeMode < m_trendModes.Count)
            {
                trendModeComboBox.SelectedIndex = activeMode;
            }
            else
            {
                // Invalid mode number
                trendModeComboBox.SelectedIndex = -1;
            }

            // m_currentConfig must be set before the mode update and the cascade, because both
            // return at once while it is null.
            m_currentConfig = triggerConfig;
            UpdateTrendModeInfoForSelections();
            // The selector for A is filled with the guard raised, so its change event cannot start
            // a cascade from a half-set state. The full cascade that follows uses updateValue
            // true, which pushes the device's ComparisonValue into A's cached parameter so the
            // value controls show it.
            m_bUpdatingControls = true;
            try
            {
                UpdateParamA_Control();
            }
            finally
            {
                m_bUpdatingControls = false;
            }
            UpdateForDataEntered(UpdateControls.fromA, true);
            // Setting the controls marks the page dirty through their change events, so the flag
            // is reset once the page reflects the device.
            Dirty = false;

            if (m_activeMode != null)
            {
                // GetApproxString's unit thresholds treat its argument as nanoseconds. Here the
                // interval comes from the device's ticks per sample times the mode's time per
                // tick.
                sampleIntervalTimeLabel.Text = GetApproxString(m_currentConfig.TicksPerSample * m_activeMode.TimePerTick);
                preTriggerTimeLabel.Text = GetApproxString(preTriggerUpDown.Value * intervalUpDown.Value * (decimal)m_activeMode.decimalScaleFactor);
            }

            // The codes are kept for the XML save and for the device match in
            // LoadConfigButton_Click. Both reads throw when the device returns an error.
            m_hostFamilyCode = GetHostFamilyCode();
            m_hostConfigCode = GetHostConfigCode();

            return true;
        }

        /// <summary>
        /// Reports a failed device read and sets m_ForceClose so the wizard form closes; every
        /// caller returns false right after calling it.
        /// </summary>
        private void ErrorLoad_ShutDown()
        {
            MessageBox.Show(this,
                            ConfigResource.ErrorLoading,
                            ConfigResource.UnableToLoad,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            ((HighSpeedTrendForm)Wizard).m_ForceClose = true;
        }

        /// <summary>
        /// Returns the legal bits of a bit-typed parameter for the drop-downs and grid cells. It
        /// returns null when the ID is invalid, when the wizard has no cached copy, or when the
        /// type is not one of the six bit or plain unsigned types. Built lists are cached in
        /// m_cachedParInfo, so later calls return the same instance.
        /// </summary>
        private List<BitItem> GetBitValues(ParameterID parameter)
        {
            if (parameter == null || !parameter.IsValid)
            {
                return null;
            }
            // Unlike GetParameter, this accepts a cached parameter even when its info is not
            // marked as existing and valid.
            CachedParameter cp = ((RADrvAPIForm)Wizard).GetCachedParameter(parameter);
            if (cp == null)
            {
                return null;
            }
            List<BitItem> retVal;
            // Only built lists are cached. Null results are worked out again on each call, but
            // they stop early at the type check.
            if (!m_cachedParInfo.TryGetValue(parameter, out retVal))
            {
                // See if we need to load them.
                bool bCanUseEnumText = true;
                int nMaxNumer = 0;
                // The bit types take bit names from the parameter's enum text, while plain byte,
                // word and dword use generic names. Each kind yields 8, 16 or 32 candidate
                // positions.
                switch (cp.pi.descriptorAttributes.nParameterDataType)
                {
                    case eRADrvDataType.VL_BITS_08:
                        nMaxNumer = 8;
                        break;
                    case eRADrvDataType.VL_BYTE:
                        nMaxNumer = 8;
                        bCanUseEnumText = false;
                        break;
                    case eRADrvDataType.VL_BITS_16:
                        nMaxNumer = 16;
                        break;
                    case eRADrvDataType.VL_WORD:
                        nMaxNumer = 16;
                        bCanUseEnumText = false;
                        break;
                    case eRADrvDataType.VL_BITS_32:
                        nMaxNumer = 32;
                        break;
                    case eRADrvDataType.VL_DWORD:
                        nMaxNumer = 32;
                        bCanUseEnumText = false;
                        break;
                    default:
                        return null;
                }

                retVal = new List<BitItem>();
                // The wait cursor covers the per-bit legality and name queries, which can run up
                // to 32 times for one parameter.
                using (new WaitCursor())
                {
                    for (int i = 0; i < nMaxNumer; i++)
                    {
                        // Bits the wizard reports as illegal are left out, so a list can have
                        // gaps. For example, legal bits 0, 1 and 5 of a 16-bit parameter give
                        // three items with BitNumber 0, 1 and 5.
                        if (((RADrvAPIForm)Wizard).IsParameterBitStateLegal(true, (uint)i, parameter))
                        {
                            string strBitName;
                            // A nonzero return from GetEnumText counts as failure, and the bit
                            // then gets the generic formatted name, as plain types always do. For
                            // example, bit 3 whose enum text is "Ready" shows as "3 - Ready".
                            if (!bCanUseEnumText || DeviceAccessObj.GetEnumText(parameter, i, out strBitName) != 0)
                            {
                                strBitName = string.Format(ConfigResource.BitNumber, i);
                            }

                            retVal.Add(new BitItem() { BitNumber = i, BitName = i + " - " + strBitName });
                        }
                    }
                    m_cachedParInfo[parameter] = retVal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns the wizard's cached copy of a parameter. It returns null for a null or invalid
        /// ID, for a parameter that is not cached, or for one whose info does not exist or is not
        /// valid. Callers read null as "no usable parameter".
        /// </summary>
        private CachedParameter GetParameter(ParameterID id)
        {
            if (id == null || !id.IsValid)
            {
                return null;
            }
            CachedParameter par = ((RADrvAPIForm)Wizard).GetCachedParameter(id);
            if (par == null || !par.pi.Exists_Valid)
            {
                return null;
            }
            return par;
        }

        /// <summary>
        /// How a parameter's value is compared and edited. Each kind has its own value control
        /// (number box, bit drop-down, enum combo, reference selector or indirect selector), and
        /// the kind also limits which trigger conditions and which B parameters are offered.
        /// </summary>
        private enum ComparisonType
        {
            Integer,
            FloatingPoint,
            ValueEnumerated,
            Bit,
            ParamReference,
            Indirect,
        }

        /// <summary>
        /// Classifies a cached parameter by checks in a fixed order: the data type decides first
        /// (bit-like, real, enumerated), and the extended attributes matter only after that. A
        /// bit-typed parameter is therefore Bit even if it is also flagged as a reference. It
        /// returns false only for a null parameter, with the type left as Integer, and most callers
        /// ignore the return value.
        /// </summary>
        private bool GetParamType(CachedParameter cp, out ComparisonType type)
        {
            type = ComparisonType.Integer;
            if (cp == null)
            {
                return false;
            }

            eRADrvDataType rDataType = cp.pi.descriptorAttributes.nParameterDataType;
            ExtendedDescriptorAttributes xDescAttributes = cp.pi.extendedDescriptorAttributes;

            if (rDataType == eRADrvDataType.VL_BITS_08 ||
                rDataType == eRADrvDataType.VL_BITS_16 ||
                rDataType == eRADrvDataType.VL_BITS_32 ||
                rDataType == eRADrvDataType.VL_BYTE ||
                rDataType == eRADrvDataType.VL_WORD ||
                rDataType == eRADrvDataType.VL_DWORD)
            {
                type = ComparisonType.Bit;
            }
            else if (rDataType == eRADrvDataType.REAL)
            {
                type = ComparisonType.FloatingPoint;
            }
            else if (rDataType == eRADrvDataType.VL_ENUM ||
                     rDataType == eRADrvDataType.VL_WORD_ENUM ||
                     rDataType == eRADrvDataType.WORD_ENUM)
            {
                type = ComparisonType.ValueEnumerated;
            }
            else if (xDescAttributes.IsExtendedParameterReference)
            {
                type = ComparisonType.ParamReference;
            }
            else if (xDescAttributes.IncludeAnalogInputList ||
                     xDescAttributes.IncludeAnalogOutputList ||
                     xDescAttributes.IncludeDigitalInputList ||
                     xDescAttributes.IncludeDigitalOutputList ||
                     xDescAttributes.IncludeFeedbackList ||
                     xDescAttributes.IncludeType05List ||
                     xDescAttributes.IncludeType06List ||
                     xDescAttributes.IncludeType07List ||
                     xDescAttributes.IncludeType08List ||
                     xDescAttributes.IncludeType09List ||
                     xDescAttributes.IncludeType10List ||
                     xDescAttributes.IncludeType11List ||
                     xDescAttributes.IncludeType12List ||
                     xDescAttributes.IncludeType13List ||
                     xDescAttributes.IncludeType14List)
            {
                type = ComparisonType.Indirect;
            }
            else if (
                rDataType == eRADrvDataType.VL_BYTE_INTEGER ||
                rDataType == eRADrvDataType.VL_DWORD_INTEGER ||
                rDataType == eRADrvDataType.VL_INTEGER ||
                rDataType == eRADrvDataType.VL_SIGNED_BYTE ||
                rDataType == eRADrvDataType.VL_SIGNED_DWORD ||
                rDataType == eRADrvDataType.VL_SIGNED_INTEGER
                )
            {
                type = ComparisonType.Integer;
            }
            else
            {
                // Assume it's integer for everything else.
                type = ComparisonType.Integer;
            }

            return true;
        }

        /// <summary>
        /// Names the control that changed. UpdateForDataEntered uses it to choose what to copy and
        /// where to enter its refresh cascade; the cascade order is set by that method's goto
        /// chain, not by the order of these members.
        /// </summary>
        private enum UpdateControls
        {
            fromA,
            fromCondition,
            fromRadio,
            fromB,
            fromValue_Number,
            fromValue_Bit,
            fromValue_Enum,
            fromValue_ParRef,
            fromValue_Indirect,
        }

        /// <summary>
        /// Updates Param A controls from the variables.
        /// </summary>
        /// <returns>True if it seems good, False if not.</returns>
        private bool UpdateParamA_Control()
        {
            // The error is cleared first and set again below only when A has no usable parameter,
            // so a corrected selection removes the old message.
            WizardErrorProvider.SetError(paramASelector, string.Empty);

            CachedParameter cp = GetParameter(m_currentConfig.ComparisonA.ParameterID);

            if (m_currentConfig.ComparisonA.ParameterID != paramASelector.SelectedParameter)
            {
                paramASelector.SelectedParameter = m_currentConfig.ComparisonA.ParameterID;
            }

            ComparisonType type;
            GetParamType(cp, out type);

            // Both bit drop-downs are disabled for any A that is not a bit type. For a bit-typed
            // A, UpdateTriggerValue_Bit_Control enables them later, but only for conditions that
            // compare A with B.
            if (type != ComparisonType.Bit)
            {
                BitComboBoxA.Enabled = false;
                BitComboBoxB.Enabled = false;
            }

            // The result becomes bGood in the cascade, and false disables every later stage in
            // UpdateForDataEntered.
            bool bGood = cp != null;

            if (cp == null)
            {
                WizardErrorProvider.SetError(paramASelector, ConfigResource.NeedToSelectPar_Trigger);
            }

            return bGood;
        }

        /// <summary>
        /// Update the value with what's on A, if it changed.
        /// </summary>
        private void UpdateParamA_Value()
        {
            // A new selection replaces ComparisonA with a plain IndirectValue_3 for that
            // parameter, which drops any bit selection EnableBitControls had stored, and marks the
            // page dirty.
            if (m_currentConfig.ComparisonA.ParameterID != paramASelector.SelectedParameter)
            {
                Dirty = true;
                m_currentConfig.ComparisonA = new IndirectValue_3(paramASelector.SelectedParameter);
            }
        }

        /// <summary>
        /// Shows the enum value combo only when A is enumerated, and points the combo at A's
        /// parameter ID. With updateValue true, the stored ComparisonValue is first written into
        /// A's cached parameter so the combo shows it. The value is then read back from that cache
        /// into m_currentConfig through UpdateTriggerValue_ParCtrl_Value.
        /// </summary>
        private void UpdateTriggerValue_Enum_Control(bool bGood, bool updateValue)
        {
            if (!bGood)
            {
                triggerComboBox.Enabled = false;
                return;
            }

            CachedParameter cp = GetParameter(m_currentConfig.ComparisonA.ParameterID);

            ComparisonType type;
            GetParamType(cp, out type);
            if (type != ComparisonType.ValueEnumerated)
            {
                triggerComboBox.Enabled = false;
                triggerComboBox.Visible = false;
                return;
            }
            else
            {
                triggerComboBox.Visible = true;
            }


            if (m_currentConfig.ComparisonA.ParameterID != null)
            {
                triggerComboBox.ParameterID = m_currentConfig.ComparisonA.ParameterID;
                triggerComboBox.IsValid();
            }

            // While B is a parameter, the constant value controls stay visible but are disabled.
            triggerComboBox.Enabled = !parBRadioButton.Checked;

            if (updateValue)
            {
                cp.SetInternalValue(m_currentConfig.ComparisonValue);
            }

            UpdateTriggerValue_ParCtrl_Value(triggerComboBox);
        }

        /// <summary>
        /// Copies the chosen bit number into ComparisonValue for the single-bit conditions. It does
        /// nothing while the drop-down is hidden or B is a parameter. With no item selected, the
        /// value becomes 0 without marking the page dirty.
        /// </summary>
        private void UpdateTriggerValue_Bit_Value()
        {
            if (!triggerBitDropDown.Visible || parBRadioButton.Checked)
            {
                return;
            }

            BitItem value = triggerBitDropDown.SelectedItem as BitItem;
            if (value == null)
            {
                m_currentConfig.ComparisonValue = 0;
                return;
            }

            if (m_currentConfig.ComparisonValue != value.BitNumber)
            {
                Dirty = true;
                m_currentConfig.ComparisonValue = value.BitNumber;
            }
        }

        /// <summary>
        /// Refreshes the bit controls for a bit-typed A. For the first two condition entries, it
        /// fills triggerBitDropDown with A's legal bits and selects the bit stored in
        /// ComparisonValue. For later entries, it fills BitComboBoxA and BitComboBoxB from the bit
        /// lists of A and B, and disables any combo whose parameter has no bits.
        /// </summary>
        private void UpdateTriggerValue_Bit_Control(bool bGood, bool updateValue)
        {
            if (!bGood)
            {
                triggerBitDropDown.Enabled = false;
                return;
            }

            CachedParameter cp;
            ComparisonType type;
            IndirectValue_3 param = m_currentConfig.ComparisonA;
            cp = GetParameter(param.ParameterID);
            GetParamType(cp, out type);
            if (type != ComparisonType.Bit)
            {
                triggerBitDropDown.Enabled = false;
                triggerBitDropDown.Visible = false;
                return;
            }

            // Condition index 0 or 1 is the single-bit case throughout this class, as in
            // UpdateComparisonRadio_Control and EnableBitControls. The indexes refer to the
            // filtered list, which for a bit-typed A holds only bit conditions.
            if (triggerConditionComboBox.SelectedIndex == 0 || triggerConditionComboBox.SelectedIndex == 1)
            {
                triggerBitDropDown.Enabled = true;
                triggerBitDropDown.Visible = true;

                param = m_currentConfig.ComparisonA;
                List<BitItem> items = GetBitValues(param.ParameterID);
                // The combo is given a new list rather than the cached one, so each refresh sets a
                // fresh DataSource instance.
                List<BitItem> items2 = new List<BitItem>();
                foreach(BitItem bit in items)
                {
                    items2.Add(bit);
                }

                if (items2 == null || items2.Count == 0)
                {
                    WizardErrorProvider.SetError(triggerBitDropDown, ConfigResource.NoBitValues);
                    triggerBitDropDown.DataSource = null;
                    return;
                }

                // Example: a stored ComparisonValue of 5 with items for bits 0, 1 and 5 selects
                // bit 5. A stored 7 is not in the list, so bit 0 is selected, and
                // UpdateTriggerValue_Bit_Value then writes 0 back into ComparisonValue.
                BitItem loadVal = items2[0];
                foreach (BitItem checkMe in items2)
                {
                    if (checkMe.BitNumber == m_currentConfig.ComparisonValue)
                    {
                        loadVal = checkMe;
                        break;
                    }
                }

                triggerBitDropDown.DataSource = items2;
                triggerBitDropDown.SelectedItem = loadVal;
                WizardErrorProvider.SetError(triggerBitDropDown, string.Empty);
                UpdateTriggerValue_Bit_Value();
            }
            else
            {
                // Two-bit case: the combos list the bits of A and of B separately.
                // CalculateComparisonValueFromBits packs their selections into ComparisonValue;
                // this method does not.
                param = m_currentConfig.ComparisonA;
                List<BitItem> items = GetBitValues(param.ParameterID);
                List<BitItem> items2 = new List<BitItem>();
                param = m_currentConfig.ComparisonB;
                List<BitItem> items3 = GetBitValues(param.ParameterID);
                List<BitItem> items4 = new List<BitItem>();

                if (items == null || items.Count == 0)
                {
                    BitComboBoxA.Enabled = false;
                    BitComboBoxA.DataSource = null;
                }
                else
                {
                    foreach (BitItem bit in items)
                    {
                        items2.Add(bit);
                    }
                    BitComboBoxA.Enabled = true;
                    BitComboBoxA.DataSource = items2;
                }

                if (items3 == null || items3.Count == 0)
                {
                    BitComboBoxB.Enabled = false;
                    BitComboBoxB.DataSource = null;
                }
                else
                {
                    foreach (BitItem bit in items3)
                    {
                        items4.Add(bit);
                    }
                    BitComboBoxB.Enabled = true;
                    BitComboBoxB.DataSource = items4;
                }
            }
            return;
        }

        /// <summary>
        /// Reads the constant comparison value from A's cached parameter, which the value controls
        /// are pointed at, into ComparisonValue. It also empties ComparisonB, because a constant
        /// comparison has no B. It does nothing when the given control is hidden, when B is a
        /// parameter, or when A has no usable parameter.
        /// </summary>
        private void UpdateTriggerValue_ParCtrl_Value(Control ctrl)
        {
            if (!ctrl.Visible || parBRadioButton.Checked)
            {
                return;
            }

            CachedParameter cp = GetParameter(paramASelector.SelectedParameter);
            if (cp == null)
            {
                return;
            }

            if (m_currentConfig.ComparisonValue != cp.InternalValue)
            {
                Dirty = true;
                m_currentConfig.ComparisonValue = cp.InternalValue;
            }
            // ComparisonB is reset even when the value did not change.
            m_currentConfig.ComparisonB = new IndirectValue_3();
        }

        /// <summary>
        /// Follows the enum control's pattern for an A whose extended attributes include one of the
        /// selection lists: it is shown only for that type, pointed at A, and seeded from
        /// ComparisonValue when updateValue is true. The info provider shows the comparison text
        /// built from A's display string and current value, and that text is cleared while B is a
        /// parameter.
        /// </summary>
        private void UpdateTriggerValue_Indirect_Control(bool bGood, bool updateValue)
        {
            if (!bGood)
            {
                triggerIndirectSelector.Enabled = false;
                triggerIndirectHolder.Enabled = false;
                return;
            }

            CachedParameter cp = GetParameter(m_currentConfig.ComparisonA.ParameterID);

            ComparisonType type;
            GetParamType(cp, out type);
            if (type != ComparisonType.Indirect)
            {
                triggerIndirectSelector.Enabled = false;
                triggerIndirectHolder.Enabled = false;
                triggerIndirectHolder.Visible = false;
                return;
            }
            else
            {
                triggerIndirectHolder.Visible = true;
            }


            if (m_currentConfig.ComparisonA.ParameterID != null)
            {
                triggerIndirectSelector.ParameterID = m_currentConfig.ComparisonA.ParameterID;
                triggerIndirectSelector.IsValid();
            }

            triggerIndirectSelector.Enabled = !parBRadioButton.Checked;
            triggerIndirectHolder.Enabled = !parBRadioButton.Checked;

            if (updateValue)
            {
                cp.SetInternalValue(m_currentConfig.ComparisonValue);
            }

            if (parBRadioButton.Checked)
            {
                WizardInfoProvider.SetError(triggerIndirectHolder, string.Empty);
            }
            else
            {
                WizardInfoProvider.SetError(triggerIndirectHolder, string.Format(ConfigResource.ParRefCompare, paramASelector.DisplayString, cp.Value));
            }
            UpdateTriggerValue_ParCtrl_Value(triggerIndirectHolder);
        }

        /// <summary>
        /// Counterpart of the indirect control for an A that is a parameter reference, with the
        /// same rules for visibility, seeding and info text.
        /// </summary>
        private void UpdateTriggerValue_ParRef_Control(bool bGood, bool updateValue)
        {
            if (!bGood)
            {
                triggerParRefSelector.Enabled = false;
                triggerParRefHolder.Enabled = false;
                return;
            }

            CachedParameter cp = GetParameter(m_currentConfig.ComparisonA.ParameterID);

            ComparisonType type;
            GetParamType(cp, out type);
            if (type != ComparisonType.ParamReference)
            {
                triggerParRefSelector.Enabled = false;
                triggerParRefHolder.Enabled = false;
                triggerParRefHolder.Visible = false;
                return;
            }
            else
            {
                triggerParRefHolder.Visible = true;
            }


            if (m_currentConfig.ComparisonA.ParameterID != null)
            {
                triggerParRefSelector.ParameterID = m_currentConfig.ComparisonA.ParameterID;
                triggerParRefSelector.IsValid();
            }

            triggerParRefSelector.Enabled = !parBRadioButton.Checked;
            triggerParRefHolder.Enabled = !parBRadioButton.Checked;

            if (updateValue)
            {
                cp.SetInternalValue(m_currentConfig.ComparisonValue);
            }

            if (parBRadioButton.Checked)
            {
                WizardInfoProvider.SetError(triggerParRefHolder, string.Empty);
            }
            else
            {
                WizardInfoProvider.SetError(triggerParRefHolder, string.Format(ConfigResource.ParRefCompare, paramASelector.DisplayString, cp.Value));
            }
            UpdateTriggerValue_ParCtrl_Value(triggerParRefHolder);
        }

        /// <summary>
        /// Shows the number box and its units label for an Integer or FloatingPoint A, points the
        /// box at A, and shows A's unit text beside it. With updateValue true, the stored
        /// ComparisonValue is written into A's cache and then read back, so the box and
        /// m_currentConfig agree.
        /// </summary>
        private void UpdateTriggerValue_Number_Control(bool bGood, bool updateValue)
        {
            if (!bGood)
            {
                triggerValueParTextBox.Enabled = false;
                triggerValueUnitsLabel.Visible = false;
                return;
            }

            CachedParameter cp = GetParameter(m_currentConfig.ComparisonA.ParameterID);

            ComparisonType type;
            GetParamType(cp, out type);
            if (type != ComparisonType.Integer && type != ComparisonType.FloatingPoint)
            {
                triggerValueParTextBox.Enabled = false;
                triggerValueParTextBox.Visible = false;
                triggerValueUnitsLabel.Visible = false;
                return;
            }
            else
            {
                triggerValueParTextBox.Visible = true;
                triggerValueUnitsLabel.Visible = true;
            }

            if (m_currentConfig.ComparisonA.ParameterID != null)
            {
                triggerValueParTextBox.ParameterID = m_currentConfig.ComparisonA.ParameterID;
                triggerValueParTextBox.IsValid();
            }

            triggerValueParTextBox.Enabled = !parBRadioButton.Checked;

            if (updateValue)
            {
                cp.SetInternalValue(m_currentConfig.ComparisonValue);
            }

            triggerValueUnitsLabel.Text = cp.pi.strUnit;

            UpdateTriggerValue_ParCtrl_Value(triggerValueParTextBox);
        }

        /// <summary>
        /// Takes B from its selector only while the parameter radio is checked. With a constant, B
        /// stays as UpdateTriggerValue_ParCtrl_Value left it, which is empty.
        /// </summary>
        private void UpdateParamB_Value()
        {
            if (parBRadioButton.Checked)
            {
                if (m_currentConfig.ComparisonB.ParameterID != paramBSelector.SelectedParameter)
                {
                    Dirty = true;
                    m_currentConfig.ComparisonB = new IndirectValue_3(paramBSelector.SelectedParameter);
                }
            }
        }

        /// <summary>
        /// Enables B's selector only when A is usable and B is a parameter, loads the selector from
        /// ComparisonB, and sets an auxiliary error when B is missing or cannot be compared with A.
        /// Every disabled path also clears the auxiliary error, so a stale message does not linger.
        /// </summary>
        private void UpdateParamB_Control(bool bGood)
        {
            if (!bGood)
            {
                paramBSelector.AuxiliaryError = string.Empty;
                paramBSelector.Enabled = false;
                paramBHolder.Enabled = false;
                return;
            }

            if (!parBRadioButton.Checked)
            {
                paramBSelector.AuxiliaryError = string.Empty;
                paramBSelector.Enabled = false;
                paramBHolder.Enabled = false;
                paramBSelector.Used = false;
                return;
            }
            else
            {
                paramBSelector.Used = true;
                paramBSelector.SelectedParameter = m_currentConfig.ComparisonB.ParameterID;
                paramBSelector.Enabled = true;
                paramBHolder.Enabled = true;
            }

            CachedParameter cp = GetParameter(m_currentConfig.ComparisonB.ParameterID);
            if (cp == null)
            {
                paramBSelector.AuxiliaryError = ConfigResource.NeedToSelectPar_Trigger;
                return;
            }

            CachedParameter cpA = GetParameter(m_currentConfig.ComparisonA.ParameterID);
            ComparisonType typeA;
            GetParamType(cpA, out typeA);
            ComparisonType typeB;
            GetParamType(cp, out typeB);

            // The compatibility rules are: a Bit A needs a Bit B, a FloatingPoint A needs a
            // FloatingPoint B, and an integer-like A (Integer, enumerated, reference or indirect)
            // accepts any integer-like B. For example, an Integer A with an enumerated B passes,
            // while an Integer A with a Bit B gets NeedIntParam.
            if (typeA == ComparisonType.Bit && typeB != ComparisonType.Bit)
            {
                paramBSelector.AuxiliaryError = ConfigResource.NeedBitParam;
                return;
            }
            else if (typeA == ComparisonType.FloatingPoint && typeB != ComparisonType.FloatingPoint)
            {
                paramBSelector.AuxiliaryError = ConfigResource.NeedRealParam;
                return;
            }
            else if (
                (typeA == ComparisonType.Indirect || typeA == ComparisonType.Integer || typeA == ComparisonType.ParamReference || typeA == ComparisonType.ValueEnumerated)
                && (typeB != ComparisonType.Indirect && typeB != ComparisonType.Integer && typeB != ComparisonType.ParamReference && typeB != ComparisonType.ValueEnumerated))
            {
                paramBSelector.AuxiliaryError = ConfigResource.NeedIntParam;
                return;
            }

            paramBSelector.AuxiliaryError = string.Empty;
        }

        /// <summary>
        /// With the parameter radio, B takes the selector's current parameter; with the constant
        /// radio, B becomes empty.
        /// </summary>
        private void UpdateComparisonRadio_Value()
        {
            if (parBRadioButton.Checked)
            {
                m_currentConfig.ComparisonB = new IndirectValue_3(paramBSelector.SelectedParameter);
            }
            else
            {
                m_currentConfig.ComparisonB = new IndirectValue_3();
            }
        }

        /// <summary>
        /// Decides which radio is checked and whether the user may change it. For a bit-typed A
        /// both radios are locked: the first two condition entries force the constant radio, and
        /// later entries force the parameter radio. Otherwise both radios are enabled, and with
        /// updateValue true an empty B (InternalValue 0) checks the constant radio while any other
        /// B checks the parameter radio.
        /// </summary>
        private bool UpdateComparisonRadio_Control(bool bGood, bool updateValue)
        {
            if (!bGood)
            {
                parBRadioButton.Enabled = false;
                triggerValRadioButton.Enabled = false;
                return false;
            }

            CachedParameter cpA = GetParameter(m_currentConfig.ComparisonA.ParameterID);
            ComparisonType typeA;
            GetParamType(cpA, out typeA);

            if (typeA == ComparisonType.Bit)
            {
                // The condition combo is read here before UpdateTriggerCondition_Control rebuilds
                // it later in the cascade, so this sees the index of the list as it stood before
                // the rebuild.
                if (triggerConditionComboBox.SelectedIndex == 0 || triggerConditionComboBox.SelectedIndex == 1)
                {
                    parBRadioButton.Enabled = false;
                    triggerValRadioButton.Enabled = false;
                    triggerValRadioButton.Checked = true;
                }
                else
                {
                    parBRadioButton.Enabled = false;
                    triggerValRadioButton.Enabled = false;
                    parBRadioButton.Checked = true;
                }
                return true;

            }
            else
            {
                parBRadioButton.Enabled = true;
                triggerValRadioButton.Enabled = true;
            }

            if (updateValue)
            {
                if (m_currentConfig.ComparisonB.InternalValue == 0)
                {
                    triggerValRadioButton.Checked = true;
                }
                else
                {
                    parBRadioButton.Checked = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the selected condition into m_currentConfig. Nothing happens when the combo has
        /// no selection.
        /// </summary>
        private void UpdateTriggerCondition_Value()
        {
            TriggerCondition trigger = triggerConditionComboBox.SelectedItem as TriggerCondition;
            if (trigger == null)
            {
                return;
            }

            if (m_currentConfig.Condition != trigger.Trigger)
            {
                Dirty = true;
                m_currentConfig.Condition = trigger.Trigger;
            }
        }

        /// <summary>
        /// Central update path for trigger edits. The first switch copies the edited control's
        /// value into m_currentConfig. The second refreshes the controls, starting at the edited
        /// one and falling through with goto case to every later stage, in the order A, radio,
        /// condition, B, number, bit, enum, reference, indirect. A stage that returns false passes
        /// bGood false down, and the later stages then disable themselves.
        /// </summary>
        private void UpdateForDataEntered(UpdateControls update, bool updateValue)
        {
            // Returns while the configuration is not loaded or a cascade is already running, so
            // events raised by the cascade's own control changes are dropped here.
            if (m_currentConfig == null || m_bUpdatingControls)
            {
                return;
            }

            m_bUpdatingControls = true;
            try
            {
                switch (update)
                {
                    case ConfigPage.UpdateControls.fromA:
                        UpdateParamA_Value();
                        break;
                    case UpdateControls.fromCondition:
                        UpdateTriggerCondition_Value();
                        break;
                    case UpdateControls.fromRadio:
                        UpdateComparisonRadio_Value();
                        break;
                    case UpdateControls.fromB:
                        UpdateParamB_Value();
                        break;
                    case UpdateControls.fromValue_Number:
                        UpdateTriggerValue_ParCtrl_Value(triggerValueParTextBox);
                        break;
                    case UpdateControls.fromValue_Bit:
                        UpdateTriggerValue_Bit_Value();
                        break;
                    case UpdateControls.fromValue_Enum:
                        UpdateTriggerValue_ParCtrl_Value(triggerComboBox);
                        break;
                    case UpdateControls.fromValue_ParRef:
                        UpdateTriggerValue_ParCtrl_Value(triggerParRefHolder);
                        break;
                    case UpdateControls.fromValue_Indirect:
                        UpdateTriggerValue_ParCtrl_Value(triggerIndirectHolder);
                        break;
                    default:
                        break;
                }
                // Example: a new bit choice enters at fromValue_Bit, so only the bit, enum,
                // reference and indirect stages run. A new A parameter runs all nine stages.
                bool bGood = true;
                switch (update)
                {
                    case UpdateControls.fromA:
                        bGood = UpdateParamA_Control();
                        goto case UpdateControls.fromRadio;
                    case UpdateControls.fromRadio:
                        bGood = UpdateComparisonRadio_Control(bGood, updateValue);
                        goto case UpdateControls.fromCondition;
                    case UpdateControls.fromCondition:
                        bGood = UpdateTriggerCondition_Control(bGood);
                        goto case UpdateControls.fromB;
                    case UpdateControls.fromB:
                        UpdateParamB_Control(bGood);
                        goto case UpdateControls.fromValue_Number;
                    case UpdateControls.fromValue_Number:
                        UpdateTriggerValue_Number_Control(bGood, updateValue);
                        goto case UpdateControls.fromValue_Bit;
                    case UpdateControls.fromValue_Bit:
                        UpdateTriggerValue_Bit_Control(bGood, updateValue);
                        goto case UpdateControls.fromValue_Enum;
                    case UpdateControls.fromValue_Enum:
                        UpdateTriggerValue_Enum_Control(bGood, updateValue);
                        goto case UpdateControls.fromValue_ParRef;
                    case UpdateControls.fromValue_ParRef:
                        UpdateTriggerValue_ParRef_Control(bGood, updateValue);
                        goto case UpdateControls.fromValue_Indirect;
                    case UpdateControls.fromValue_Indirect:
                        UpdateTriggerValue_Indirect_Control(bGood, updateValue);
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                m_bUpdatingControls = false;
            }
            // Buttons are refreshed after the guard drops, because the cascade can add or clear
            // error-provider errors, and those gate the download button.
            UpdateButtonsEnable();
        }

        /// <summary>
        /// Rebuilds the condition list for A's type. Non-bit types get the comparison conditions,
        /// named by whether B is a parameter or a constant, and only a bit-typed A gets the bit
        /// conditions. The stored condition is selected again if it is still offered; otherwise the
        /// first entry is picked and written back. An empty list puts NoValidTrigger on A's
        /// selector and stops the cascade.
        /// </summary>
        private bool UpdateTriggerCondition_Control(bool bGood)
        {
            WizardErrorProvider.SetError(triggerConditionComboBox, string.Empty);
            if (!bGood)
            {
                triggerConditionComboBox.Enabled = false;
                return false;
            }

            triggerConditionComboBox.Enabled = true;

            TrendTrigger loadTrigger = m_currentConfig.Condition;
            int index = -1;

            string name;
            List<TriggerCondition> triggers = new List<TriggerCondition>();
            CachedParameter cp = GetParameter(m_currentConfig.ComparisonA.ParameterID);
            ComparisonType type;
            bool bParUsed = parBRadioButton.Checked;
            GetParamType(cp, out type);
            // Triggers this switch does not know are skipped by the default branch, so a device
            // that offers only such triggers ends with an empty list.
            foreach (TrendTrigger trigger in m_triggers)
            {
                switch (trigger)
                {
                    case TrendTrigger.A_GreaterThan_B:
                        if (type == ComparisonType.Bit)
                        {
                            continue;
                        }
                        if (bParUsed)
                        {
                            name = ConfigResource.TriggerCondition_0;
                        }
                        else
                        {
                            name = ConfigResource.TriggerCondition_0B;
                        }
                        break;
                    case TrendTrigger.A_LessThan_B:
                        if (type == ComparisonType.Bit)
                        {
                            continue;
                        }
                        if (bParUsed)
                        {
                            name = ConfigResource.TriggerCondition_1;
                        }
                        else
                        {
                            name = ConfigResource.TriggerCondition_1B;
                        }
                        break;
                    case TrendTrigger.A_EqualTo_B:
                        if (type == ComparisonType.Bit)
                        {
                            continue;
                        }
                        if (bParUsed)
                        {
                            name = ConfigResource.TriggerCondition_2;
                        }
                        else
                        {
                            name = ConfigResource.TriggerCondition_2B;
                        }
                        break;
                    case TrendTrigger.A_NotEqualTo_B:
                        if (type == ComparisonType.Bit)
                        {
                            continue;
                        }
                        if (bParUsed)
                        {
                            name = ConfigResource.TriggerCondition_3;
                        }
                        else
                        {
                            name = ConfigResource.TriggerCondition_3B;
                        }
                        break;
                    case TrendTrigger.A_GreaterThanOrEqualTo_B:
                        if (type == ComparisonType.Bit)
                        {
                            continue;
                        }
                        if (bParUsed)
                        {
                            name = ConfigResource.TriggerCondition_4;
                        }
                        else
                        {
                            name = ConfigResource.TriggerCondition_4B;
                        }
                        break;
                    case TrendTrigger.A_LessThanOrEqualTo_B:
                        if (type == ComparisonType.Bit)
                        {
                            continue;
                        }
                        if (bParUsed)
                        {
                            name = ConfigResource.TriggerCondition_5;
                        }
                        else
                        {
                            name = ConfigResource.TriggerCondition_5B;
                        }
                        break;
                    case TrendTrigger.A_BitNTrue:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_6;
                        break;
                    case TrendTrigger.A_BitNFalse:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_7;
                        break;
                    case TrendTrigger.A_BitAnd_BTrue:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_8;
                        break;
                    case TrendTrigger.A_BitAnd_BFalse:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_9;
                        break;
                    case TrendTrigger.A_BitOr_BTrue:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_10;
                        break;
                    case TrendTrigger.A_BitOr_BFalse:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_11;
                        break;
                    case TrendTrigger.A_BitXor_BTrue:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_12;
                        break;
                    case TrendTrigger.A_BitXor_BFalse:
                        if (type != ComparisonType.Bit)
                        {
                            continue;
                        }
                        name = ConfigResource.TriggerCondition_13;
                        break;
                    default:
                        continue;
                }
                triggers.Add(new TriggerCondition() { Trigger = trigger, DisplayName = name });
                if (loadTrigger == trigger)
                {
                    index = triggers.Count - 1;
                }
            }

            if (triggers.Count == 0)
            {
                WizardErrorProvider.SetError(paramASelector, ConfigResource.NoValidTrigger);
                triggerConditionComboBox.Enabled = false;
                return false;
            }

            // Example: a stored A_LessThan_B with a bit-typed A is filtered out, so index stays -1
            // and the first bit condition is selected instead.
            if (index < 0)
            {
                index = 0;
            }

            // Setting DataSource can raise SelectedIndexChanged, but the cascade guard drops that
            // event. The explicit UpdateTriggerCondition_Value call below is what stores the
            // choice.
            triggerConditionComboBox.DataSource = triggers;
            triggerConditionComboBox.SelectedIndex = index;
            UpdateTriggerCondition_Value();

            EnableBitControls(type);

            return true;
        }

        /// <summary>
        /// Sets the bit-specific radio and drop-down state after the condition list is rebuilt. For
        /// a single-bit condition, B is unused and triggerBitDropDown is live. For a two-bit
        /// condition, B must be a parameter, and ComparisonA and ComparisonB are rewritten as bit
        /// selections using the combos' selected indexes. Types other than Bit are left untouched.
        /// </summary>
        private void EnableBitControls(ComparisonType type)
        {
            if (type == ComparisonType.Bit)
            {
                if (triggerConditionComboBox.SelectedIndex == 0 || triggerConditionComboBox.SelectedIndex == 1)
                {
                    parBRadioButton.Enabled = false;
                    paramBHolder.Enabled = false;
                    triggerValRadioButton.Checked = true;
                    BitComboBoxA.Enabled = false;
                    BitComboBoxB.Enabled = false;
                    triggerBitDropDown.Enabled = true;
                }
                else
                {
                    parBRadioButton.Enabled = true;
                    triggerValRadioButton.Checked = false;
                    parBRadioButton.Checked = true;
                    triggerBitDropDown.Enabled = false;
                    m_currentConfig.ComparisonA = new IndirectValue_3(false, m_currentConfig.ComparisonA.ParameterID, BitComboBoxA.SelectedIndex);
                    m_currentConfig.ComparisonB = new IndirectValue_3(false, m_currentConfig.ComparisonB.ParameterID, BitComboBoxB.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// These handlers only start the cascade at their own stage. updateValue is false because
        /// the new value comes from the control, not from m_currentConfig.
        /// </summary>
        private void paramASelector_ValueSet(object sender, EventArgs e)
        {
            UpdateForDataEntered(UpdateControls.fromA, false);
        }

        private void triggerConditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Enabled checks in these handlers drop events from controls that the cascade has
            // just disabled or is filling.
            if (!triggerConditionComboBox.Enabled)
            {
                return;
            }

            UpdateForDataEntered(UpdateControls.fromCondition, false);
        }

        /// <summary>
        /// Dirty is set here because UpdateComparisonRadio_Value changes ComparisonB without
        /// marking the page itself.
        /// </summary>
        private void parBRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!parBRadioButton.Enabled)
            {
                return;
            }
            Dirty = true;
            UpdateForDataEntered(UpdateControls.fromRadio, false);
        }

        private void paramBSelector_SelectedParameterChanged(object sender, EventArgs e)
        {
            if (!paramBSelector.Enabled)
            {
                return;
            }

            UpdateForDataEntered(UpdateControls.fromB, false);
        }

        private void triggerValueParTextBox_Validated(object sender, EventArgs e)
        {
            if (!triggerValueParTextBox.Enabled)
            {
                return;
            }
            UpdateForDataEntered(UpdateControls.fromValue_Number, false);
        }

        private void triggerBitDropDown_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!triggerBitDropDown.Enabled)
            {
                return;
            }
            UpdateForDataEntered(UpdateControls.fromValue_Bit, false);
        }

        private void triggerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!triggerComboBox.Enabled)
            {
                return;
            }
            UpdateForDataEntered(UpdateControls.fromValue_Enum, false);
        }

        private void triggerParRefSelector_ParameterLinkChangeEvent(object sender, ParameterLinkEventArgs e)
        {
            if (!triggerParRefSelector.Enabled)
            {
                return;
            }
            UpdateForDataEntered(UpdateControls.fromValue_ParRef, false);
        }

        private void triggerIndirectSelector_ParameterLinkChangeEvent(object sender, ParameterLinkEventArgs e)
        {
            if (!triggerIndirectSelector.Enabled)
            {
                return;
            }
            UpdateForDataEntered(UpdateControls.fromValue_Indirect, false);
        }


        #endregion

        #region Trend Mode Selection

        /// <summary>
        /// Applies the selected trend mode to the timing controls and the grid, then writes the
        /// pre-trigger samples and ticks per sample into m_currentConfig. When the mode changes,
        /// the interval is converted from the previous mode's units, or on first selection derived
        /// from the device's ticks per sample, and clamped into the new mode's range. The grid gets
        /// one row per buffer of the mode.
        /// </summary>
        private void UpdateTrendModeInfoForSelections()
        {
            if (updatingTrendMode || m_currentConfig == null)
            {
                return;
            }
            updatingTrendMode = true;

            try
            {
                TrendMode prevMode = m_activeMode;
                if (trendModeComboBox.SelectedIndex >= 0)
                {
                    WizardErrorProvider.SetError(trendModeComboBox, string.Empty);
                    m_activeMode = m_trendModes[trendModeComboBox.SelectedIndex];
                }
                else
                {
                    WizardErrorProvider.SetError(trendModeComboBox, ConfigResource.NeedToSelectMode);
                    m_activeMode = null;
                }

                if (m_activeMode == null)
                {
                    preTriggerUpDown.Enabled = false;
                    intervalUnitsLabel.Enabled = false;

                    intervalUnitsLabel.Text = string.Empty;
                    WizardErrorProvider.SetError(preTriggerUpDown, string.Empty);
                    WizardErrorProvider.SetError(intervalUpDown, string.Empty);

                    trendBuffersGrid.Enabled = false;
                    return;
                }
                else
                {
                    preTriggerUpDown.Enabled = true;
                    intervalUnitsLabel.Enabled = true;
                    trendBuffersGrid.Enabled = true;
                }

                // Maximum is never lowered below the current value, so a pre-trigger count too
                // large for the mode stays visible and is flagged below instead of being clamped.
                // Example: a value of 900 with a 500-sample mode gives a maximum of 900 and the
                // BadPretrigger error.
                preTriggerUpDown.Maximum = Math.Max(preTriggerUpDown.Value, m_activeMode.TrendBufferSamples);

                decimal roundInterval;
                if (prevMode != m_activeMode)
                {
                    if (prevMode != null)
                    {
                        roundInterval = m_activeMode.ConvertInterval(intervalUpDown.Value, prevMode);
                    }
                    else
                    {
                        roundInterval = m_activeMode.GetInterval(m_currentConfig.TicksPerSample);
                    }

                    intervalUnitsLabel.Text = m_activeMode.Units;
                    intervalUpDown.Minimum = m_activeMode.MinInterval;
                    intervalUpDown.Maximum = m_activeMode.MaxInterval;
                    intervalUpDown.Increment = m_activeMode.MinInterval;
                    intervalUpDown.DecimalPlaces = (int)m_activeMode.TickDigitsPastDecimalPoint;
                    WizardToolTip.SetToolTip(intervalUpDown,
                                             string.Format(ConfigResource.LegalValues, m_activeMode.MinInterval, m_activeMode.MaxInterval));

                    // Clamping must come before assigning Value, because NumericUpDown throws on
                    // an out-of-range value. Example: a converted interval of 0.5 with a new
                    // minimum of 1 becomes 1.
                    if (roundInterval < intervalUpDown.Minimum)
                    {
                        roundInterval = intervalUpDown.Minimum;
                    }
                    if (roundInterval > intervalUpDown.Maximum)
                    {
                        roundInterval = intervalUpDown.Maximum;
                    }

                    intervalUpDown.Value = roundInterval;
                    WizardToolTip.SetToolTip(preTriggerUpDown,
                                             string.Format(ConfigResource.LegalValues, 0, m_activeMode.TrendBufferSamples));

                    // Rows are added or removed only at the end, and only new rows are set up:
                    // checked, and showing the stored buffer parameter. Rows kept across a mode
                    // switch keep their check state and value.
                    int numOldRows = trendBuffersGrid.RowCount;
                    trendBuffersGrid.RowCount = (int)m_activeMode.NumTrendBuffers;
                    if (numOldRows < trendBuffersGrid.RowCount)
                    {
                        for (int i = numOldRows; i < m_activeMode.NumTrendBuffers; i++)
                        {
                            (trendBuffersGrid[0, i] as DataGridViewCheckBoxCell).Value = true;
                            (trendBuffersGrid[1, i] as TrendParamEditCell).Value = new TrendParamValue(m_bufferConfigs[i].ParameterID, GetGridDisplayString(m_bufferConfigs[i]));
                        }
                    }
                }

                // On every call, not only on a mode change, the interval is snapped to the nearest
                // value the mode supports before ticks per sample are derived from it.
                roundInterval = m_activeMode.RoundToNearestInterval(intervalUpDown.Value);
                if (roundInterval != intervalUpDown.Value)
                {
                    intervalUpDown.Value = roundInterval;
                }
                if (preTriggerUpDown.Value <= m_activeMode.TrendBufferSamples)
                {
                    WizardErrorProvider.SetError(preTriggerUpDown, string.Empty);
                }
                else if (string.IsNullOrEmpty(WizardErrorProvider.GetError(preTriggerUpDown)))
                {
                    WizardErrorProvider.SetError(preTriggerUpDown,
                                                                  string.Format(ConfigResource.BadPretrigger, m_activeMode.TrendBufferSamples));
                }

                m_currentConfig.PreTriggerSamples = (uint)preTriggerUpDown.Value;
                m_currentConfig.TicksPerSample = m_activeMode.GetTicksPerSample(intervalUpDown.Value);
                UpdateButtonsEnable();
            }
            finally
            {
                updatingTrendMode = false;
            }
        }

        private void trendModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Dirty = true;
            UpdateTrendModeInfoForSelections();
        }

        /// <summary>
        /// Pre-trigger time is samples × interval × scale factor. Example: 100 samples at an
        /// interval of 2 with a factor of 1000 gives 200000 ns, which is shown as about 200 µs.
        /// </summary>
        private void preTriggerUpDown_ValueChanged(object sender, EventArgs e)
        {
            Dirty = true;
            UpdateTrendModeInfoForSelections();
            if (m_activeMode != null)
            {
                preTriggerTimeLabel.Text = GetApproxString(preTriggerUpDown.Value * intervalUpDown.Value * (decimal)m_activeMode.decimalScaleFactor);
            }
        }

        /// <summary>
        /// The interval is snapped and turned into ticks per sample only when the up-down
        /// validates.
        /// </summary>
        private void intervalUpDown_Validated(object sender, EventArgs e)
        {
            UpdateTrendModeInfoForSelections();
        }

        /// <summary>
        /// Only the time labels change here; m_currentConfig.TicksPerSample waits for the Validated
        /// handler.
        /// </summary>
        private void intervalUpDown_ValueChanged(object sender, EventArgs e)
        {
            Dirty = true;
            if (m_activeMode != null)
            {
                sampleIntervalTimeLabel.Text = GetApproxString(intervalUpDown.Value * (decimal)m_activeMode.decimalScaleFactor);
                preTriggerTimeLabel.Text = GetApproxString(preTriggerUpDown.Value * intervalUpDown.Value * (decimal)m_activeMode.decimalScaleFactor);
            }
        }

        /// <summary>
        /// Formats a duration given in nanoseconds. It picks the largest unit in which the value
        /// reaches at least about 0.995, then rounds to about two significant digits. Example:
        /// 1234567 ns is below 995000000, so it becomes 1.234567 ms; its log10 is 0.09, so round is
        /// 1, and it prints with one decimal as 1.2 ms.
        /// </summary>
        private string GetApproxString(decimal time)
        {
            // Zero is handled first because the logarithm below has no value for it. It prints as
            // 0.0 in the mode's own units rather than a chosen unit, and it needs m_activeMode to
            // be set.
            if (time == decimal.Zero)
            {
                return string.Format(ConfigResource.ApproxValue, new decimal(0, 0, 0, false, 1).ToString() + " " + m_activeMode.Units);
            }

            string units;
            // Shouldn't ever go over 30 days, but JIC...
            if (time < 995M)
            {
                units = ConfigResource.nanosecond;
            }
            else if (time < 995000M)
            {
                units = ConfigResource.microsecond;
                time /= 1000M;
            }
            else if (time < 995000000M)
            {
                units = ConfigResource.millisecond;
                time /= 1000000M;
            }
            else if (time < 59500000000M)
            {
                units = ConfigResource.second;
                time /= 1000000000M;
            }
            else if (time < 3550000000000M)
            {
                units = ConfigResource.minute;
                time /= 60000000000M;
            }
            else if (time < 84600000000000M)
            {
                units = ConfigResource.hour;
                time /= 3600000000000M;
            }
            else
            {
                units = ConfigResource.day;
                time /= 86400000000000M;
            }

            // round is the number of digits before the decimal point. At three or more digits, the
            // value is rounded to a multiple of 10 to the power round - 2, so 456.789 becomes 46 ×
            // 10 = 460.
            int round = (int)Math.Log10((double)time) + 1;
            if (round > 2)
            {
                round = (int)Math.Pow(10.0, round - 2);
                time = (Math.Round(time / (decimal)round)) * round;
                return string.Format(ConfigResource.ApproxValue, time.ToString("n0") + " " + units);
            }

            // Below 100, the number of decimals is 2 - round: one decimal for values from 0.1 up
            // to 10, none from 10 to 99, and more decimals below 0.1.
            return string.Format(ConfigResource.ApproxValue, time.ToString("n" + (2 - round).ToString()) + " " + units);
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Maps the last polled status to the four buttons. Stop is on while the trend is Enabled
        /// or Triggered, start when it is Disabled or Complete, upload only when it is Complete,
        /// and download whenever the page has no errors and stop is off. Example: a Complete trend
        /// on an error-free page enables download, start and upload, while NotConfigured enables
        /// only download.
        /// </summary>
        private void UpdateButtonsEnable()
        {
            if (m_status == null)
            {
                downloadButton.Enabled = false;
                startButton.Enabled = false;
                stopButton.Enabled = false;
                uploadButton.Enabled = false;
                return;
            }
            
            TrendStatus status = (TrendStatus)m_status;

            stopButton.Enabled = (status.Status == TrendStatusEnum.Enabled || status.Status == TrendStatusEnum.Triggered);
            downloadButton.Enabled = (WizardErrorProvider.TotalErrors == 0 && !stopButton.Enabled);
            startButton.Enabled = (status.Status == TrendStatusEnum.Disabled || status.Status == TrendStatusEnum.Complete);
            uploadButton.Enabled = (status.Status == TrendStatusEnum.Complete);
        }

        /// <summary>
        /// Writes the edited configuration in order: trigger configuration, active mode, each
        /// buffer's input selection, then the persistent trigger flag. The first failed write shows
        /// an error and stops, and earlier writes stay on the device. Success clears m_status, so
        /// the buttons stay off until the next poll reports the new state.
        /// </summary>
        private void downloadButton_Click(object sender, EventArgs e)
        {
            if (m_status == null)
            {
                return;
            }

            // Two-bit selections are packed into ComparisonValue first so that the copy below
            // carries them.
            CalculateComparisonValueFromBits();

            // A copy is sent so that clearing B for the single-bit conditions does not change the
            // configuration being edited.
            TrendConfig current = new TrendConfig();
            current.ComparisonA = m_currentConfig.ComparisonA;
            current.ComparisonB = m_currentConfig.ComparisonB;
            current.ComparisonValue = m_currentConfig.ComparisonValue;
            current.Condition = m_currentConfig.Condition;
            current.PreTriggerSamples = m_currentConfig.PreTriggerSamples;
            current.TicksPerSample = m_currentConfig.TicksPerSample;

            if (current.Condition == TrendTrigger.A_BitNFalse || current.Condition == TrendTrigger.A_BitNTrue)
            {
                current.ComparisonB = new IndirectValue_3();
            }

            if (!m_message.SetTriggerConfiguration(current))
            {
                ShowError(ConfigResource.ErrorDownload);
                return;
            }

            if (!m_message.SetActiveModeNum(m_activeMode.ModeNumber))
            {
                ShowError(ConfigResource.ErrorDownload);
                return;
            }

            IndirectValue_3 used;
            for (int i = 0; i < m_activeMode.NumTrendBuffers; i++)
            {
                used = m_bufferConfigs[i];
                // Unchecked rows send an empty selection but keep their entry in m_bufferConfigs,
                // so checking the row again restores the parameter. Device buffers are one-based,
                // hence i + 1.
                if (!(bool)trendBuffersGrid[0, i].Value)
                {
                    used = new IndirectValue_3();
                }
                if (!m_message.SetInputParSelect(i + 1, used))
                {
                    ShowError(ConfigResource.ErrorDownload);
                    return;
                }
            }

            // Visibility stands for support here, because Initialize hides the box when the device
            // lacks the option or the setting cannot be read.
            if (this.PersistentTriggerCheckbox.Visible == true)
            {
                if (!m_message.SetPersistentTriggerEnable(this.PersistentTriggerCheckbox.Checked))
                {
                    ShowError(ConfigResource.ErrorDownload);
                    return;
                }
            }

            m_status = null;
            Dirty = false;
            Wizard.CancelToClose();
            // Update display about status.
            SetResultsLabel(ConfigResource.DownloadSucceed);
        }

        /// <summary>
        /// When there are unsent edits and download is possible, asks whether to download first.
        /// Cancel aborts, Yes downloads and then starts, and No starts with the setup already on
        /// the device.
        /// </summary>
        private void startButton_Click(object sender, EventArgs e)
        {
            if (Dirty && downloadButton.Enabled)
            {
                // If it's still dirty, ask to send the download
                DialogResult res = MessageBox.Show(this, ConfigResource.RequestDownload, string.Empty, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
                if (res == DialogResult.Cancel)
                {
                    return;
                }
                if (res == DialogResult.Yes)
                {
                    // The download clears the status; the idle status that allowed it still
                    // allows the start that the user asked for.
                    TrendStatus? status = m_status;
                    downloadButton_Click(null, null);
                    m_status = status;
                }
            }
            DisplayClickMessage(TrendCommand.Enable, ConfigResource.ErrorStarting, ConfigResource.TrendStarted);
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            DisplayClickMessage(TrendCommand.ForceEnd, ConfigResource.ErrorStopping, ConfigResource.TrendStopped);
        }

        /// <summary>
        /// Sends one trend command and reports the outcome through the fading result label. It
        /// needs a polled status, and success clears m_status until the next poll.
        /// </summary>
        private void DisplayClickMessage(TrendCommand trendCommand,
                                         string error,
                                         string resultLabel)
        {
            if (m_status == null)
            {
                return;
            }

            if (!m_message.SetTrendCommand(trendCommand))
            {
                ShowError(error);
                return;
            }

            m_status = null;
            // Update display about status.
            SetResultsLabel(resultLabel);
        }

        /// <summary>
        /// Runs the upload on a worker thread while a modal progress dialog blocks here. The dialog
        /// ends when the worker calls KillMe, and ErrorString then decides between the error box
        /// and the success label. Drive status updates pause for the duration; the finally block
        /// resumes them, closes the file and clears m_status.
        /// </summary>
        private void uploadButton_Click(object sender, EventArgs e)
        {
            if (m_status == null)
            {
                return;
            }

            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            StreamWriter basicWriter;
            try
            {
                // The file is opened before any device reading, so a failed open returns before
                // updates stop. An existing file is overwritten, not appended to, and the text is
                // written as UTF-8.
                basicWriter = new StreamWriter(saveFileDialog1.FileName, false, Encoding.UTF8);
            }
            catch (Exception exc)
            {
                ShowError(exc.Message);
                return;
            }
            try
            {
                m_updates.Status[0].StopUpdates();
                // The worker writes through a synchronized wrapper, while this thread keeps the
                // underlying writer and disposes it afterwards.
                TextWriter writer = TextWriter.Synchronized(basicWriter);
                UploadBufferDialog statusDlg = new UploadBufferDialog();
                UploadResultData results = new UploadResultData() { ProgressDialog = statusDlg, SyncWriter = writer };
                Thread th = new Thread(UploadData);
                th.SetApartmentState(ApartmentState.STA);
                th.Start(results);

                statusDlg.ShowDialog(Wizard);

                if (!string.IsNullOrEmpty(results.ErrorString))
                {
                    ShowError(results.ErrorString);
                    return;
                }
                else
                {
                    SetResultsLabel(ConfigResource.UploadSucceed);
                }
            }
            finally
            {
                m_status = null;
                basicWriter.Dispose();
                m_updates.Status[0].StartUpdates();
            }
        }

        /// <summary>
        /// Worker for uploadButton_Click, using its own cloned connection. It checks that the
        /// device still holds a complete trace in a known mode and collects the buffers whose
        /// selection is not empty. It then writes the trigger time and a header, reads the trace in
        /// blocks of 24 samples per buffer, and writes one CSV row per sample: sample number, time
        /// from trigger, and the engineering and internal value of each buffer.
        /// </summary>
        private void UploadData(object o)
        {
            UploadResultData results = (UploadResultData)o;
            try
            {
                using (DeviceAccess access = DeviceAccessObj.Clone() as DeviceAccess)
                {
                    AdvTrendMsg message = new AdvTrendMsg(access);
                    // The status is taken from the UI poll at this moment, and the upload stops
                    // unless that status is Complete.
                    TrendStatus? status = m_status;
                    TrendConfig config;
                    ushort modeNum;
                    List<ToUpload> used = new List<ToUpload>();
                    IndirectValue_3 par;
                    RA_TIME_ZONE_DATA timeZone;
                    if (!message.GetTriggerConfiguration(out config) ||
                        !message.GetActiveModeNum(out modeNum) ||
                        !message.GetActiveTimeZoneData(out timeZone) ||
                        modeNum >= m_trendModes.Count ||
                        status == null || ((TrendStatus)status).Status != TrendStatusEnum.Complete)
                    {
                        results.ErrorString = ConfigResource.ErrorLoading;
                        return;
                    }
                    if (results.ProgressDialog.CancelRequested)
                    {
                        return;
                    }

                    TrendMode mode = m_trendModes[modeNum];
                    for (int i = 1; i <= mode.NumTrendBuffers; i++)
                    {
                        if (!message.GetInputParSelect(i, out par))
                        {
                            results.ErrorString = ConfigResource.ErrorLoading;
                            return;
                        }
                        // Buffers whose selection reads back as 0 are treated as unused and get no
                        // columns.
                        if (par.InternalValue != 0)
                        {
                            used.Add(new ToUpload() { Parameter = par, Buffer = i });
                            if (results.ProgressDialog.CancelRequested)
                            {
                                return;
                            }
                        }
                    }

                    // Worked example: a configured pre-trigger of 100, a captured pre-trigger of
                    // 30 and a post-trigger of 200 give samples 70 through 299, with the trigger
                    // at sample 100.
                    uint startSample = config.PreTriggerSamples - ((TrendStatus)status).PreTrigger;
                    uint endSample = config.PreTriggerSamples + ((TrendStatus)status).PostTrigger - 1U;

                    results.SyncWriter.Write(ConfigResource.TriggerTime);
                    results.SyncWriter.Write(",=\"");
                    uint microseconds;
                    DateTime colTime;
                    DateTime dt = ((TrendStatus)status).TriggerTime.ToDateTime(((TrendStatus)status).TriggerTimeDescriptor, out microseconds);
                    string par2;
                    ushort offsetStartSamples, offsetEndSamples;
                    List<int> temp;
                    List<List<int>> collection;
                    int ind;
                    string internalString, engString;
                    double done;
                    long prog;
                    uint modSample, counter;

                    // The trigger time is converted from UTC to the device's active time zone
                    // before it is formatted.
                    colTime = RASystemTimeConverter.UtcToTziTime(dt, 0u, timeZone);
                    results.SyncWriter.Write(DpiTime.ToString(colTime, microseconds, ((TrendStatus)status).TriggerTimeDescriptor));
                    results.SyncWriter.Write("\"");
                    // A trace with no samples is reported as empty, but only after the trigger
                    // time line has already been written to the file.
                    if (((TrendStatus)status).PreTrigger == 0 && ((TrendStatus)status).PostTrigger == 0)
                    {
                        results.ErrorString = ConfigResource.EmptyTrend;
                        return;
                    }
                    if (startSample > endSample)
                    {
                        results.ErrorString = ConfigResource.ErrorLoading;
                        return;
                    }
                    results.SyncWriter.WriteLine();
                    results.SyncWriter.WriteLine();
                    results.SyncWriter.Write(ConfigResource.SampleNum);
                    results.SyncWriter.Write(",");
                    results.SyncWriter.Write(string.Format(ConfigResource.TimeFromTrigger, mode.Units));
                    results.SyncWriter.Write(",");
                    // Each used buffer gets two columns: its display name, then the same name
                    // followed by the internal-value label. This matches the
                    // engineering-then-internal order of the data rows.
                    for (int i = 0; i < used.Count; i++)
                    {
                        par2 = used[i].Parameter.GetDisplayString(Wizard);
                        results.SyncWriter.Write(par2);
                        results.SyncWriter.Write(",");
                        results.SyncWriter.Write(par2 + " - " + ConfigResource.InternalValue);
                        results.SyncWriter.Write(",");
                    }
                    results.SyncWriter.WriteLine();
                    // A sample's block is its index / 24, and its position within the block is
                    // index % 24. Example: samples 70 to 299 span blocks 2 to 12; block 12 keeps
                    // positions 0 to 11, and block 2 drops its first 22 positions.
                    offsetStartSamples = (ushort)(startSample / 24);
                    offsetEndSamples = (ushort)(endSample / 24);
                    collection = new List<List<int>>();
                    // Progress counts one unit per buffer per block, so in the example prog / done
                    // reaches 1 after 11 × (number of buffers) reads.
                    done = (offsetEndSamples - offsetStartSamples + 1) * used.Count;
                    prog = 0;
                    modSample = startSample;
                    counter = 1;
                    for (ushort offset = offsetStartSamples; offset <= offsetEndSamples; offset++)
                    {
                        collection.Clear();
                        for (int i = 0; i < used.Count; i++)
                        {
                            prog++;
                            if (!message.GetTrendData(used[i].Buffer, offset, out temp))
                            {
                                results.ErrorString = ConfigResource.ErrorLoadingCfg;
                                return;
                            }
                            if (results.ProgressDialog.CancelRequested)
                            {
                                return;
                            }
                            // A block's end is trimmed before its start, so both indexes still
                            // refer to original positions when the trace starts and ends in the
                            // same block. Example: samples 30 to 40 lie in block 1; keeping the
                            // first 40 % 24 + 1 = 17 positions and then dropping the first 30 % 24
                            // = 6 leaves 11 samples.
                            if (offset == offsetEndSamples)
                            {
                                ind = (int)(endSample % 24) + 1;
                                temp.RemoveRange(ind, temp.Count - ind);
                            }
                            if (offset == offsetStartSamples)
                            {
                                ind = (int)(startSample % 24);
                                temp.RemoveRange(0, ind);
                            }
                            collection.Add(temp);
                            results.ProgressDialog.SetProgress(prog / done);
                        }
                        // The number of rows comes from the first buffer's trimmed block.
                        for (int i = 0; i < collection[0].Count; i++)
                        {
                            results.SyncWriter.Write(counter.ToString() + ",\"");
                            // Time from trigger is MinInterval × TicksPerSample × (sample -
                            // configured pre-trigger), signed through the long cast. In the
                            // example, sample 70 with an interval of 0.5 and 2 ticks per sample
                            // gives -30, printed with TickDigitsPastDecimalPoint decimals.
                            results.SyncWriter.Write(((decimal)mode.MinInterval * (decimal)config.TicksPerSample * (modSample - (long)config.PreTriggerSamples)).ToString("f" + mode.TickDigitsPastDecimalPoint.ToString()));
                            results.SyncWriter.Write("\"");
                            modSample++;
                            counter++;
                            for (int j = 0; j < collection.Count; j++)
                            {
                                // A value that cannot be converted stops the whole upload with a
                                // configuration error, and the file keeps the rows written so far.
                                if (!TryGetString(access, collection[j][i], used[j].Parameter.ParameterID, out internalString, out engString))
                                {
                                    results.ErrorString = ConfigResource.ErrorLoadingCfg;
                                    return;
                                }
                                results.SyncWriter.Write(",\"" + engString + "\",\"" + internalString + "\"");
                            }
                            results.SyncWriter.Write(results.SyncWriter.NewLine);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception text is appended to the general load error, so uploadButton_Click
                // shows both.
                results.ErrorString = ConfigResource.ErrorLoading + Environment.NewLine + e.Message;
            }
            finally
            {
                // KillMe runs on every exit path, including cancel and early returns, and that is
                // what ends the modal wait in uploadButton_Click.
                results.ProgressDialog.KillMe();
            }
        }

        /// <summary>
        /// Turns one raw sample into the internal and engineering strings for the CSV, according to
        /// the buffer parameter's type. Bits print as 0 or 1 and False or True, with any nonzero
        /// value counted as set. Integers and enums use the drive's conversion, leaving the text
        /// blank if it fails, and print as signed or unsigned according to the descriptor, so -1
        /// prints as 4294967295 for an unsigned parameter. Reals fail the row if conversion fails,
        /// and references and indirects show the target's display string.
        /// </summary>
        private bool TryGetString(DeviceAccess da, int internalValue, ParameterID parameter, out string internalString, out string engineeringString)
        {
            internalString = string.Empty;
            engineeringString = string.Empty;
            CachedParameter cp = GetParameter(parameter);
            ComparisonType type;
            if (!GetParamType(cp, out type))
            {
                return false;
            }

            if (type == ComparisonType.Bit)
            {
                if (internalValue == 0)
                {
                    internalString = 0.ToString();
                    engineeringString = Boolean.FalseString;
                }
                else
                {
                    internalString = 1.ToString();
                    engineeringString = Boolean.TrueString;
                }
                return true;
            }
            else if (type == ComparisonType.Integer || type == ComparisonType.ValueEnumerated)
            {
                if (da.ConvertParameterInternalValueToEngineer(parameter, internalValue, out engineeringString) != ErrorCode.NO_ERROR)
                {
                    engineeringString = string.Empty;
                }

                if (cp.pi.descriptorAttributes.bParameterSignedType)
                {
                    internalString = internalValue.ToString();
                }
                else
                {
                    internalString = ((uint)internalValue).ToString();
                }

                return true;
            }
            else if (type == ComparisonType.FloatingPoint)
            {
                if (da.ConvertParameterInternalValueToEngineer(parameter, internalValue, out engineeringString) != ErrorCode.NO_ERROR)
                {
                    return false;
                }

                // The sample's 32 bits are reinterpreted rather than converted: a raw value of
                // 1065353216 prints as 1.
                float val = BitConverter.ToSingle(BitConverter.GetBytes(internalValue), 0);
                internalString = val.ToString();
                return true;
            }
            else if (type == ComparisonType.Indirect || type == ComparisonType.ParamReference)
            {
                IndirectValue_3 temp = new IndirectValue_3(internalValue >= (uint)0x3E80, internalValue);
                internalString = internalValue.ToString();
                engineeringString = temp.GetDisplayString(Wizard);
                return true;
            }

            return false;
        }

        #endregion

        #region Trend Buffers

        /// <summary>
        /// Sets the group's error unless at least one row of the current mode is checked and its
        /// buffer selection is not disabled. The error counts towards TotalErrors, so it blocks
        /// both download and save.
        /// </summary>
        private void UpdateTrendBuffersError()
        {
            bool bGood = false;
            object val;
            for (int i = 0; i < m_activeMode.NumTrendBuffers; i++)
            {
                val = trendBuffersGrid[0, i].Value;

                if (!m_bufferConfigs[i].IsDisabled && val is bool && (bool)val)
                {
                    bGood = true;
                    break;
                }
            }

            string error = string.Empty;
            if (!bGood)
            {
                error = ConfigResource.NeedOneTrendBuffer;
            }

            WizardErrorProvider.SetError(trendBufferGroupBox, error);
        }

        /// <summary>
        /// For a checked row's parameter cell, stores a changed parameter in m_bufferConfigs
        /// (keeping its bit flag and bit), redraws an invalid choice, and rebuilds the row's bit
        /// cell from the parameter's bit list. Unchecked rows return before the try block. Every
        /// path after that recomputes the buffer error in the finally block.
        /// </summary>
        private void trendBuffersGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            if (!(bool)trendBuffersGrid[0, e.RowIndex].Value)
            {
                return;
            }

            try
            {
                if (e.ColumnIndex == DgvParameterColumn.Index)
                {
                    TrendParamValue par = (TrendParamValue)trendBuffersGrid[1, e.RowIndex].Value;
                    bool bUpdated = false;
                    if (m_bufferConfigs[e.RowIndex].ParameterID != par.ID)
                    {
                        Dirty = true;
                        bUpdated = true;
                        m_bufferConfigs[e.RowIndex] = new IndirectValue_3(m_bufferConfigs[e.RowIndex].BitValueIsUsed, par.ID, m_bufferConfigs[e.RowIndex].Bit);
                    }

                    List<BitItem> items = GetBitValues(par.ID);
                    if (par.ID == null || !par.ID.IsValid)
                    {
                        trendBuffersGrid[DgvParameterColumn.Index, e.RowIndex].Value = new TrendParamValue(null, GetGridDisplayString(m_bufferConfigs[e.RowIndex]));
                    }

                    DataGridViewComboBoxCell cell = trendBuffersGrid[DgvBitPosColumn.Index, e.RowIndex] as DataGridViewComboBoxCell;

                    // For a parameter with no bits, the bit cell is left empty, read-only and
                    // greyed out.
                    if (items == null || items.Count == 0)
                    {
                        cell.Value = null;
                        cell.Items.Clear();
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SystemColors.Control;
                        return;
                    }

                    cell.ReadOnly = false;
                    cell.Style.BackColor = SystemColors.Window;

                    // The bit items are rebuilt only when the parameter changed or the cell holds
                    // a different list. SequenceEquals compares items with object.Equals, and
                    // BitItem does not override it, so the cached instances from GetBitValues
                    // compare equal only to themselves.
                    if (bUpdated || !SequenceEquals( cell.Items, items ))
                    {
                        // The stored bit is selected if it is still offered, and otherwise the
                        // first bit is. Example: a stored bit 4 with bits 0, 2 and 4 selects 4,
                        // while a stored bit 3 selects 0.
                        int setVal = items[0].BitNumber;
                        cell.Value = null;
                        cell.Items.Clear();
                        cell.DisplayMember = "BitName";
                        cell.ValueMember = "BitNumber";
                        foreach (BitItem bit in items)
                        {
                            if (bit.BitNumber == m_bufferConfigs[e.RowIndex].Bit)
                            {
                                setVal = bit.BitNumber;
                            }
                            cell.Items.Add(bit);
                        }
                        cell.Value = setVal;
                    }
                }
            }
            finally
            {
                UpdateTrendBuffersError();
            }
        }

        /// <summary>
        /// Compares two sequences element by element. Sequences of different length differ, and two
        /// empty ones are equal.
        /// </summary>
        private bool SequenceEquals(IEnumerable first, IEnumerable second)
        {
            IEnumerator x = first.GetEnumerator();
            IEnumerator y = second.GetEnumerator();
            while (true)
            {
                bool xMove = x.MoveNext();
                bool yMove = y.MoveNext();
                if (xMove != yMove)
                {
                    return false;
                }
                if (!xMove)
                {
                    break;
                }
                if (!object.Equals(x.Current, y.Current))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the display text from the parameter ID alone, so any bit selection in the value
        /// does not appear in the grid text.
        /// </summary>
        private string GetGridDisplayString(IndirectValue_3 value)
        {
            IndirectValue_3 val = new IndirectValue_3(value.ParameterID);
            return val.GetDisplayString(Wizard);
        }

        /// <summary>
        /// Reacts to committed edits in the use and bit columns. Checking a row restores the stored
        /// parameter and revalidates it to rebuild the bit cell. Unchecking shows NotUsed and locks
        /// the row without touching m_bufferConfigs. A bit choice stores a new selection with the
        /// bit flag set, or cleared when the cell value is not an int.
        /// </summary>
        private void trendBuffersGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            try
            {
                if (e.ColumnIndex == DgvUseColumn.Index)
                {
                    if ((bool)(trendBuffersGrid[DgvUseColumn.Index, e.RowIndex] as DataGridViewCheckBoxCell).Value)
                    {
                        trendBuffersGrid[DgvParameterColumn.Index, e.RowIndex].Value = new TrendParamValue(m_bufferConfigs[e.RowIndex].ParameterID, GetGridDisplayString(m_bufferConfigs[e.RowIndex]));
                        trendBuffersGrid[DgvParameterColumn.Index, e.RowIndex].ReadOnly = false;
                        trendBuffersGrid[DgvParameterColumn.Index, e.RowIndex].Style.BackColor = SystemColors.Window;
                        // Calling the validation handler directly rebuilds the bit cell at once,
                        // instead of waiting for the user to leave the parameter cell.
                        trendBuffersGrid_CellValidated(null, new DataGridViewCellEventArgs(DgvParameterColumn.Index, e.RowIndex));
                    }
                    else
                    {
                        trendBuffersGrid[DgvParameterColumn.Index, e.RowIndex].Value = new TrendParamValue(new ParameterID(), Resources.Resources.NotUsed);
                        DataGridViewComboBoxCell cell = trendBuffersGrid[DgvBitPosColumn.Index, e.RowIndex] as DataGridViewComboBoxCell;
                        cell.Value = null;
                        cell.Items.Clear();
                        cell.ReadOnly = true;
                        cell.Style.BackColor = SystemColors.Control;
                        trendBuffersGrid[DgvParameterColumn.Index, e.RowIndex].ReadOnly = true;
                        trendBuffersGrid[DgvParameterColumn.Index, e.RowIndex].Style.BackColor = SystemColors.Control;
                    }
                    Dirty = true;
                    return;
                }

                if (e.ColumnIndex == DgvBitPosColumn.Index)
                {
                    if (!(bool)(trendBuffersGrid[DgvUseColumn.Index, e.RowIndex].Value) || trendBuffersGrid[DgvBitPosColumn.Index, e.RowIndex].ReadOnly)
                    {
                        return;
                    }

                    int val = 0;
                    bool bUseBit = true;
                    object compute = trendBuffersGrid[DgvBitPosColumn.Index, e.RowIndex].Value;
                    if (compute is int)
                    {
                        val = (int)compute;
                    }
                    else
                    {
                        bUseBit = false;
                    }
                    m_bufferConfigs[e.RowIndex] = new IndirectValue_3(bUseBit, m_bufferConfigs[e.RowIndex].ParameterID, val);
                    Dirty = true;
                }
            }
            finally
            {
                UpdateTrendBuffersError();
            }
        }

        /// <summary>
        /// A check box cell reports its change only when the edit is committed. Committing on the
        /// dirty notification makes CellValueChanged fire on the click itself.
        /// </summary>
        private void trendBuffersGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (trendBuffersGrid.CurrentCell != null && trendBuffersGrid.CurrentCell.ColumnIndex == DgvUseColumn.Index)
            {
                trendBuffersGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        #endregion

        /// <summary>
        /// Errors appear both in the fading result label and in a message box.
        /// </summary>
        private void ShowError(string error)
        {
            SetResultsLabel(error);
            MessageBox.Show(this, error, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Restarts the fade: the colour is reset to full opacity with its RGB kept, and timer1
        /// then lowers the alpha on each tick.
        /// </summary>
        private void SetResultsLabel(string text)
        {
            ButtonResultLabel.ForeColor = Color.FromArgb(255, ButtonResultLabel.ForeColor);
            ButtonResultLabel.Text = text;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Each 50 ms tick lowers alpha by 6 and blends the page's fore and back colours by that
        /// weight, so the text fades into the background. From 255 it takes 43 ticks, about 2.15
        /// seconds, to reach 0; the text is then cleared and the timer stops. Example: alpha 129
        /// with black text on white gives RGB (126, 126, 126).
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            Color foreColor = this.ForeColor;
            Color backColor = this.BackColor;
            int alpha = ButtonResultLabel.ForeColor.A;
            alpha -= 6;
            alpha = Math.Max(0, alpha);
            if (alpha == 0)
            {
                ButtonResultLabel.Text = string.Empty;
                timer1.Enabled = false;
                return;
            }
            ButtonResultLabel.ForeColor = Color.FromArgb(alpha, (foreColor.R * alpha + backColor.R * (255 - alpha)) / 255, (foreColor.G * alpha + backColor.G * (255 - alpha)) / 255, (foreColor.B * alpha + backColor.B * (255 - alpha)) / 255);
        }

        #region savepars

        /// <summary>
        /// Saves only when the page has no errors. Bit selections are packed into ComparisonValue
        /// before the snapshot, so the file holds what a download would send. Any failure,
        /// including in the dialog or the file write, shows a general message and writes the detail
        /// to the console.
        /// </summary>
        private void SaveConfigButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (WizardErrorProvider.TotalErrors != 0)
                {
                    MessageBox.Show(ConfigResource.SaveFixErrorsText,
                                    string.Empty,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                    return;
                }

                SaveFileDialog saveXmlDocumentDialog = new SaveFileDialog();
                saveXmlDocumentDialog.Filter = Resources.Resources.XmlFileFilter;
                saveXmlDocumentDialog.FileName = Resources.Resources.TrendConfigDefaultFilename;
                saveXmlDocumentDialog.Title = Resources.Resources.SaveTrendConfiguration;

                if (saveXmlDocumentDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                CalculateComparisonValueFromBits();

                XmlConfig toSave = GetCurrentConfig();
                SaveToXmlFile(saveXmlDocumentDialog.FileName, toSave);
            }
            catch (Exception exc)
            {
                MessageBox.Show(ConfigResource.ConfigurationSaveFail, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Console.WriteLine("Exception while saving High Speed Trend wizard configuration: " + exc.Message);
            }
        }

        /// <summary>
        /// Reads port 0's family code and throws, rather than returning a default, when the result
        /// code is nonzero; GetHostConfigCode below does the same for the config code.
        /// </summary>
        private int GetHostFamilyCode()
        {
            int returnFamilyCode;
            if (DeviceAccessObj.GetFamilyCode(0, out returnFamilyCode) != 0)
            {
                throw new Exception("Could not read host family code");
            }
            return returnFamilyCode;
        }

        private int GetHostConfigCode()
        {
            int returnConfigCode;
            if (DeviceAccessObj.GetConfigCode(0, out returnConfigCode) != 0)
            {
                throw new Exception("Could not read host config code");
            }
            return returnConfigCode;
        }

        /// <summary>
        /// Writes a TrendConfiguration root with one element per setting, followed by a
        /// TrendParameters list of InputParameter entries. Every number is written in invariant
        /// culture, so files read back the same on any locale. PersistentTrigger is lowercased to
        /// true or false, and Boolean.Parse in TryLoadFromXML accepts either case.
        /// </summary>
        private void SaveToXmlFile(string filename, XmlConfig config)
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;
            xmlSettings.IndentChars = "\t";
            using (XmlWriter reader = XmlWriter.Create(filename, xmlSettings))
            {
                reader.WriteStartDocument();
                reader.WriteStartElement(s_TrendConfiguration);
                reader.WriteElementString(s_FamilyCode,
                                          config.FamilyCode.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_ConfigCode,
                                          config.ConfigCode.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_ActiveMode,
                                          config.ActiveMode.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_PreTrigger,
                                          config.PreTrigger.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_TicksPerSample,
                                          config.TicksPerSample.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_ComparisonA,
                                          config.ComparisonA.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_ComparisonB,
                                          config.ComparisonB.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_ComparisonValue,
                                          config.ComparisonValue.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_Condition,
                                          config.Condition.ToString(CultureInfo.InvariantCulture));
                reader.WriteElementString(s_PersistentTrigger,
                                          config.PersistentTrigger.ToString(CultureInfo.InvariantCulture).ToLower(CultureInfo.InvariantCulture));
                reader.WriteStartElement(s_TrendParameters);

                foreach (InputParameter parameter in config.InputParameters)
                {
                    reader.WriteStartElement(s_InputParameter);
                    reader.WriteElementString(s_ParameterID,
                                              parameter.ParameterId.ToString(CultureInfo.InvariantCulture));
                    reader.WriteElementString(s_SelectorType,
                                              parameter.SelectorType.ToString(CultureInfo.InvariantCulture));
                    reader.WriteEndElement();
                }

                reader.WriteEndElement();
                reader.WriteEndElement();
                reader.WriteEndDocument();
            }
        }

        /// <summary>
        /// Takes a snapshot of the current settings first, so a failure part-way through
        /// PopulateConfig can put them back. A file is applied only when its family code matches
        /// the host and, for family codes of 144 and above, its config code matches too. A file
        /// that cannot be read returns without a message.
        /// </summary>
        private void LoadConfigButton_Click(object sender, EventArgs e)
        {
            CalculateComparisonValueFromBits();

            XmlConfig current = GetCurrentConfig();
            try
            {
                OpenFileDialog openXmlDocumentDialog = new OpenFileDialog();
                openXmlDocumentDialog.Filter = Resources.Resources.XmlFileFilter;
                openXmlDocumentDialog.Title = Resources.Resources.LoadTrendConfiguration;

                if (openXmlDocumentDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                XmlConfig toLoad;
                if (!TryLoadFromXML(openXmlDocumentDialog.FileName, out toLoad))
                {
                    // Fail silently, can't read path.
                    return;
                }

                bool bError = false;
                if (toLoad.FamilyCode == m_hostFamilyCode)
                {
                    // AC500 doesn't use config codes like the rest of the family.  Otherwise, yes, match those
                    if (m_hostFamilyCode >= 144 && toLoad.ConfigCode != m_hostConfigCode)
                    {
                        bError = true;
                    }
                }
                else
                {
                    bError = true;
                }

                if (bError)
                {
                    MessageBox.Show(ConfigResource.ConfigurationLoadDeviceMismatch,
                                    string.Empty,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    return;
                }

                PopulateConfig(toLoad);
            }
            catch (Exception exc)
            {
                MessageBox.Show(ConfigResource.ConfigurationLoadFail, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                PopulateConfig(current);
                Console.WriteLine("Exception while loading High Speed Trend wizard configuration: " + exc.Message);
            }
        }

        /// <summary>
        /// Parses the format SaveToXmlFile writes. Elements are matched by name in any order;
        /// unknown ones are ignored and missing ones keep XmlConfig's defaults. Any load or parse
        /// error writes to the console and returns false with an empty config.
        /// </summary>
        internal static bool TryLoadFromXML(string fileName, out XmlConfig config)
        {
            config = new XmlConfig();
            XmlConfig retVal = new XmlConfig();

            XmlDocument doc = new XmlDocument();
            // A null resolver stops the document from fetching external resources, such as DTDs,
            // while it loads.
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
                foreach (XmlNode child in doc.DocumentElement.ChildNodes)
                {
                    switch (child.Name)
                    {
                        case s_FamilyCode:
                            retVal.FamilyCode = Int32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_ConfigCode:
                            retVal.ConfigCode = Int32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_ActiveMode:
                            retVal.ActiveMode = UInt16.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_PreTrigger:
                            retVal.PreTrigger = UInt32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_TicksPerSample:
                            retVal.TicksPerSample = UInt32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_ComparisonA:
                            retVal.ComparisonA = Int32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_ComparisonB:
                            retVal.ComparisonB = Int32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_ComparisonValue:
                            retVal.ComparisonValue = Int32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_Condition:
                            retVal.Condition = Byte.Parse(child.InnerText, CultureInfo.InvariantCulture);
                            break;
                        case s_PersistentTrigger:
                            retVal.PersistentTrigger = Boolean.Parse(child.InnerText);
                            break;
                        case s_TrendParameters:
                            ReadTrendParameters(retVal, child);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception while loading High Speed Trend wizard configuration: " + e.Message);
                return false;
            }
            config = retVal;
            return true;
        }

        /// <summary>
        /// Each InputParameter element adds one entry in file order, and PopulateConfig later maps
        /// the entries to buffers by position.
        /// </summary>
        private static void ReadInputParameter(XmlConfig config, XmlNode reader)
        {
            InputParameter component = new InputParameter();
            foreach (XmlNode child in reader.ChildNodes)
            {
                switch (child.Name)
                {
                    case s_ParameterID:
                        component.ParameterId = Int32.Parse(child.InnerText, CultureInfo.InvariantCulture);
                        break;
                    case s_SelectorType:
                        component.SelectorType = Byte.Parse(child.InnerText, CultureInfo.InvariantCulture);
                        break;
                }
            }
            config.InputParameters.Add(component);
        }

        private static void ReadTrendParameters(XmlConfig config, XmlNode reader)
        {
            foreach (XmlNode child in reader.ChildNodes)
            {
                switch (child.Name)
                {
                    case s_InputParameter:
                        ReadInputParameter(config, child);
                        break;
                }
            }
        }

        /// <summary>
        /// The writer and the reader share these element names, so changing one stops files saved
        /// under the old name from loading.
        /// </summary>
        const string s_TrendConfiguration = "TrendConfiguration";
        const string s_FamilyCode = "FamilyCode";
        const string s_ConfigCode = "ConfigCode";
        const string s_ActiveMode = "ActiveMode";
        const string s_PreTrigger = "PreTrigger";
        const string s_TicksPerSample = "TicksPerSample";
        const string s_ComparisonA = "ComparisonA";
        const string s_ComparisonB = "ComparisonB";
        const string s_ComparisonValue = "ComparisonValue";
        const string s_Condition = "Condition";
        const string s_PersistentTrigger = "PersistentTrigger";
        const string s_TrendParameters = "TrendParameters";
        const string s_InputParameter = "InputParameter";
        const string s_ParameterID = "ParameterID";
        const string s_SelectorType = "SelectorType";

        /// <summary>
        /// Takes a snapshot of m_currentConfig, the active mode, the persistent trigger box and
        /// every entry of m_bufferConfigs, including entries beyond the current mode's buffer count
        /// and unchecked rows. It needs an active mode, and the comparisons are stored as raw
        /// internal values.
        /// </summary>
        private XmlConfig GetCurrentConfig()
        {
            XmlConfig toSave = new XmlConfig();
            toSave.FamilyCode = m_hostFamilyCode;
            toSave.ConfigCode = m_hostConfigCode;
            toSave.ActiveMode = m_activeMode.ModeNumber;
            toSave.TicksPerSample = m_currentConfig.TicksPerSample;
            toSave.ComparisonA = m_currentConfig.ComparisonA.InternalValue;
            toSave.ComparisonB = m_currentConfig.ComparisonB.InternalValue;
            toSave.Condition = (byte)m_currentConfig.Condition;
            toSave.PersistentTrigger = PersistentTriggerCheckbox.Checked;
            toSave.ComparisonValue = m_currentConfig.ComparisonValue;
            toSave.PreTrigger = m_currentConfig.PreTriggerSamples;
            foreach (IndirectValue_3 param in m_bufferConfigs)
            {
                toSave.InputParameters.Add(new InputParameter(param.InternalValue, param.BitValueIsUsed));
            }

            return toSave;
        }

        /// <summary>
        /// Applies a loaded configuration to the page and to m_currentConfig. The mode goes first
        /// so the interval is converted in the new mode's units. A, the condition, B and the radios
        /// are set before one full cascade, and ComparisonValue is assigned after it because the
        /// cascade writes the constant value from the controls. The matching value control is then
        /// refreshed with updateValue true, the bit combos are filled from the value, and every
        /// grid row is checked and run through the change handler.
        /// </summary>
        private void PopulateConfig(XmlConfig config)
        {
            // An ActiveMode the combo does not have makes this assignment throw.
            // LoadConfigButton_Click catches that and restores the previous settings.
            trendModeComboBox.SelectedIndex = config.ActiveMode;
            UpdateTrendModeInfoForSelections();
            intervalUpDown.Value = m_activeMode.GetInterval(config.TicksPerSample);
            m_currentConfig.TicksPerSample = config.TicksPerSample;

            m_currentConfig.PreTriggerSamples = config.PreTrigger;
            preTriggerUpDown.Value = config.PreTrigger;

            m_currentConfig.ComparisonA = new IndirectValue_3(false, config.ComparisonA);
            paramASelector.SelectedParameter = m_currentConfig.ComparisonA.ParameterID;

            if (triggerConditionComboBox.Enabled)
            {
                triggerConditionComboBox.SelectedValue = (int)(byte)m_currentConfig.Condition;
            }

            m_currentConfig.ComparisonB = new IndirectValue_3(false, config.ComparisonB);
            paramBSelector.SelectedParameter = m_currentConfig.ComparisonB.ParameterID;
            m_currentConfig.Condition = (TrendTrigger)config.Condition;
            // A saved B of 0 means there is no B parameter, so the constant radio is chosen; any
            // other value selects the parameter radio.
            if (config.ComparisonB == 0)
            {
                triggerValRadioButton.Checked = true;
                parBRadioButton.Checked = false;
            }
            else
            {
                triggerValRadioButton.Checked = false;
                parBRadioButton.Checked = true;
            }

            UpdateForDataEntered(UpdateControls.fromA, false);

            m_currentConfig.ComparisonValue = config.ComparisonValue;

            m_bufferConfigs = new List<IndirectValue_3>();
            foreach (InputParameter param in config.InputParameters)
            {
                // SelectorType 1 restores the bit flag for the buffer, and the new list replaces
                // m_bufferConfigs as a whole.
                m_bufferConfigs.Add(new IndirectValue_3(param.SelectorType == 1, param.ParameterId));
            }

            // Only the first enabled value control is refreshed. updateValue true writes the
            // loaded ComparisonValue into A's cache so that control shows it.
            if (triggerComboBox.Enabled)
            {
                UpdateTriggerValue_Enum_Control(true, true);
            }
            else if (triggerValueParTextBox.Enabled)
            {
                UpdateTriggerValue_Number_Control(true, true);
            }
            else if (triggerBitDropDown.Enabled)
            {
                UpdateTriggerValue_Bit_Control(true, true);
            }
            else if (triggerIndirectHolder.Enabled)
            {
                UpdateTriggerValue_Indirect_Control(true, true);
            }
            else if (triggerParRefHolder.Enabled)
            {
                UpdateTriggerValue_ParRef_Control(true, true);
            }

            CachedParameter cp = GetParameter(m_currentConfig.ComparisonA.ParameterID);
            ComparisonType type;
            GetParamType(cp, out type);
            // For a two-bit condition, the loaded value is split back into the two bit combos.
            if (type == ComparisonType.Bit &&
                (triggerConditionComboBox.SelectedIndex != 0 && triggerConditionComboBox.SelectedIndex != 1))
            {
                CalculateCBValuesFromComparison();
            }

            // Each row is checked and the change handler is called directly, so the parameter
            // cell, the bit cell and the buffer error are rebuilt from the new m_bufferConfigs.
            for (int i = 0; i < m_activeMode.NumTrendBuffers; i++)
            {
                (trendBuffersGrid[0, i] as DataGridViewCheckBoxCell).Value = true;
                trendBuffersGrid_CellValueChanged(trendBuffersGrid, new DataGridViewCellEventArgs(0, i));
            }
            trendBuffersGrid.FirstDisplayedScrollingRowIndex = 0;
            if (PersistentTriggerCheckbox.Visible)
            {
                PersistentTriggerCheckbox.Checked = config.PersistentTrigger;
            }
        }

        /// <summary>
        /// Packs the two bit choices into ComparisonValue, but only while both bit combos are
        /// enabled; otherwise the value is left as it is. A's bit number goes in the low byte and
        /// B's is shifted into the next byte. Example: bit 3 for A and bit 5 for B give 0x0503,
        /// which is 1283. BitArray.Or changes the array it is called on, so bitset2 ends up holding
        /// both.
        /// </summary>
        private void CalculateComparisonValueFromBits()
        {
            if (this.BitComboBoxA.Enabled && this.BitComboBoxB.Enabled) 
            {
                // Convert to bit arrays
                System.Collections.BitArray bitset1 = new BitArray(new int[] { (int)this.BitComboBoxA.SelectedValue });
                System.Collections.BitArray bitset2 = new BitArray(new int[] { (int)this.BitComboBoxB.SelectedValue << 8 });
                // Pad output array to a word
                System.Collections.BitArray Output = new BitArray(new int[] { 0});

                Output = bitset1.Or(Output);
                Output = bitset2.Or(Output);

                // Convert back to a word
                int[] result = { 0 };
                                
                Output.CopyTo(result, 0);
                                
                m_currentConfig.ComparisonValue = result[0];
            }   
                
            
        }

        /// <summary>
        /// Reverses CalculateComparisonValueFromBits. On a little-endian machine, byte 0 of
        /// ComparisonValue selects A's bit and byte 1 selects B's, so 1283 selects bits 3 and 5.
        /// Each combo is set only while it is enabled.
        /// </summary>
        private void CalculateCBValuesFromComparison()
        {

            byte[] bytes = BitConverter.GetBytes(m_currentConfig.ComparisonValue);
            if (BitComboBoxA.Enabled)
            {
                BitComboBoxA.SelectedValue = (int)bytes[0];
            }

            if (BitComboBoxB.Enabled)
            {
                BitComboBoxB.SelectedValue = (int)bytes[1];
            }

        }
    
    
        #endregion
    }
}
