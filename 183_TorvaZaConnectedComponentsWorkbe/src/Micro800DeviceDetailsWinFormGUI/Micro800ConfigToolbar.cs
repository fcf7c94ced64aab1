/*
 * A user control that forms the header of a Micro800 device view: title labels, remote-mode radio
 * buttons, fault and mode status, a connect button and tool strips of actions. Data comes from
 * three presenters. UpdatePresenterInfo reads the starting values, binds presenter actions to
 * buttons and menu items, and points the label managers at presenter properties.
 * HandleValueChanged then applies one changed property at a time. User input goes back through
 * RemoteModeBtn_Click, which sends the chosen soft-switch value to the connection presenter and
 * re-reads it. The title strings and the nullable online flag are kept as fields whose setters
 * repaint the labels and the connect button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using SELDALOR.UI.Framework;
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using SELDALOR.Micro800.Globalization;
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsWinFormGUI
{
    public partial class Micro800ConfigToolbar : CCWUserControl
    {
        #region Declarations
        /// <summary>
        /// Created lazily by the Logger property on first read and shared by every instance of this
        /// control.
        /// </summary>
        private static CCWLogger logger;

        /// <summary>
        /// Stays null until first assigned, so the IsOnline setter can tell "never set" apart from
        /// false and repaint the connect button on its first call even when the value is false.
        /// </summary>
        private bool? isOnline;
        /// <summary>
        /// Backing stores for the two title properties; both feed UpdateTitle.
        /// </summary>
        private string productFamilyName;
        private string controllerUserName;
               
        #endregion

        /// <summary>
        /// Builds the logger on first access from the declaring type of this getter, which is
        /// Micro800ConfigToolbar, and returns the cached instance after that.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = CCWLogger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger;
            }
        }

        /// <summary>
        /// Replaces the designer's menu captions with localized resource strings; this has to run
        /// after InitializeComponent, which creates the menu items.
        /// </summary>
        public Micro800ConfigToolbar()
        {
            InitializeComponent();
            setPwdMenuItem.Text = PresentationAndUIRes.SecureMenu_SetPasswordCaption;
            changePwdMenuItem.Text = PresentationAndUIRes.SecureMenu_ChangePasswordCaption;
            clearPwdMenuItem.Text = PresentationAndUIRes.SecureMenu_ClearPasswordCaption;
            communicationAccessMenuItem.Text = PresentationAndUIRes.SecureMenu_CommunicationAccessCaption;

        }

        #region Presenters
        /// <summary>
        /// Each read calls GetPresenter again. UpdatePresenterInfo checks each presenter for null
        /// before using it.
        /// </summary>
        private ControllerPresenter ControllerPresenter
        {
            get { return GetPresenter<ControllerPresenter>(); }
        }

        private ConnectionPresenter ConnectionPresenter
        {
            get { return GetPresenter<ConnectionPresenter>(); }
        }

        private SettingsPresenter SettingsPresenter
        {
            get { return GetPresenter<SettingsPresenter>(); }
        }

        /// <summary>
        /// Setting either title property re-runs UpdateTitle. UpdatePresenterInfo sets both, so the
        /// title is redrawn twice and the second pass sees both new values.
        /// </summary>
        [Category("Appearance")]
        public string ProductFamilyName
        {
            get { return productFamilyName; }
            set
            {
                productFamilyName = value;
                UpdateTitle();
            }
        }

        [Category("Appearance")]
        public string ControllerUserName
        {
            get { return controllerUserName; }
            set
            {
                controllerUserName = value;
                UpdateTitle();
            }
        }

        /// <summary>
        /// Reads as false while never set. The setter repaints only on first assignment or on a
        /// real change. For example, from null, setting false shows the Connect caption and icon; a
        /// second false is skipped; then true switches to the Disconnect caption and icon.
        /// </summary>
        private bool IsOnline
        {
            get { return isOnline ?? false; }
            set
            {
                if ((isOnline == null) || (value != isOnline))
                {
                    isOnline = value;

                    connectDisconnectBtn.Text = IsOnline ? PresentationAndUIRes.Micro800ConfigToolbarBtnDisconnectCaption : PresentationAndUIRes.Micro800ConfigToolbarBtnConnectCaption;
                    connectDisconnectBtn.Image = IsOnline ? PresentationAndUIRes.IconDisconnect : PresentationAndUIRes.IconConnect;
                }

            }
        }
        #endregion

        #region GUI Event Handlers
        /// <summary>
        /// Shared by both radio buttons. The clicked button's Tag, filled in UpdatePresenterInfo
        /// with one soft-switch value, is sent to the connection presenter. The radio state is then
        /// re-synced from the presenter's current value, so the buttons show what the presenter now
        /// reports.
        /// </summary>
        private void RemoteModeBtn_Click(object sender, EventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            if ((btn != null) && (ConnectionPresenter != null))
            {
                IdentifiedValue newValue = btn.Tag as IdentifiedValue;

                ConnectionPresenter.ChangeValue(newValue, this);
                SelectRadioValue(remoteModeLayout, ConnectionPresenter.GetValue<ConnectionPresenter.SoftSwitch>(ConnectionPresenter.SoftSwitchProp,
                    ConnectionPresenter.SoftSwitch.SSW_INVALID));
            }
        }

        /// <summary>
        /// Wired to both this control and toolStripLayout; hovering over either sets the
        /// context-help keyword to the toolbar's topic.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            string topic = HelpTopicProvider.Instance.GetTopic("DeviceDetailsToolbar");
            CCWHelpContextProvider.Instance.SetKeyword(topic);
        }
        #endregion

        /// <summary>
        /// Appends the three presenter singletons this toolbar reads after whatever presenters the
        /// base class supplies.
        /// </summary>
        protected override IEnumerable<PresenterBase> GetPresenters()
        {
            List<PresenterBase> presenters = base.GetPresenters().ToList();
            presenters.Add(ControllerPresenter.Instance);
            presenters.Add(ConnectionPresenter.Instance);
            presenters.Add(SettingsPresenter.Instance);

            return presenters;
        }

        /// <summary>
        /// Initial sync from the presenters. The base runs first, then each presenter block runs
        /// only if that presenter is found. In the connection block, the radio Tags are set before
        /// SelectRadioValue reads them. UpdateBtnSize runs after all button texts are set, so it
        /// measures the final captions.
        /// </summary>
        protected override void UpdatePresenterInfo()
        {
            base.UpdatePresenterInfo();

            if (ControllerPresenter != null)
            {
                ProductFamilyName = ControllerPresenter.GetValue<string>(ControllerPresenter.ProductFamilyProp, string.Empty);
                ControllerUserName = ControllerPresenter.GetValue<string>(ControllerPresenter.UserDefinedNameProp, string.Empty);

                manualsTsBtn.Text = ControllerPresenter.ShowUserManualsAction.Name;
                ControllerPresenter.ShowUserManualsAction.BindTo(manualsTsBtn);
                manualsTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarUserManualsToolTip;
                helpTsBtn.Text = ControllerPresenter.ShowHelpAction.Name;
                ControllerPresenter.ShowHelpAction.BindTo(helpTsBtn);
                helpTsBtn.ToolTipText = PresentationAndUIRes.PresentationAndUIHelpCaption;
                // The Monitor Axis button is visible only when the controller presenter reports it
                // should be.
                monitorTsBtn.Visible = ControllerPresenter.IsAxisMonitorButtonVisibleProp.GetCurrValue();
            }

            if (SettingsPresenter != null)
            {
                UpdateGradient(SettingsPresenter.GradientProp.GetCurrValue());
            }

            if (ConnectionPresenter != null)
            {
                majorFaultMgr.PropDesc = ConnectionPresenter.MajorFaultStatusProp;
                controllerModeMgr.PropDesc = ConnectionPresenter.ControllerModeProp;
                onlineStateMgr.PropDesc = ConnectionPresenter.IsOnlineProp;
                // The label managers get their source properties here. This first IsOnline
                // assignment always repaints the connect button because the flag starts out null.
                IsOnline = ConnectionPresenter.GetValue<bool>(ConnectionPresenter.IsOnlineProp, false);

                remoteModeLbl.Text = string.Format("{0}:", ConnectionPresenter.SoftSwitchProp.Text);
                // ValueRange must hold at least two entries: index 0 feeds the first radio button
                // and index 1 the second.
                var values = ConnectionPresenter.SoftSwitchProp.ValueRange;
                remoteModeBtn0.Tag = values[0];
                remoteModeBtn0.Text = values[0].StringRepresentation;
                remoteModeBtn1.Tag = values[1];
                remoteModeBtn1.Text = values[1].StringRepresentation;
                SelectRadioValue(remoteModeLayout,
                    ConnectionPresenter.GetValue<ConnectionPresenter.SoftSwitch>(ConnectionPresenter.SoftSwitchProp,
                    ConnectionPresenter.SoftSwitch.SSW_INVALID));

                // Widens or collapses a spacer column in toolStripLayout depending on whether the
                // current user-action text is empty.
                UpdateUserActionSpacing(ConnectionPresenter.GetValue(ConnectionPresenter.UserActionProp).StringRepresentation);

                ConnectionPresenter.ToggleOnlineAction.BindTo(connectDisconnectBtn);
                downloadTsBtn.Text = ConnectionPresenter.DownloadAction.Name;
                ConnectionPresenter.DownloadAction.BindTo(downloadTsBtn);
                downloadTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarDownloadBtnToolTip;
                uploadTsBtn.Text = ConnectionPresenter.UploadAction.Name;
                ConnectionPresenter.UploadAction.BindTo(uploadTsBtn);
                uploadTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarUploadBtnToolTip;
                diagnosticsTsBtn.Text = ConnectionPresenter.DiagnosesAction.Name;
                ConnectionPresenter.DiagnosesAction.BindTo(diagnosticsTsBtn);
                diagnosticsTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarDiagnoseBtnToolTip;
                UpdateDiagnoseItems();
                secureTsBtn.Text = ConnectionPresenter.SecureAction.Name;
                ConnectionPresenter.SecureAction.BindTo(secureTsBtn);
                secureTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarSecureBtnToolTip;
                
                ConnectionPresenter.SetPasswordAction.BindTo(setPwdMenuItem);
                ConnectionPresenter.ChangePasswordAction.BindTo(changePwdMenuItem);
                ConnectionPresenter.ClearPasswordAction.BindTo(clearPwdMenuItem);
                ConnectionPresenter.CommunicationAccessAction.BindTo(communicationAccessMenuItem);

                monitorTsBtn.Text = ConnectionPresenter.AxisMonitorAction.Name;
                ConnectionPresenter.AxisMonitorAction.BindTo(monitorTsBtn);
                monitorTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarAxisMonitorBtnToolTip;
                
                variablesTsBtn.Text = ConnectionPresenter.ShowVariablesAction.Name;
                ConnectionPresenter.ShowVariablesAction.BindTo(variablesTsBtn);
                variablesTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarVariablesBtnToolTip;
                programTsBtn.Text = ConnectionPresenter.ProgramAction.Name;
                ConnectionPresenter.ProgramAction.BindTo(programTsBtn);
                programTsBtn.ToolTipText = PresentationAndUIRes.Micro800ConfigToolbarProgramBtnToolTip;

                UpdateBtnSize();
                UpdateMajorFaultColor(ConnectionPresenter.GetValue(ConnectionPresenter.MajorFaultStatusProp));
            }
        }

        /// <summary>
        /// Matches the changed property by reference against known descriptors in an else-if chain,
        /// so at most one branch runs. Unknown properties fall through, and the base handler is
        /// called in every case.
        /// </summary>
        protected override void HandleValueChanged(PresenterBase presenter, ValueChangedEventArgs e)
        {
            if (e.NewValue.PropDesc == ControllerPresenter.UserDefinedNameProp)
            {
                ControllerUserName = ControllerPresenter.GetValue<string>(ControllerPresenter.UserDefinedNameProp, string.Empty);
            }
            else if (e.NewValue.PropDesc == ConnectionPresenter.IsOnlineProp)
            {
                // A change in online state refreshes the mode and fault managers, then recolors
                // the fault label from the manager's refreshed value.
                IsOnline = (bool)e.NewValue.Value;
                controllerModeMgr.UpdateValue();
                majorFaultMgr.UpdateValue();
                UpdateMajorFaultColor(majorFaultMgr.Value);
            }
            else if (e.NewValue.PropDesc == ConnectionPresenter.SoftSwitchProp)
            {
                SelectRadioValue(remoteModeLayout, (ConnectionPresenter.SoftSwitch)e.NewValue.Value);
            }
            else if (e.NewValue.PropDesc == ConnectionPresenter.MajorFaultStatusProp)
            {
                UpdateMajorFaultColor(e.NewValue);
            }
            else if (e.NewValue.PropDesc == SettingsPresenter.GradientProp)
            {
                UpdateGradient(e.NewValue.Value as CCWGradient);
            }
            else if (e.NewValue.PropDesc == ConnectionPresenter.ConfigTargetProp)
            {
                ConnectionPresenter.ConfigTarget configTarget = (ConnectionPresenter.ConfigTarget)e.NewValue.Value;
                // The remote-mode, status and connect groups are hidden together only when the
                // target is NO_VALID_DEVICE; any other target shows all three.
                remoteModeLayout.Visible = statusPnl.Visible = connectDisconnectLayout.Visible = (configTarget != ConnectionPresenter.ConfigTarget.NO_VALID_DEVICE);
            }
            else if (e.NewValue.PropDesc == ConnectionPresenter.UserActionProp)
            {
                UpdateUserActionSpacing(e.NewValue.StringRepresentation);
            }

            base.HandleValueChanged(presenter, e);
        }

        /// <summary>
        /// An empty family name leaves controllerLbl as it was, which is the designer text until a
        /// name is first set. titleLbl shows the user name, or falls back to the family name. For
        /// example, family "X" with an empty user name puts "X" on both labels.
        /// </summary>
        private void UpdateTitle()
        {
            if (!string.IsNullOrEmpty(ProductFamilyName))
            {
                controllerLbl.Text = ProductFamilyName;
            }

            if (!string.IsNullOrEmpty(ControllerUserName))
            {
                titleLbl.Text = ControllerUserName;
            }
            else
            {
                titleLbl.Text = ProductFamilyName;
            }
        }

        /// <summary>
        /// Sets a minimum width of 60 on eight toolbar buttons; monitorTsBtn is not among them.
        /// AutoSize is turned off before resizing so the fixed width holds. For example, a button
        /// measuring 49 becomes 60 wide with its height kept, while one at 65 keeps auto-sizing.
        /// </summary>
        private void UpdateBtnSize()
        {
            if (downloadTsBtn.Size.Width  < 60)
            {
                downloadTsBtn.AutoSize = false;
                downloadTsBtn.Size = new System.Drawing.Size(60, downloadTsBtn.Size.Height);
            }

            if (uploadTsBtn.Size.Width < 60)
            {
                uploadTsBtn.AutoSize = false;
                uploadTsBtn.Size = new System.Drawing.Size(60, uploadTsBtn.Size.Height);
            }

            if (diagnosticsTsBtn.Size.Width < 60)
            {
                diagnosticsTsBtn.AutoSize = false;
                diagnosticsTsBtn.Size = new System.Drawing.Size(60, diagnosticsTsBtn.Size.Height);
            }

            if (secureTsBtn.Size.Width < 60)
            {
                secureTsBtn.AutoSize = false;
                secureTsBtn.Size = new System.Drawing.Size(60, secureTsBtn.Size.Height);
            }
            
            if (manualsTsBtn.Size.Width < 60)
            {
                manualsTsBtn.AutoSize = false;
                manualsTsBtn.Size = new System.Drawing.Size(60, manualsTsBtn.Size.Height);
            }

            if (helpTsBtn.Size.Width < 60)
            {
                helpTsBtn.AutoSize = false;
                helpTsBtn .Size = new System.Drawing.Size(60, helpTsBtn.Size.Height);
            }

            if (programTsBtn.Size.Width < 60)
            {
                programTsBtn.AutoSize = false;
                programTsBtn.Size = new System.Drawing.Size(60, programTsBtn.Size.Height);
            }

            if (variablesTsBtn.Size.Width < 60)
            {
                variablesTsBtn.AutoSize = false;
                variablesTsBtn.Size = new System.Drawing.Size(60, variablesTsBtn.Size.Height);
            }
        }

        /// <summary>
        /// One renderer built from the gradient is shared by all three tool strips, and the layout
        /// behind them takes the gradient's begin color.
        /// </summary>
        private void UpdateGradient(CCWGradient gradient)
        {
            toolStripLayout.BackColor = gradient.ToolStripContentPanelGradientBegin;
            actionsTs.Renderer = windowsTs.Renderer = helpTs.Renderer = new ToolStripProfessionalRenderer(gradient);
        }

        /// <summary>
        /// The label gets a red background and bold text only when the value is MAJOR_FAULT. A null
        /// value or any other state gives a transparent background and regular text. Each call
        /// builds a new Font from the current one.
        /// </summary>
        private void UpdateMajorFaultColor(IdentifiedValue faultStateValue)
        {
            if (faultStateValue != null && (ConnectionPresenter.MajorFaultState)faultStateValue.Value == ConnectionPresenter.MajorFaultState.MAJOR_FAULT)
            {
                majorFaultValueLbl.BackColor = System.Drawing.Color.Red;
                majorFaultValueLbl.Font =
                    new System.Drawing.Font(majorFaultValueLbl.Font, System.Drawing.FontStyle.Bold);
            }
            else
            {
                majorFaultValueLbl.BackColor = System.Drawing.Color.Transparent;
                majorFaultValueLbl.Font =
                    new System.Drawing.Font(majorFaultValueLbl.Font, System.Drawing.FontStyle.Regular);
            }
        }

        /// <summary>
        /// Column 4 is a percent column, 33.33 in the designer. Setting 0 collapses it and 33
        /// restores roughly its share among the three percent columns.
        /// </summary>
        private void UpdateUserActionSpacing(string userAction)
        {
            toolStripLayout.ColumnStyles[4].Width = String.IsNullOrEmpty(userAction) ? 0 : 33;
        }

        /// <summary>
        /// Enables the container according to the soft switch. For a valid value, it checks the
        /// first radio button whose tagged value has the same IsRun result, so the Tags must
        /// already hold IdentifiedValue soft-switch entries. SSW_INVALID clears every radio button.
        /// OfType skips non-radio children such as remoteModeLbl.
        /// </summary>
        private void SelectRadioValue(Control container, ConnectionPresenter.SoftSwitch value)
        {
            IEnumerable<RadioButton> radioBtns = container.Controls.Cast<Control>().OfType<RadioButton>();

            container.Enabled = value.IsEnabled();

            if (value != ConnectionPresenter.SoftSwitch.SSW_INVALID)
            {
                radioBtns.FirstOrDefault((btn) => ((ConnectionPresenter.SoftSwitch)((IdentifiedValue)btn.Tag).Value).IsRun() ==
                    value.IsRun()).Checked = true;
            }
            else
            {
                foreach (RadioButton btn in radioBtns)
                {
                    btn.Checked = false;
                }
            }
        }

        private void UpdateDiagnoseItems()
        {
            UpdateDiagnoseMenuItem();
        }

        /// <summary>
        /// Captions come from resources. The network diagnostics item and the separator above it
        /// are shown only when the controller presenter reports communication support.
        /// </summary>
        private void UpdateDiagnoseMenuItem()
        {
            controllerDiagnosticToolStripMenuItem.Text = PresentationAndUIRes.Micro800ToolBarMenuControllerItemCaption;
            ConnectionPresenter.ControllerDiagnoseAction.BindTo(controllerDiagnosticToolStripMenuItem);

            faultDiagnosticToolStripMenuItem.Text = PresentationAndUIRes.Micro800ToolBarMenuFaultsItemCaption;
            ConnectionPresenter.FaultDiagnoseAction.BindTo(faultDiagnosticToolStripMenuItem);

            networkDiagnosticsToolStripMenuItem.Text = PresentationAndUIRes.Micro800ToolBarMenuDiagnoseItemCaption;
            networkDiagnosticsToolStripMenuItem.Visible = ControllerPresenter.IsCommunicationSupportedProp.GetCurrValue();
            ConnectionPresenter.NetworkDiagnoseAction.BindTo(networkDiagnosticsToolStripMenuItem);

            toolStripSeparator1.Visible = ControllerPresenter.IsCommunicationSupportedProp.GetCurrValue();
            ConnectionPresenter.NetworkDiagnoseAction.BindTo(toolStripSeparator1); 
        }

        /// <summary>
        /// Wired to secureTsBtn.DropDownClosed in the designer; it calls Close on the secure menu
        /// strip.
        /// </summary>
        private void secureContextMenuStrip_Closed(object sender, EventArgs e)
        {
            secureContextMenuStrip.Close();
        }
    }

}
