/*
 * Builds a wizard page that edits drive parameters on one port. It has combo boxes for parameters
 * 128, 141, 143 and 144, three IP-address controls whose first parameters are 129, 133 and 137,
 * and a bit control and a text box for parameters 145 and 146. InitializeComponent lays the
 * controls out bound to port 0, and the constructor then rebinds each one to the parent form's
 * port. When the page loads outside the designer, it sets parameter tooltips, initializes three of
 * the combos and shows or hides two panels based on their selections. Later selection changes
 * re-run the same toggles through handlers that the property setters attach.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF525StartupWizard
{
    /// <summary>
    /// Each editing control carries its own parameter binding. In the code shown, the page keeps
    /// only the port wiring, the tooltips and the rules for showing or hiding the IP panel and the
    /// fault-configuration panel.
    /// </summary>
    [Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class PF525_EtherNetIP_Page : WizardPage
    {

        // UserControl overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The try/finally makes base.Dispose run even if releasing the component container
            // throws.
            try
            {
                // Owned components are released only on explicit disposal. When disposing is
                // false, managed objects are left alone.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// The parent must be a RADrvAPIForm. Otherwise the cast below throws InvalidCastException
        /// before any control is rebound.
        /// </summary>
        public PF525_EtherNetIP_Page(TreeWizardForm parent) : base()
        {
            // This must run first. It creates the controls that the following lines write to, and
            // it sets the port 0 bindings that those lines overwrite.
            InitializeComponent();
            portNumber = ((RADrvAPIForm)parent).PortNumber;
            // The combos and text boxes just take the new port. The parameter numbers set by the
            // designer stay as they are.
            cmbBootP.PortNumber = portNumber;
            cmbENRateCfg.PortNumber = portNumber;
            cmbENCommFltActn.PortNumber = portNumber;
            cmbEnIdleFltActn.PortNumber = portNumber;
            txtENFltCfgLogic.PortNumber = portNumber;
            txtENFltCfgRef.PortNumber = portNumber;
            // The IP controls are rebound by building a new ParameterID that keeps the designer's
            // number and swaps in the port. For example, port 2 turns ParameterID(0, 129,
            // RealParameter) into ParameterID(2, 129, RealParameter).
            ParameterIPControl1.FirstParameterID = new ParameterID(portNumber, ParameterIPControl1.FirstParameterID.Number, ParameterType.RealParameter);
            ParameterIPControl2.FirstParameterID = new ParameterID(portNumber, ParameterIPControl2.FirstParameterID.Number, ParameterType.RealParameter);
            ParameterIPControl3.FirstParameterID = new ParameterID(portNumber, ParameterIPControl3.FirstParameterID.Number, ParameterType.RealParameter);
        }

        /// <summary>
        /// This container is disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Backing fields for the internal virtual properties below. The attribute names the
        /// property through which each field is reached. Controls whose setters attach event
        /// handlers must be assigned through the property, or the handler is never attached.
        /// </summary>
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblBootP")]
        private Label _lblBootP;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblENRateCfg")]
        private Label _lblENRateCfg;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblENCommFltActn")]
        private Label _lblENCommFltActn;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblEnIdleFltActn")]
        private Label _lblEnIdleFltActn;
        [System.Runtime.CompilerServices.AccessedThroughProperty("cmbBootP")]
        private ParameterComboBox _cmbBootP;
        [System.Runtime.CompilerServices.AccessedThroughProperty("cmbENRateCfg")]
        private ParameterComboBox _cmbENRateCfg;
        [System.Runtime.CompilerServices.AccessedThroughProperty("cmbENCommFltActn")]
        private ParameterComboBox _cmbENCommFltActn;
        [System.Runtime.CompilerServices.AccessedThroughProperty("cmbEnIdleFltActn")]
        private ParameterComboBox _cmbEnIdleFltActn;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label1")]
        private Label _Label1;
        [System.Runtime.CompilerServices.AccessedThroughProperty("pnlCombos")]
        private Panel _pnlCombos;
        [System.Runtime.CompilerServices.AccessedThroughProperty("pnlIPs")]
        private Panel _pnlIPs;
        [System.Runtime.CompilerServices.AccessedThroughProperty("Label12")]
        private Label _Label12;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblSubnetMask")]
        private Label _lblSubnetMask;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblIPAddress")]
        private Label _lblIPAddress;
        [System.Runtime.CompilerServices.AccessedThroughProperty("pnlENFltCfg")]
        private Panel _pnlENFltCfg;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblENFltCfgLogic")]
        private Label _lblENFltCfgLogic;
        [System.Runtime.CompilerServices.AccessedThroughProperty("txtENFltCfgRef")]
        private ParameterTextBox _txtENFltCfgRef;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblENFltCfgRef")]
        private Label _lblENFltCfgRef;
        [System.Runtime.CompilerServices.AccessedThroughProperty("ParameterIPControl1")]
        private ParameterIPControl _ParameterIPControl1;
        [System.Runtime.CompilerServices.AccessedThroughProperty("ParameterIPControl2")]
        private ParameterIPControl _ParameterIPControl2;
        [System.Runtime.CompilerServices.AccessedThroughProperty("ParameterIPControl3")]
        private ParameterIPControl _ParameterIPControl3;
        [System.Runtime.CompilerServices.AccessedThroughProperty("txtENFltCfgLogic")]
        private ParameterBit _txtENFltCfgLogic;

        /// <summary>
        /// Creates every control, applies the localized layout and text from the resource manager,
        /// and nests the controls into three panels plus a heading label. cmbBootP,
        /// cmbENCommFltActn and cmbEnIdleFltActn are assigned through their properties so their
        /// SelectedIndexChanged handlers attach at creation. The other controls go straight to
        /// their fields. Combos start with SelectedEnum -1 and port 0. Layout is suspended while
        /// the controls are configured and resumed at the end, so each container lays out once
        /// rather than after every addition.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_EtherNetIP_Page));
            _lblBootP = new Label();
            _lblENRateCfg = new Label();
            _lblENCommFltActn = new Label();
            _lblEnIdleFltActn = new Label();
            cmbBootP = new ParameterComboBox();
            _cmbENRateCfg = new ParameterComboBox();
            cmbENCommFltActn = new ParameterComboBox();
            cmbEnIdleFltActn = new ParameterComboBox();
            _Label1 = new Label();
            _pnlCombos = new Panel();
            _pnlIPs = new Panel();
            _ParameterIPControl3 = new ParameterIPControl();
            _Label12 = new Label();
            _ParameterIPControl2 = new ParameterIPControl();
            _lblSubnetMask = new Label();
            _ParameterIPControl1 = new ParameterIPControl();
            _lblIPAddress = new Label();
            _pnlENFltCfg = new Panel();
            _txtENFltCfgLogic = new ParameterBit();
            _txtENFltCfgRef = new ParameterTextBox();
            _lblENFltCfgRef = new Label();
            _lblENFltCfgLogic = new Label();
            _pnlCombos.SuspendLayout();
            _pnlIPs.SuspendLayout();
            _pnlENFltCfg.SuspendLayout();
            SuspendLayout();
            // 
            // lblBootP
            // 
            resources.ApplyResources(_lblBootP, "lblBootP");
            _lblBootP.Name = "lblBootP";
            // 
            // lblENRateCfg
            // 
            resources.ApplyResources(_lblENRateCfg, "lblENRateCfg");
            _lblENRateCfg.Name = "lblENRateCfg";
            // 
            // lblENCommFltActn
            // 
            resources.ApplyResources(_lblENCommFltActn, "lblENCommFltActn");
            _lblENCommFltActn.Name = "lblENCommFltActn";
            // 
            // lblEnIdleFltActn
            // 
            resources.ApplyResources(_lblEnIdleFltActn, "lblEnIdleFltActn");
            _lblEnIdleFltActn.Name = "lblEnIdleFltActn";
            // 
            // cmbBootP
            // 
            _cmbBootP.AllowReserved = false;
            _cmbBootP.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbBootP.FormattingEnabled = true;
            _cmbBootP.HideReserved = true;
            _cmbBootP.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_cmbBootP, "cmbBootP");
            _cmbBootP.Name = "cmbBootP";
            _cmbBootP.ParameterID = new ZenmeTro.ParameterID(0, 128, ZenmeTro.ParameterType.RealParameter);
            _cmbBootP.ParameterNumber = 128;
            _cmbBootP.PortNumber = 0;
            _cmbBootP.SelectedEnum = -1;
            // 
            // cmbENRateCfg
            // 
            _cmbENRateCfg.AllowReserved = false;
            _cmbENRateCfg.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbENRateCfg.FormattingEnabled = true;
            _cmbENRateCfg.HideReserved = true;
            _cmbENRateCfg.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_cmbENRateCfg, "cmbENRateCfg");
            _cmbENRateCfg.Name = "cmbENRateCfg";
            _cmbENRateCfg.ParameterID = new ZenmeTro.ParameterID(0, 141, ZenmeTro.ParameterType.RealParameter);
            _cmbENRateCfg.ParameterNumber = 141;
            _cmbENRateCfg.PortNumber = 0;
            _cmbENRateCfg.SelectedEnum = -1;
            // 
            // cmbENCommFltActn
            // 
            _cmbENCommFltActn.AllowReserved = false;
            _cmbENCommFltActn.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbENCommFltActn.FormattingEnabled = true;
            _cmbENCommFltActn.HideReserved = true;
            _cmbENCommFltActn.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_cmbENCommFltActn, "cmbENCommFltActn");
            _cmbENCommFltActn.Name = "cmbENCommFltActn";
            _cmbENCommFltActn.ParameterID = new ZenmeTro.ParameterID(0, 143, ZenmeTro.ParameterType.RealParameter);
            _cmbENCommFltActn.ParameterNumber = 143;
            _cmbENCommFltActn.PortNumber = 0;
            _cmbENCommFltActn.SelectedEnum = -1;
            // 
            // cmbEnIdleFltActn
            // 
            _cmbEnIdleFltActn.AllowReserved = false;
            _cmbEnIdleFltActn.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbEnIdleFltActn.FormattingEnabled = true;
            _cmbEnIdleFltActn.HideReserved = true;
            _cmbEnIdleFltActn.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_cmbEnIdleFltActn, "cmbEnIdleFltActn");
            _cmbEnIdleFltActn.Name = "cmbEnIdleFltActn";
            _cmbEnIdleFltActn.ParameterID = new ZenmeTro.ParameterID(0, 144, ZenmeTro.ParameterType.RealParameter);
            _cmbEnIdleFltActn.ParameterNumber = 144;
            _cmbEnIdleFltActn.PortNumber = 0;
            _cmbEnIdleFltActn.SelectedEnum = -1;
            // 
            // Label1
            // 
            resources.ApplyResources(_Label1, "Label1");
            _Label1.Name = "Label1";
            // 
            // pnlCombos
            // 
            _pnlCombos.Controls.Add(_lblBootP);
            _pnlCombos.Controls.Add(_lblENRateCfg);
            _pnlCombos.Controls.Add(_cmbEnIdleFltActn);
            _pnlCombos.Controls.Add(_cmbENCommFltActn);
            _pnlCombos.Controls.Add(_lblENCommFltActn);
            _pnlCombos.Controls.Add(_lblEnIdleFltActn);
            _pnlCombos.Controls.Add(_cmbENRateCfg);
            _pnlCombos.Controls.Add(_cmbBootP);
            resources.ApplyResources(_pnlCombos, "pnlCombos");
            _pnlCombos.Name = "pnlCombos";
            // 
            // pnlIPs
            // 
            _pnlIPs.Controls.Add(_ParameterIPControl3);
            _pnlIPs.Controls.Add(_Label12);
            _pnlIPs.Controls.Add(_ParameterIPControl2);
            _pnlIPs.Controls.Add(_lblSubnetMask);
            _pnlIPs.Controls.Add(_ParameterIPControl1);
            _pnlIPs.Controls.Add(_lblIPAddress);
            resources.ApplyResources(_pnlIPs, "pnlIPs");
            _pnlIPs.Name = "pnlIPs";
            // 
            // ParameterIPControl3
            // 
            _ParameterIPControl3.BackColor = SystemColors.Window;
            _ParameterIPControl3.BorderStyle = BorderStyle.Fixed3D;
            _ParameterIPControl3.FirstParameterID = new ZenmeTro.ParameterID(0, 137, ZenmeTro.ParameterType.RealParameter);
            _ParameterIPControl3.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_ParameterIPControl3, "ParameterIPControl3");
            _ParameterIPControl3.Name = "ParameterIPControl3";
            _ParameterIPControl3.ReadOnly = false;
            // 
            // Label12
            // 
            resources.ApplyResources(_Label12, "Label12");
            _Label12.Name = "Label12";
            // 
            // ParameterIPControl2
            // 
            _ParameterIPControl2.BackColor = SystemColors.Window;
            _ParameterIPControl2.BorderStyle = BorderStyle.Fixed3D;
            _ParameterIPControl2.FirstParameterID = new ZenmeTro.ParameterID(0, 133, ZenmeTro.ParameterType.RealParameter);
            _ParameterIPControl2.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_ParameterIPControl2, "ParameterIPControl2");
            _ParameterIPControl2.Name = "ParameterIPControl2";
            _ParameterIPControl2.ReadOnly = false;
            // 
            // lblSubnetMask
            // 
            resources.ApplyResources(_lblSubnetMask, "lblSubnetMask");
            _lblSubnetMask.Name = "lblSubnetMask";
            // 
            // ParameterIPControl1
            // 
            _ParameterIPControl1.BackColor = SystemColors.Window;
            _ParameterIPControl1.BorderStyle = BorderStyle.Fixed3D;
            _ParameterIPControl1.FirstParameterID = new ZenmeTro.ParameterID(0, 129, ZenmeTro.ParameterType.RealParameter);
            _ParameterIPControl1.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_ParameterIPControl1, "ParameterIPControl1");
            _ParameterIPControl1.Name = "ParameterIPControl1";
            _ParameterIPControl1.ReadOnly = false;
            // 
            // lblIPAddress
            // 
            resources.ApplyResources(_lblIPAddress, "lblIPAddress");
            _lblIPAddress.Name = "lblIPAddress";
            // 
            // pnlENFltCfg
            // 
            _pnlENFltCfg.Controls.Add(_txtENFltCfgLogic);
            _pnlENFltCfg.Controls.Add(_txtENFltCfgRef);
            _pnlENFltCfg.Controls.Add(_lblENFltCfgRef);
            _pnlENFltCfg.Controls.Add(_lblENFltCfgLogic);
            resources.ApplyResources(_pnlENFltCfg, "pnlENFltCfg");
            _pnlENFltCfg.Name = "pnlENFltCfg";
            // 
            // txtENFltCfgLogic
            // 
            _txtENFltCfgLogic.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_txtENFltCfgLogic, "txtENFltCfgLogic");
            _txtENFltCfgLogic.Name = "txtENFltCfgLogic";
            _txtENFltCfgLogic.OverrideParameterBounds = false;
            _txtENFltCfgLogic.ParameterID = new ZenmeTro.ParameterID(0, 145, ZenmeTro.ParameterType.RealParameter);
            _txtENFltCfgLogic.ParameterNumber = 145;
            _txtENFltCfgLogic.PortNumber = 0;
            _txtENFltCfgLogic.UserEngMaxValue = "0";
            _txtENFltCfgLogic.UserEngMinValue = "0";
            _txtENFltCfgLogic.UserInternalMaxValue = 0;
            _txtENFltCfgLogic.UserInternalMinValue = 0;
            // 
            // txtENFltCfgRef
            // 
            _txtENFltCfgRef.KeepFocusWhenInvalid = false;
            resources.ApplyResources(_txtENFltCfgRef, "txtENFltCfgRef");
            _txtENFltCfgRef.Name = "txtENFltCfgRef";
            _txtENFltCfgRef.OverrideParameterBounds = false;
            _txtENFltCfgRef.ParameterID = new ZenmeTro.ParameterID(0, 146, ZenmeTro.ParameterType.RealParameter);
            _txtENFltCfgRef.ParameterNumber = 146;
            _txtENFltCfgRef.PortNumber = 0;
            _txtENFltCfgRef.UserEngMaxValue = "0";
            _txtENFltCfgRef.UserEngMinValue = "0";
            _txtENFltCfgRef.UserInternalMaxValue = 0;
            _txtENFltCfgRef.UserInternalMinValue = 0;
            // 
            // lblENFltCfgRef
            // 
            resources.ApplyResources(_lblENFltCfgRef, "lblENFltCfgRef");
            _lblENFltCfgRef.Name = "lblENFltCfgRef";
            // 
            // lblENFltCfgLogic
            // 
            resources.ApplyResources(_lblENFltCfgLogic, "lblENFltCfgLogic");
            _lblENFltCfgLogic.Name = "lblENFltCfgLogic";
            // 
            // PF525_EtherNetIP_Page
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_pnlENFltCfg);
            Controls.Add(_pnlIPs);
            Controls.Add(_pnlCombos);
            Controls.Add(_Label1);
            Name = "PF525_EtherNetIP_Page";
            _pnlCombos.ResumeLayout(false);
            _pnlIPs.ResumeLayout(false);
            _pnlENFltCfg.ResumeLayout(false);
            _pnlENFltCfg.PerformLayout();
            ResumeLayout(false);

        }
        internal virtual Label lblBootP
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblBootP;
            }

            // The Synchronized option makes the setter lock on the page instance, so two setter
            // calls on the same page never interleave.
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblBootP = value;
            }
        }
        internal virtual Label lblENRateCfg
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblENRateCfg;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblENRateCfg = value;
            }
        }
        internal virtual Label lblENCommFltActn
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblENCommFltActn;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblENCommFltActn = value;
            }
        }
        internal virtual Label lblEnIdleFltActn
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblEnIdleFltActn;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblEnIdleFltActn = value;
            }
        }

        internal virtual ParameterComboBox cmbBootP
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmbBootP;
            }

            // Swapping the combo moves the handler. It is removed from the old instance before the
            // field changes and added to the new one, so the old control stops toggling the IP
            // panel.
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                // The delegate is built once so the same instance is used for both removal and
                // addition. Removing it from a combo that never had it has no effect.
                EventHandler EventHandler = cmbBootP_SelectedIndexChanged;
                // A null old value, as on the first assignment from InitializeComponent, skips
                // removal. A null new value leaves nothing wired.
                if (_cmbBootP != null)
                {
                    _cmbBootP.SelectedIndexChanged -= EventHandler;
                }
                _cmbBootP = value;
                if (_cmbBootP != null)
                {
                    _cmbBootP.SelectedIndexChanged += EventHandler;
                }
            }
        }
        internal virtual ParameterComboBox cmbENRateCfg
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmbENRateCfg;
            }

            // This combo gets no handler, so changing its selection never shows or hides a panel.
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmbENRateCfg = value;
            }
        }
        internal virtual ParameterComboBox cmbENCommFltActn
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmbENCommFltActn;
            }

            // Both fault-action combos share one handler. A change to either one re-evaluates the
            // fault-configuration panel using both selections.
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler EventHandler = cmbENCommFltxxx_SelectedIndexChanged;
                if (_cmbENCommFltActn != null)
                {
                    _cmbENCommFltActn.SelectedIndexChanged -= EventHandler;
                }
                _cmbENCommFltActn = value;
                if (_cmbENCommFltActn != null)
                {
                    _cmbENCommFltActn.SelectedIndexChanged += EventHandler;
                }
            }
        }
        internal virtual ParameterComboBox cmbEnIdleFltActn
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _cmbEnIdleFltActn;
            }

            // Same handler swap as cmbENCommFltActn. It keeps the idle combo's selection feeding
            // toggleFltCfg.
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler EventHandler = cmbENCommFltxxx_SelectedIndexChanged;
                if (_cmbEnIdleFltActn != null)
                {
                    _cmbEnIdleFltActn.SelectedIndexChanged -= EventHandler;
                }
                _cmbEnIdleFltActn = value;
                if (_cmbEnIdleFltActn != null)
                {
                    _cmbEnIdleFltActn.SelectedIndexChanged += EventHandler;
                }
            }
        }
        internal virtual Label Label1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }
        internal virtual Panel pnlCombos
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pnlCombos;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlCombos = value;
            }
        }
        internal virtual Panel pnlIPs
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pnlIPs;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlIPs = value;
            }
        }
        internal virtual Label Label12
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label12;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label12 = value;
            }
        }
        internal virtual Label lblSubnetMask
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblSubnetMask;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblSubnetMask = value;
            }
        }
        internal virtual Label lblIPAddress
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblIPAddress;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblIPAddress = value;
            }
        }
        internal virtual Panel pnlENFltCfg
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _pnlENFltCfg;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlENFltCfg = value;
            }
        }
        internal virtual Label lblENFltCfgLogic
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblENFltCfgLogic;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblENFltCfgLogic = value;
            }
        }
        internal virtual ParameterTextBox txtENFltCfgRef
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txtENFltCfgRef;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtENFltCfgRef = value;
            }
        }
        internal virtual Label lblENFltCfgRef
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblENFltCfgRef;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblENFltCfgRef = value;
            }
        }
        internal virtual ParameterIPControl ParameterIPControl1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ParameterIPControl1;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ParameterIPControl1 = value;
            }
        }
        internal virtual ParameterIPControl ParameterIPControl2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ParameterIPControl2;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ParameterIPControl2 = value;
            }
        }
        internal virtual ParameterIPControl ParameterIPControl3
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ParameterIPControl3;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ParameterIPControl3 = value;
            }
        }
        internal virtual ParameterBit txtENFltCfgLogic
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txtENFltCfgLogic;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtENFltCfgLogic = value;
            }
        }
        /// <summary>
        /// The base load runs first. Everything after it depends on the page being attached to a
        /// wizard.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Outside the designer, Wizard is cast to RADrvAPIForm and the drive's parameter cache
            // is read for this page's port. Each label's tooltip becomes "[Pnnn - name]", where
            // name is the cached parameter's pi.strName. For example, the BootP label shows P128's
            // name.
            if (!DesignMode)
            {
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblBootP, "[P128 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 128).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblENRateCfg, "[P141 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 141).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblENCommFltActn, "[P143 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 143).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblEnIdleFltActn, "[P144 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 144).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblENFltCfgLogic, "[P145 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 145).pi.strName + "]");
                ((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(lblENFltCfgRef, "[P146 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 146).pi.strName + "]");
                // toggleIPBoxes reads cmbBootP.SelectedIndex, so the combo is initialized before
                // the toggle decides the IP panel's state.
                cmbBootP.Initialize();
                toggleIPBoxes();
                // Both fault-action combos are initialized before toggleFltCfg, because the toggle
                // reads the selected index of each.
                cmbENCommFltActn.Initialize();
                cmbEnIdleFltActn.Initialize();
                toggleFltCfg();
            }
        }
        /// <summary>
        /// Runs on every BootP selection change, so the IP panel follows the user's choice
        /// immediately.
        /// </summary>
        private void cmbBootP_SelectedIndexChanged(object sender, EventArgs e)
        {
            toggleIPBoxes();
        }

        /// <summary>
        /// Visible and Enabled are always set together. A hidden panel is also disabled, so its IP
        /// controls cannot take focus or input.
        /// </summary>
        private void toggleIPBoxes()
        {
            // Only index 0 shows the IP fields. Any other index, including -1 for no selection,
            // hides them. For example, index 1 hides and disables pnlIPs.
            if (cmbBootP.SelectedIndex == 0)
            {
                pnlIPs.Visible = true;
                pnlIPs.Enabled = true;
            }
            else
            {
                pnlIPs.Visible = false;
                pnlIPs.Enabled = false;
            }
        }

        /// <summary>
        /// The shared handler for both fault-action combos. The sender is ignored because the
        /// toggle reads both combos anyway.
        /// </summary>
        private void cmbENCommFltxxx_SelectedIndexChanged(object sender, EventArgs e)
        {
            toggleFltCfg();
        }

        /// <summary>
        /// Visible and Enabled stay in step, the same way as the IP panel.
        /// </summary>
        private void toggleFltCfg()
        {
            // The panel shows when either combo is at index 4. For example, comm index 4 with idle
            // index 0 shows it. Comm index 2 with idle index 3 hides it. The | evaluates both
            // comparisons, which have no side effects.
            if (cmbENCommFltActn.SelectedIndex == 4 | cmbEnIdleFltActn.SelectedIndex == 4)
            {
                pnlENFltCfg.Visible = true;
                pnlENFltCfg.Enabled = true;
            }
            else
            {
                pnlENFltCfg.Visible = false;
                pnlENFltCfg.Enabled = false;
            }
        }

        /// <summary>
        /// Treats the keypad decimal key as a move to the next field among the IP panel's controls.
        /// The key press is always swallowed, even when no next field is found.
        /// </summary>
        private void txtSomeAddress_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Decimal)
            {
                // Suppressing the key press keeps the decimal character out of the sender's text.
                e.SuppressKeyPress = true;
                // Only the IP panel's direct children are scanned, so a target nested deeper is
                // never found.
                foreach (var ctrl in pnlIPs.Controls)
                {
                    // Late binding compares the control's TabIndex with the sender's TabIndex plus
                    // one. For example, a sender at TabIndex 3 matches the child at TabIndex 4.
                    if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(ctrl, null, "TabIndex", new object[] { }, null, null, null), Microsoft.VisualBasic.CompilerServices.Operators.AddObject(Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateGet(sender, null, "TabIndex", new object[] { }, null, null, null), 1), false))
                    {
                        // The match is focused through a late-bound Focus call. If no child
                        // matches, focus stays on the sender.
                        Microsoft.VisualBasic.CompilerServices.NewLateBinding.LateCall(ctrl, null, "Focus", new object[] { }, null, null, null, true);
                        // The loop stops at the first match, so when two children share the target
                        // TabIndex, the one earlier in the Controls collection wins.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the keypad decimal key only. The main-keyboard period reports a different key
        /// code, so this handler lets it through.
        /// </summary>
        private void txtDisableDecimal_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Decimal)
            {
                e.SuppressKeyPress = true;
            }
        }
    }
}
